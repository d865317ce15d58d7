using UnityEngine;

// This is a convenience tool for helping determine the bounds of the UI
// By dragging this object around the scene, the size is debugged via OnDrawGizmos
// Not really needed in game, since UIPanel's automatically provide clipping
public class CameraBounds : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        // Orthographic size is half the view height, so this is the full height. The width is the
        // height times the aspect.
        float screenHeight = UICamera.mainCamera.orthographicSize * 2;
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireCube(transform.position, new Vector3(screenHeight * UICamera.mainCamera.aspect, screenHeight, 0f));
    }
}
