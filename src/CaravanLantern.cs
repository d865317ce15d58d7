/*
 * Moves this object's transform between two local positions set in the inspector. A zero duration
 * snaps it there; any other duration hands the move to Go.to. The last instance to run Awake
 * becomes the static Instance.
 */
using UnityEngine;

public class CaravanLantern : MonoBehaviour 
{
    private static CaravanLantern m_instance;

    [SerializeField]
    private Vector3 m_defaultPosition;
    [SerializeField]
    private Vector3 m_introPosition;

    public static CaravanLantern Instance
	{
		get
		{
			return m_instance;
		}
	}

	private void Awake()
	{
		m_instance = this;
	}

    public void ToDefault(float a_duration)
    {
        SetPosition(m_defaultPosition, a_duration);
    }

    public void ToIntro(float a_duration)
    {
        SetPosition(m_introPosition, a_duration);
    }

    private void SetPosition(Vector3 a_targetPosition, float a_duration)
    {
        // Only an exact zero snaps. Any other value, negative included, is passed to Go.to with a
        // config that eases localPosition to the target using SineInOut.
        if (a_duration == 0.0f)
        {
            transform.localPosition = a_targetPosition;
        }
        else
        {
            Go.to(transform, a_duration, new GoTweenConfig()
                .localPosition(a_targetPosition)
                .setEaseType(GoEaseType.SineInOut));
        }
    }
}
