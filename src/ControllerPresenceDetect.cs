/*
 * Shows a dialogue, pausing play first, when the device list is empty after an active device
 * change. The event only sets a static flag; Update acts on it once the menu manager, the game and
 * an active game state exist and no dialogue from this component is open. When the dialogue
 * finishes hiding, the handler is removed and play resumes if the game is still paused.
 */
using UnityEngine;

/// <summary>
/// Used to detect the lack of a controller is a controller is necessary to navigate the UI.
/// </summary>
public class ControllerPresenceDetect : MonoBehaviour 
{
    [SerializeField]
    private Dialogue m_dialoguePrefab;

    private Dialogue m_currentDialogue;

    /// <summary>
    /// Static, so the request is shared by every instance and stays set until one of them shows the
    /// dialogue.
    /// </summary>
    private static bool s_doPauseAction = false;

    private void Awake()
    {
        InControl.InputManager.OnActiveDeviceChanged += OnActiveDeviceChanged;
    }

    private void OnDestroy()
    {
        InControl.InputManager.OnActiveDeviceChanged -= OnActiveDeviceChanged;
    }

    private void OnActiveDeviceChanged(InControl.InputDevice a_inputDevice)
    {
        Debug.LogWarning("Active Device Changed. Count: " + InControl.InputManager.Devices.Count);

        if (InControl.InputManager.Devices.Count <= 0)
        {
            s_doPauseAction = true;
        }
    }

    private void Update()
    {
        if (s_doPauseAction && MenuManager.Instance != null && Game.Instance != null && Game.Instance.ActiveGameState != null
            && m_currentDialogue == null )
        {
            DoPauseAction();
        }
    }

    private void DoPauseAction()
    {
        // Only the play state is paused; any other state is left as it is while the dialogue
        // opens.
        if (Game.Instance.ActiveGameState is GameState_Level_Play)
        {
            Game.Instance.SetActiveGameState<GameState_Level_Pause>();
        }

        m_currentDialogue = Dialogue.Show(m_dialoguePrefab);
        m_currentDialogue.OnTransitionsComplete += OnDialogClosed;

        s_doPauseAction = false;
    }

    private void OnDialogClosed(Menu a_menu, bool a_showing)
    {
        // Acts only when the hide transition completes; the show transition is ignored.
        if (!a_showing)
        {   
            a_menu.OnTransitionsComplete -= OnDialogClosed;

            if (Game.Instance.ActiveGameState is GameState_Level_Pause)
            {
                Game.Instance.SetActiveGameState<GameState_Level_Play>();
            }
            
            m_currentDialogue = null;
        }
    }
}
