/*
 * Plays a sprite-sheet animation: Awake builds one MaterialPropertyBlock per grid cell holding its
 * tiling and offset in _MainTex_ST, and while enabled a coroutine moves to the next block every 1
 * / m_framesPerSecond seconds, wrapping to frame 0. m_frame survives a disable, so playback
 * resumes where it stopped.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class UVFrameCycle : MonoBehaviour
{
	[SerializeField]
	private int m_framesW = 1;

	[SerializeField]
	private int m_framesH = 1;

	[SerializeField]
	private float m_framesPerSecond;

	private int m_frame;
	private int m_totalFrames;
	private Renderer m_renderer;
	private MaterialPropertyBlock[] m_propertyBlocks;
	private Coroutine m_updateFrame;

	private void Awake()
	{
		m_totalFrames = m_framesH * m_framesW;

		m_propertyBlocks = new MaterialPropertyBlock[m_totalFrames];

		float frameX = 1.0f / m_framesW;
		float frameY = 1.0f / m_framesH;

		int currentIndex = 0;
		for (int j = 0; j < m_framesH; j++)
		{
			for (int i = 0; i < m_framesW; i++)
			{
				m_propertyBlocks[currentIndex] = new MaterialPropertyBlock();
				// Cells run along each row, then up: on a 4x2 grid index 5 is i 1, j 1, giving
				// tiling (0.25, 0.5) and offset (0.25, 0.5).
				m_propertyBlocks[currentIndex].SetVector("_MainTex_ST", new Vector4(frameX, frameY, frameX * i, frameY * j));
				currentIndex++;
			}
		}

		m_renderer = GetComponent<Renderer>();
		m_renderer.SetPropertyBlock(m_propertyBlocks[m_frame]);
	}

	private void OnEnable()
	{
		m_updateFrame = StartCoroutine(UpdateFrame());
	}

	private void OnDisable()
	{
		StopCoroutine(m_updateFrame);
		m_updateFrame = null;
	}

	private IEnumerator UpdateFrame()
	{
		var wait = new WaitForSeconds(1.0f / m_framesPerSecond);

		while (true)
		{
			yield return wait;

			++m_frame;

			if (m_frame == m_totalFrames)
			{
				m_frame = 0;
			}

			m_renderer.SetPropertyBlock(m_propertyBlocks[m_frame]);
		}
	}
}
