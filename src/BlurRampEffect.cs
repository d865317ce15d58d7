/*
 * Image effect that downsamples the camera image into a quarter-size buffer and blurs it by
 * bouncing between two temporary buffers with a widening four-tap cone. It then draws the source
 * and, on top, the blurred buffer through a blend material whose _Alpha is blendAmount. Both
 * materials are static, so every instance shares them, and each is created lazily from its shader
 * on first use.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Blur Ramp")]
public class BlurRampEffect : MonoBehaviour
{
	public Shader blurShader = null;
	public Shader blendShader = null;

	static Material m_Material = null;
	static Material m_BlendMaterial = null;

	public int iterations = 3;
	[SerializeField]
	private float blurSpread = 0.6f;
	[SerializeField]
	private float blendAmount = 0.5f;

	public float BlurSpread {
		get { return blurSpread; }
		set { blurSpread = value; }
	}

	public float BlendAmount {
		get { return blendAmount; }
		set { blendAmount = value; }
	}

	protected Material material
	{
		get
		{
			if (m_Material == null)
			{
				m_Material = new Material(blurShader);
				m_Material.hideFlags = HideFlags.DontSave;
			}
			return m_Material;
		}
	}

	protected Material blendMaterial
	{
		get
		{
			if (m_BlendMaterial == null)
			{
				m_BlendMaterial = new Material(blendShader);
				m_BlendMaterial.hideFlags = HideFlags.DontSave;
			}
			return m_BlendMaterial;
		}
	}

	protected void OnDisable()
	{
		if (m_Material)
		{
			DestroyImmediate(m_Material);
		}
	}

	// Use this for initialization
	protected void Start()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}

		if (!blurShader || !material.shader.isSupported)
		{
			enabled = false;
			return;
		}
	}

	public void FourTapCone(RenderTexture source, RenderTexture dest, int iteration)
	{
		// The tap offset grows with each pass: with a spread of 0.6, passes 0, 1 and 2 use offsets
		// of 0.5, 1.1 and 1.7.
		float off = 0.5f + iteration * blurSpread;

		Graphics.BlitMultiTap(source, dest, material,
					new Vector2(-off, -off),
					new Vector2(-off, off),
					new Vector2(off, off),
					new Vector2(off, -off)
					);
	}

	void DownSample4x(RenderTexture source, RenderTexture dest)
	{
		float off = 1.0f;
		Graphics.BlitMultiTap(source, dest, material,
					new Vector2(-off, -off),
					new Vector2(-off, off),
					new Vector2(off, off),
					new Vector2(off, -off)
			);
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		RenderTexture buffer = RenderTexture.GetTemporary(source.width / 4, source.height / 4, 0);
		RenderTexture buffer2 = RenderTexture.GetTemporary(source.width / 4, source.height / 4, 0);

		blendMaterial.SetFloat("_Alpha", blendAmount);

		DownSample4x(source, buffer);
		bool oddEven = true;

		for (int i = 0; i < iterations; i++)
		{
			if (oddEven)
				FourTapCone(buffer, buffer2, i);
			else
				FourTapCone(buffer2, buffer, i);

			oddEven = !oddEven;
		}

		// oddEven flips after each pass, so when it is true the last result is in buffer (an even
		// count, including zero iterations); otherwise it is in buffer2.
		if (oddEven)
		{
			// The source blit is skipped only when blendAmount is at least 1, and the blurred blit
			// only when it is 0 or less.
			if (blendAmount < 1f)
				Graphics.Blit(source, destination);

			if (blendAmount > 0f)
				Graphics.Blit(buffer, destination, blendMaterial);
		}
		else
		{
			if (blendAmount < 1f)
				Graphics.Blit(source, destination);

			if (blendAmount > 0f)
				Graphics.Blit(buffer2, destination, blendMaterial);
		}

		RenderTexture.ReleaseTemporary(buffer);
		RenderTexture.ReleaseTemporary(buffer2);
	}
}
