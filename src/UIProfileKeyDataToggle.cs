/*
 * Shows one boolean setting that lives in the profile's key data as an integer, and lets the
 * player flip it. On Start it subscribes to its UISelectable's select and navigate events, then
 * loads the stored value. If the key is missing, it writes and saves the default first. Each flip
 * updates the label and saves the profile right away.
 */
using System;
using UnityEngine;

public class UIProfileKeyDataToggle : MonoBehaviour
{
    [SerializeField] private UILabel m_valueLabel;
    [SerializeField] private StringLink m_onString;
    [SerializeField] private StringLink m_offString;
    [SerializeField] private string m_valueKey = "SETTING_ENABLED";
    [SerializeField] private bool m_defaultValue = true;

    private bool m_value;

    /// <summary>
    /// GetComponent runs on every access, so Start fetches the component twice.
    /// </summary>
    public UISelectable Selectable { get { return GetComponent<UISelectable>(); } }

    private void Start()
    {
        Selectable.OnNavigateEvent += Navigate;
        // Selecting the control flips it, as do Left and Right through Navigate.
        Selectable.SelectAction += (s) => Toggle();

        UpdateValue();
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Ensures the key exists before reading it, so the first visit stores the default and later
    /// reads find a saved value.
    /// </summary>
    private void UpdateValue()
    {
        if (!ProfileManager.Instance.Profile.KeyData.HasIntKey(m_valueKey))
        {
            Debug.Log("Profile data does not exist for key [" + m_valueKey + "], saving default: " + m_defaultValue);
            // The bool is stored as 1 or 0 because the key data holds only integers.
            ProfileManager.Instance.Profile.KeyData.SetInt(m_valueKey, Convert.ToInt16(m_defaultValue));
            ProfileManager.Instance.SaveAsync();
        }

        // Any nonzero stored integer reads back as true.
        m_value = Convert.ToBoolean(ProfileManager.Instance.Profile.KeyData.GetInt(m_valueKey, Convert.ToInt16(m_defaultValue)));

        UpdateValueText();
    }

    private void UpdateValueText()
    {
        UIUtils.SetLabelText(m_valueLabel, m_value ? m_onString : m_offString);
    }

    private void Navigate(InputButton a_inputButton)
    {
        switch (a_inputButton)
        {
            case InputButton.Left:
            case InputButton.Right:
                Toggle();
                break;
        }
    }

    /// <summary>
    /// The in-memory flag, the label and the saved profile change together, so they stay in step
    /// after every flip.
    /// </summary>
    private void Toggle()
    {
        m_value = !m_value;
        UpdateValueText();

        ProfileManager.Instance.Profile.KeyData.SetInt(m_valueKey, Convert.ToInt16(m_value));
        ProfileManager.Instance.SaveAsync();
    }
}
