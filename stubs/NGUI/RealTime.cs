// Stand-in for NGUI's RealTime: the time between frames, unaffected by the time scale.
using UnityEngine;

public static class RealTime
{
    public static float deltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }
}
