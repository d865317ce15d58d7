/*
 * Scrolls only the main texture offset, wrapped with % 1, on each render, timed with
 * Time.timeSinceLevelLoad.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class UVScrollerSimple : MonoBehaviour
{
	[SerializeField]
	private Material material;

	[SerializeField]
	private Vector2 speed = Vector2.zero;

	private Material m_materialInstance;

	private float m_lastUpdateTime;

	void Awake()
	{
		if (material == null)
		{
			material = GetComponent<Renderer>().material;
		}

		// Starting the clock here keeps the first render from jumping by the time since the level
		// loaded.
		m_lastUpdateTime = Time.timeSinceLevelLoad;
	}

	void OnWillRenderObject()
	{
		float deltaTime = Time.timeSinceLevelLoad - m_lastUpdateTime;
		m_lastUpdateTime = Time.timeSinceLevelLoad;

		Vector2 newPosition = material.mainTextureOffset + speed * deltaTime;
		material.mainTextureOffset = new Vector2(newPosition.x % 1, newPosition.y % 1);
	}
}
