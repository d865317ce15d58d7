// Stand-in for the Unity engine's UnityEngine.UI namespace, which scripts import and do not use.
namespace UnityEngine.UI
{
}
