// Stand-in for the Unity engine's AudioSource, AudioClip and AudioListener: nothing is heard; a
// source keeps its clip and its playback position, which the code or a test sets.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        private float m_length;

        public float length
        {
            get { return m_length; }
        }

        public static AudioClip Create(string a_name, int a_lengthSamples, int a_channels, int a_frequency, bool a_stream)
        {
            return new AudioClip { name = a_name, m_length = (float)a_lengthSamples / a_frequency };
        }
    }

    /// <summary>
    /// Where the scene is heard from.
    /// </summary>
    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        /// <summary>
        /// The playback position in seconds.
        /// </summary>
        public float time { get; set; }
    }
}
