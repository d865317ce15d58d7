/*
 * Overlays m_texture on the central 90% of the screen with a "Title Safe Area" caption; during
 * play Update clears m_show every frame, so it shows only while keypad plus or the InControl right
 * stick button is held, and in edit mode the serialized m_show decides.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class ScreenSafe : MonoBehaviour
{
	[SerializeField]
	private Texture2D m_texture = null;
	[SerializeField]
	private bool m_show = false;
	private void Start()
	{

	}

	private void Update()
	{
		if (Application.isPlaying)
		{
			m_show = false;		
			if(Input.GetKey(KeyCode.KeypadPlus) || InControl.InputManager.ActiveDevice.RightStickButton )
			{
				m_show = true;
			}
		}
	}

	private void OnGUI()
	{
		if(m_show)
		{
			float ratio = 0.9f;
			GUILayout.Label(ratio.ToString());
			// A ratio of 0.9 gives a 5% inset per side, so on 1920x1080 that is 96 and 54 pixels,
			// leaving 1728x972.
			float edge = (1 - ratio) / 2;
			float insetY = Screen.height * edge;
			float insetX = Screen.width * edge;

			float areaWidth = Screen.width - insetX * 2f;
			float areaHeight = Screen.height - insetY * 2f;
			Rect rect = new Rect(insetX, insetY, areaWidth, areaHeight);
			
			Rect textRect = new Rect(insetX, insetY, 200f, 200f);

			GUI.Label(textRect, "Title Safe Area");
			GUI.DrawTexture(rect, m_texture);
		}
	}
}
