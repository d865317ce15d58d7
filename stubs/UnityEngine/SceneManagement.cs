// Stand-in for the Unity engine's scene management: there is one scene of objects, and the scenes
// are names that are loaded and unloaded; "start_scene", the boot scene, is loaded at the start. A
// load or unload is done a frame after it is asked for.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly int m_frame = Time.s_frameCount;

        /// <summary>
        /// Done once a frame has passed since it was asked for.
        /// </summary>
        public bool isDone
        {
            get { return Time.s_frameCount > m_frame; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string m_name;

        internal Scene(string a_name)
        {
            m_name = a_name;
        }

        public bool isLoaded
        {
            get { return m_name != null && SceneManager.s_loaded.Contains(m_name); }
        }

        public bool IsValid()
        {
            return isLoaded;
        }
    }

    public static class SceneManager
    {
        internal static readonly HashSet<string> s_loaded = new HashSet<string> { "start_scene" };

        public static Scene GetSceneByName(string a_name)
        {
            return new Scene(a_name);
        }

        /// <summary>
        /// Stand-in only: marks the scene loaded, as a finished load does.
        /// </summary>
        public static void MarkLoaded(string a_name)
        {
            s_loaded.Add(a_name);
        }

        public static AsyncOperation UnloadSceneAsync(string a_name)
        {
            s_loaded.Remove(a_name);
            return new AsyncOperation();
        }
    }
}
