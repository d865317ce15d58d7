using UnityEngine;

namespace Fentera.Cameras
{
    /// <summary>
    /// The point on the player that the camera follows while it is enabled.
    /// </summary>
    public class CameraTarget : MonoBehaviour
    {
    }
}
