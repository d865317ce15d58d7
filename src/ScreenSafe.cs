using UnityEngine;

/// <summary>
/// In edit mode Update leaves m_show alone, so the inspector toggle keeps the overlay visible.
/// </summary>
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
			// In play mode the overlay shows only while the key or stick button is held.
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
			// At 0.9 the edge is 0.05, so 1920x1080 is inset by 96 and 54, leaving 1728x972.
			float edge = (1 - ratio) / 2;
			float height = Screen.height * edge;
			float width = Screen.width * edge;

			float areawidth = Screen.width - width * 2f;
			float areaheight = Screen.height - height * 2f;
			Rect rect = new Rect(width, height, areawidth, areaheight);
			
			Rect text_Rect = new Rect(width, height, 200f, 200f);

			GUI.Label(text_Rect, "Title Safe Area");
			GUI.DrawTexture(rect, m_texture);
		}
	}
}
