/*
 * Scrolls texture offsets just before the renderer is drawn, moving by speed times the Time.time
 * elapsed since the last call; the offset is read from the first named property, or the main
 * texture when none are named, and written to every named one.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class UVRendererScroller : MonoBehaviour
{
	[SerializeField]
	private string[] m_propertyNames;

	[SerializeField]
	private Vector2 speed = Vector2.zero;
	public Vector2 Speed
	{
		get { return speed; }
		set { speed = value; }
	}

	private Renderer m_renderer;

	void Awake()
	{
		if (m_renderer == null)
		{
			m_renderer = GetComponent<Renderer>();
		}
	}

	private float lastUpdateTime;

	void OnWillRenderObject()
	{
		float deltaTime = Time.time - lastUpdateTime;
		lastUpdateTime = Time.time;

		Vector2 currentPosition = m_propertyNames != null && m_propertyNames.Length > 0 ?
			m_renderer.material.GetTextureOffset(m_propertyNames[0]) :
			m_renderer.material.mainTextureOffset;

		Vector2 newPosition = currentPosition + speed * deltaTime;

		// % keeps the sign: -1.3 becomes -0.3 and 2.25 becomes 0.25.
		Vector2 offset = new Vector2(newPosition.x % 1, newPosition.y % 1);

		if (m_propertyNames == null || m_propertyNames.Length == 0)
		{
			m_renderer.material.mainTextureOffset = offset;
		}
		else
		{
			foreach (var name in m_propertyNames)
			{
				m_renderer.material.SetTextureOffset(name, offset);
			}
		}
	}
}
