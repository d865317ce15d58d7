/*
 * Each frame, divides the local position cached at Start by the parent's world scale on each axis,
 * so the object keeps its cached offset in world units as the parent scales. For example, a cached
 * y of 1 under a parent scale of 2 becomes a local y of 0.5.
 */
using UnityEngine;

public class WorldCardAttachment : MonoBehaviour
{
	private Vector3 m_cachedLocalPosition;

	void Start()
	{
		m_cachedLocalPosition = transform.localPosition;
		UpdateLocalPosition();
	}

	void Update()
	{
		UpdateLocalPosition();
	}

	void UpdateLocalPosition()
	{
		Vector3 localPosition = m_cachedLocalPosition;
		Vector3 parentScale = transform.parent.lossyScale;
		transform.localPosition = new Vector3( localPosition.x * (1/parentScale.x), localPosition.y * (1 / parentScale.y), localPosition.z * (1 / parentScale.z) );
	}
}
