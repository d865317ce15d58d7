/*
 * Same scrolling as UVRendererScroller but on the serialized material, which falls back to the
 * renderer's own material instance; an assigned material changes for every object that uses it.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class UVScroller : MonoBehaviour
{
	[SerializeField]
	private Material material;

	[SerializeField]
	private Vector2 speed = Vector2.zero;
	public Vector2 Speed
	{
		get { return speed; }
		set { speed = value; }
	}

	[SerializeField]
	private string[] m_propertyNames;

	void Awake()
	{
		if (material == null)
		{
			material = GetComponent<Renderer>().material;
		}
	}

	private float lastUpdateTime;

	void OnWillRenderObject()
	{
		// lastUpdateTime starts at 0, so the first render moves by speed times all of Time.time so
		// far.
		float deltaTime = Time.time - lastUpdateTime;
		lastUpdateTime = Time.time;

		Vector2 currentPosition = m_propertyNames != null && m_propertyNames.Length > 0 ?
			material.GetTextureOffset(m_propertyNames[0]) :
			material.mainTextureOffset;
		Vector2 newPosition = currentPosition + speed * deltaTime;
		Vector2 offset = new Vector2(newPosition.x % 1, newPosition.y % 1);

		if (m_propertyNames == null || m_propertyNames.Length == 0)
		{
			material.mainTextureOffset = offset;
		}
		else
		{
			foreach (var name in m_propertyNames)
			{
				material.SetTextureOffset(name, offset);
			}
		}
	}
}
