// Stand-in for the Unity engine's ISerializationCallbackReceiver: an object told before it is saved
// and after it is loaded or copied.
namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }
}
