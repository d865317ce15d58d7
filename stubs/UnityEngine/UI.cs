// Stand-in for the Unity engine's UnityEngine.UI and UnityEngine.EventSystems namespaces, which
// scripts import and do not use.
namespace UnityEngine.UI
{
}

namespace UnityEngine.EventSystems
{
}
