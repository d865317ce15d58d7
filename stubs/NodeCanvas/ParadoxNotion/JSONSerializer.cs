// Stand-in for ParadoxNotion's JSONSerializer, on Newtonsoft.Json: a graph's tasks are kept as JSON
// that names each object's type, and are read back into tasks of those types.
using Newtonsoft.Json;

namespace ParadoxNotion.Serialization
{
    public static class JSONSerializer
    {
        private static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects };

        /// <summary>
        /// When set, objects already in the scene keep the tasks they have rather than reading them
        /// from their JSON again.
        /// </summary>
        public static bool RuntimeOptimisations;

        public static T Deserialize<T>(string a_json)
        {
            return JsonConvert.DeserializeObject<T>(a_json, s_settings);
        }
    }
}
