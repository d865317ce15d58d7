/*
 * Keeps at most one ControlDiagram active, chosen from the active input device. A controller whose
 * style, after any settings override, is supported by a controller diagram gets the first such
 * diagram; an unsupported controller gets the fallback; any other device gets the keyboard and
 * mouse diagram. Awake hides all diagrams and picks one, and OnEnable hooks device and
 * device-class change events and picks again from the current class. Highlight, Hide and Clear
 * forward modifiers to the controller diagrams and the keyboard one, not to the fallback.
 */
using System.Collections.Generic;
using InControl;
using UnityEngine;

/// <summary>
/// This class is used to display a static diagram of controller button layouts.
/// </summary>
public class ControlDiagramManager : MonoBehaviour 
{
    [SerializeField]
    private ControlDiagram m_kbMouseDiagram;

    [SerializeField]
    private ControlDiagram[] m_controlDiagrams;

    [SerializeField]
    private ControlDiagram m_fallbackDiagram;

    private ControlDiagram m_currentDiagram = null;

    /// <summary>
    /// Yields the controller diagrams and then the keyboard diagram; the fallback is not included,
    /// so modifiers never reach it.
    /// </summary>
    private IEnumerable<ControlDiagram> Diagrams
    {
        get
        {
            foreach (ControlDiagram diagram in m_controlDiagrams)
                yield return diagram;

            yield return m_kbMouseDiagram;
        }
    }

    void Awake()
    {
        foreach (ControlDiagram diagram in m_controlDiagrams)
        {
            diagram.gameObject.SetActive(false);
        }

        m_kbMouseDiagram.gameObject.SetActive(false);
        m_fallbackDiagram.gameObject.SetActive(false);

        // Picks a diagram immediately, so one is visible before any change event fires.
        InputManagerOnOnActiveDeviceChanged(InputManager.ActiveDevice);
    }

    void OnEnable()
    {
        InputManager.OnActiveDeviceChanged += InputManagerOnOnActiveDeviceChanged;
        Fentera.InputManager.OnInputDeviceClassChanged += OnInputChanged;

        OnInputChanged(Fentera.InputManager.ActiveDeviceClass);
    }

    void OnDisable()
    {
        InputManager.OnActiveDeviceChanged -= InputManagerOnOnActiveDeviceChanged;
        Fentera.InputManager.OnInputDeviceClassChanged -= OnInputChanged;

    }

    void OnDestroy()
    {
        // Repeats the removal from OnDisable; removing a handler that is not subscribed has no
        // effect on a C# event.
        InputManager.OnActiveDeviceChanged -= InputManagerOnOnActiveDeviceChanged;
        Fentera.InputManager.OnInputDeviceClassChanged -= OnInputChanged;
    }

    void OnInputChanged(InputDeviceClass a_deviceClass)
    {
        // A controller class defers to the active device's own class and style, so it still ends
        // on the keyboard diagram if the active device is not a controller.
        if (a_deviceClass == InputDeviceClass.Controller)
        {
            InputManagerOnOnActiveDeviceChanged(InputManager.ActiveDevice);
        }
        else
        {
            SetControlDiagram(m_kbMouseDiagram);
        }
    }

    void InputManagerOnOnActiveDeviceChanged(InputDevice a_inputDevice)
    {
        if (a_inputDevice.DeviceClass == InputDeviceClass.Controller)
        {
            if (!SetController(a_inputDevice.DeviceStyle))
            {
                SetControlDiagram(m_fallbackDiagram);
            }
        }
        else
        {
            SetControlDiagram(m_kbMouseDiagram);
        }
    }

    /// <summary>
    /// Returns false only when no controller diagram supports the style, which lets the caller show
    /// the fallback; when several match, array order decides.
    /// </summary>
    private bool SetController(InputDeviceStyle a_inputDeviceStyle)
    {
        var settingsManager = Fentera.Settings.SettingsManager.Instance;
        if(settingsManager != null)
            a_inputDeviceStyle = settingsManager.ControlSettings.GetOverrideInputDeviceStyle(a_inputDeviceStyle);

        foreach (ControlDiagram diagram in m_controlDiagrams)
        {
            if (diagram.Supports(a_inputDeviceStyle))
            {
                SetControlDiagram(diagram);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns early for the diagram already shown, so it is not toggled and refreshed again;
    /// otherwise it deactivates the old diagram and activates the new one, whose OnEnable refreshes
    /// it. Passing null leaves nothing active.
    /// </summary>
    private void SetControlDiagram(ControlDiagram a_newDiagram)
    {
        if (m_currentDiagram == a_newDiagram)
        {
            return;
        }

        if (m_currentDiagram != null)
        {
            m_currentDiagram.gameObject.SetActive(false);
            m_currentDiagram = null;
        }

        m_currentDiagram = a_newDiagram;
        if (m_currentDiagram != null)
        {
            m_currentDiagram.gameObject.SetActive(true);
        }
    }

    public void Clear()
    {
        foreach (ControlDiagram diagram in Diagrams)
        {
            diagram.ClearModifiers();
        }
    }

    public void Hide(InputButton a_button)
    {
        foreach (ControlDiagram diagram in Diagrams)
        {
            diagram.AddHidden(a_button);
        }
    }

    public void Highlight(InputButton a_button)
    {
        foreach (ControlDiagram diagram in Diagrams)
        {
            diagram.AddHighlight(a_button);
        }
    }
}
