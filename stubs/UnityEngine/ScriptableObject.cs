// Stand-in for the Unity engine's ScriptableObject: a data asset, shared by reference wherever it is
// used, which copies of objects keep pointing at.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}
