/*
 * Effect controller that rumbles the active input device for m_duration seconds after each Init,
 * with strength taken from m_curve over progress 0 to 1 and scaled by m_intensity. Update advances
 * the time, and once it passes the duration the rumble is set to 0 and the controller counts as
 * done.
 */
using InControl;
using UnityEngine;

public class VibrationEffectController : EffectController
{
    [SerializeField]
	private AnimationCurve m_curve;

	[SerializeField]
	private float m_duration = 0.3f;
	[SerializeField]
	private float m_intensity = 1f;
	private float m_progress;
	private float m_time;

    /// <summary>
    /// 此Controller是否已經完成的standby flag。
    /// </summary>
	private bool m_isDone = true;
	public override bool IsDone
	{
		get
		{
			return m_isDone && base.IsDone;
		}
	}

    public override void Init(EffectInstance a_effectInstance, Effect.Attachment a_attachment, Model a_model, EffectContext? a_context)
    {
        base.Init(a_effectInstance, a_attachment, a_model, a_context);

        m_time = 0f;
        m_progress = 0f;
        m_isDone = false;
    }

    public override EffectChannel Channel()
	{
		return EffectChannel.Visual;
	}

	private void Update()
    {
        if (!m_isDone)
        {
            m_time += Time.deltaTime;
            // Progress is time over duration; e.g. 0.15 s into 0.3 s gives 0.5, so the rumble is
            // curve(0.5) * intensity.
            m_progress = m_time / m_duration;

            if (m_time > m_duration)
            {
                m_isDone = true;
                InputManager.ActiveDevice.Vibrate(0f);
            }
            else
            {
                ApplyVibration();
            }
        }
    }

    private void ApplyVibration()
    {
        float rumble = m_curve.Evaluate(m_progress) * m_intensity;

        // While the menu is paused the rumble is forced to 0, but the timer keeps running.
        if (MenuManager.Instance && MenuManager.Instance.Paused)
        {
            rumble = 0f;
        }

        InputManager.ActiveDevice.Vibrate(rumble);
    }
}
