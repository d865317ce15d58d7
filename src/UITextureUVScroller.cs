/*
 * Scrolls a UITexture's UV rectangle at a constant speed for a tiled, moving background. The X and
 * Y speeds are picked at random within their ranges each time the component is enabled.
 */
using UnityEngine;

public class UITextureUVScroller : MonoBehaviour
{
    public Vector2 minMaxSpeedX = new Vector2(0.0f, 0.1f);
    public Vector2 minMaxSpeedY = new Vector2(0.0f, 0.1f);
    private UITexture m_texture;
    private float m_lastTime;
    private Vector2 m_speed;

    private void OnEnable()
    {
        m_texture = GetComponent<UITexture>();

        // Real time keeps the scroll running when Time.timeScale is 0.
        m_lastTime = Time.realtimeSinceStartup;
        // Each axis speed is drawn from its min/max pair, for example between 0 and 0.1 UV units
        // per second.
        m_speed = new Vector2(Random.Range(minMaxSpeedX.x, minMaxSpeedX.y), Random.Range(minMaxSpeedY.x, minMaxSpeedY.y));
    }

    private void Update()
    {
        float l_time = Time.realtimeSinceStartup;
        float l_timeElapsed = l_time - m_lastTime;

        // Example: at a speed of 0.05 and 0.2 s since the last frame, the offset moves 0.01.
        Vector2 uvMovement = m_speed * l_timeElapsed;

        // The modulo keeps the offset inside (-1, 1), so it does not grow without limit. Width and
        // height stay the same.
        m_texture.uvRect = new Rect((m_texture.uvRect.x + uvMovement.x) % 1.0f,
         (m_texture.uvRect.y + uvMovement.y) % 1.0f,
         m_texture.uvRect.width,
         m_texture.uvRect.height);

        m_lastTime = l_time;
    }
}
