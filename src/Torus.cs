/*
 * Places objects along a torus-knot curve: CalculateTorusPoint gives the point at parameter t and
 * CalculateTorusTangent its exact derivative, and the public CalculateTorus builds an orientation
 * from both and sets each segment on a ring of m_radius around the curve, twisting over time.
 * PulseSize and PulseSpeed animate m_scaleOffset and m_speedOffset along curves; the scale offset
 * enlarges the knot, while the speed values are only exposed through Speed and SpeedOffset.
 */
using UnityEngine;
using System.Collections;

public partial class Torus : MonoBehaviour
{
	[SerializeField]
	private int m_torusP = 5;

	[SerializeField]
	private int m_torusQ = 2;

	[SerializeField]
	private float m_scale = 5.0f;

	[SerializeField]
	private int m_sections = 5;

	[SerializeField]
	private float m_radius = 150.0f;

	[SerializeField]
	private float m_twist = 2.0f;

	[SerializeField]
	private float m_speed = 0.1f;

	[SerializeField]
	private float m_pulseScaleDuration = 2f;

	[SerializeField]
	private AnimationCurve m_pulseScaleCurve = AnimationCurve.Linear(0f, 0f, 1f, 0f);

	[SerializeField]
	private float m_pulseSpeedDuration = 2f;

	[SerializeField]
	private AnimationCurve m_pulseSpeedCurve = AnimationCurve.Linear(0f, 0f, 1f, 0f);

	[SerializeField]
	private int m_debugDrawPoints = 200;

	[SerializeField]
	private Vector3 m_offset;

	[SerializeField]
	private Vector3 m_positionScale = Vector3.one;

	[SerializeField]
	private float m_pulseScale;

	[SerializeField]
	private float m_pulseSpeed;

	private float m_scaleOffset = 0f;

	private float m_speedOffset = 0f;

	public float Speed
	{
		get { return m_speed; }
	}

	public int Sections
	{
		get { return m_sections; }
	}

	public float SpeedOffset
	{
		get { return m_speedOffset; }
	}

	/// <summary>
	/// a_time is used unscaled, both as the curve parameter and for the twist, and a_radius
	/// multiplies m_radius.
	/// </summary>
	public void CalculateTorus(float a_time, int a_segment, out Vector3 a_position, out Quaternion a_rotation, float a_radius = 1)
	{
		Vector3 center;
		Vector3 tangent;
		CalculateTorus(a_time, m_torusP, m_torusQ, m_scale + m_scaleOffset, out center, out tangent);

		var normal = Vector3.Cross(center, tangent);
		// camUp lies perpendicular to the tangent in the plane of center and tangent, so the frame
		// looks along the curve before being rolled about it.
		Vector3 camUp = Vector3.Cross(tangent, normal).normalized;

		// Example: 5 sections give 72 degree steps, so segment 2 at time 1 with twist 2 sits at
		// 144 + 2 = 146 degrees.
		var dAngle = a_segment * (360.0f / m_sections);
		var angle = dAngle + (a_time * m_twist);

		var rotation = Quaternion.AngleAxis(angle, tangent) * Quaternion.LookRotation(tangent, camUp);
		
		var currentCenter = center + m_offset;

		a_position = currentCenter + (rotation * (Vector3.up * m_radius * a_radius));
		// The scale is applied after m_offset is added, so the offset is stretched too.
		a_position.Scale(m_positionScale);

		a_rotation = rotation;
	}

	private static Vector3 CalculateTorusPoint(float a_time, float a_P, float a_Q, float a_scale)
	{
		var r = 0.5f * (2 + Mathf.Sin(a_P * a_time)) * a_scale;
		var x = r * Mathf.Cos(a_Q * a_time);
		var y = r * Mathf.Cos(a_P * a_time);
		var z = r * Mathf.Sin(a_Q * a_time);

		return new Vector3(x, y, z);
	}

	private static Vector3 CalculateTorusTangent(float a_time, float a_P, float a_Q, float a_scale)
	{
		float p = a_P;
		float s = a_scale;
		float t = a_time;
		float q = a_Q;
		float x = (0.5f * p * s * Mathf.Cos(p * t) * Mathf.Cos(q * t)) - (0.5f * q * s * (Mathf.Sin(p * t) + 2) * Mathf.Sin(q * t));
		float y = (p * s * ((0.5f * Mathf.Cos(p * t) * Mathf.Cos(p * t)) - (0.5f * Mathf.Sin(p * t) * (Mathf.Sin(p * t) + 2))));
		float z = ((0.5f * q * s * (Mathf.Sin(p * t) + 2) * Mathf.Cos(q * t)) + (0.5f * p * s * Mathf.Cos(p * t) * Mathf.Sin(q * t)));
		return new Vector3(x, y, z);
	}

	private static void CalculateTorus(float a_time, float a_P, float a_Q, float a_scale, out Vector3 a_center, out Vector3 a_tangent)
	{
		a_center = CalculateTorusPoint(a_time, a_P, a_Q, a_scale);
		a_tangent = CalculateTorusTangent(a_time, a_P, a_Q, a_scale);
	}

	public void PulseSpeed()
	{
		StartCoroutine(DoPulseSpeed());
	}

	public void PulseSize()
	{
		StartCoroutine(DoPulseSize());
	}

	private IEnumerator DoPulseSpeed()
	{
		// Each pulse adds m_pulseSpeed times the curve value to the offset it started from, ending
		// at the curve's value at 1; the default flat-zero curves leave it unchanged, and a curve
		// not ending at 0 leaves it raised.
		float offset = m_speedOffset;
		float startTime = Time.time;
		while (Time.time - startTime < m_pulseSpeedDuration)
		{
			float t = (Time.time - startTime) / m_pulseSpeedDuration;
			t = m_pulseSpeedCurve.Evaluate(t);
			m_speedOffset = offset + m_pulseSpeed * t;
			yield return null;
		}
		m_speedOffset = offset + m_pulseSpeed * m_pulseSpeedCurve.Evaluate(1);
	}

	private IEnumerator DoPulseSize()
	{
		// Same scheme for the knot scale: m_pulseScale 2 with a curve ending at 0 returns to the
		// base scale.
		float offset = m_scaleOffset;
		float startTime = Time.time;
		while (Time.time - startTime < m_pulseScaleDuration)
		{
			float t = (Time.time - startTime) / m_pulseScaleDuration;
			t = m_pulseScaleCurve.Evaluate(t);
			m_scaleOffset = offset + m_pulseScale * t;
			yield return null;
		}
		m_scaleOffset = offset + m_pulseScale * m_pulseScaleCurve.Evaluate(1);
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.matrix = transform.localToWorldMatrix;

		float delta = Mathf.PI * 2.0f / m_debugDrawPoints;
		for (int i = 0; i < m_debugDrawPoints; i++)
		{
			// Starting at (i - 1) makes the first segment run from -delta to 0, so the segments
			// close the loop; m_radius and m_positionScale are not applied.
			float currentAngle = (i - 1) * delta;
			float nextAngle = i * delta;

			Vector3 currentPos = CalculateTorusPoint(currentAngle, m_torusP, m_torusQ, m_scale + m_scaleOffset) + m_offset;
			Vector3 nextPos = CalculateTorusPoint(nextAngle, m_torusP, m_torusQ, m_scale + m_scaleOffset) + m_offset;

			Gizmos.color = Color.yellow;
			Gizmos.DrawLine(currentPos, nextPos);
		}
	}
}
