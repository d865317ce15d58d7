/*
 * Destroys its own object a given number of seconds after Init; calling Init again restarts the
 * timer.
 */
using UnityEngine;

public class TemporaryCameraTarget : MonoBehaviour
{
    private float m_expireTime;

    public void Init(float a_time)
    {
        CancelInvoke();
        Invoke("DestroySelf", a_time);
    }

    private void DestroySelf()
    {
        ObjectUtils.Destroy(gameObject);
    }
}
