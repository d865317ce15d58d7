// Stand-in for NGUI's UICamera: the cameras that draw the UI, the first enabled one being the main one.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    private static readonly List<UICamera> s_cameras = new List<UICamera>();

    public static Camera mainCamera
    {
        get { return s_cameras.Count > 0 ? s_cameras[0].GetComponent<Camera>() : null; }
    }

    public Camera cachedCamera
    {
        get { return GetComponent<Camera>(); }
    }

    private void OnEnable()
    {
        s_cameras.Add(this);
    }

    private void OnDisable()
    {
        s_cameras.Remove(this);
    }
}
