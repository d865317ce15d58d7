/*
 * Sets up each credits list once in Start with the profile's good-ending value, which is 0 when
 * there is no profile or key data, then updates each list's visibility against the clipping panel
 * every frame. On later enables it resets the scroll view, re-anchors the lists and resets the
 * scroll view again.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
    [SerializeField]
    private CreditsList[] m_creditsLists;

    [SerializeField]
    private CreditsList m_ksCreditsPrefab;

    [SerializeField]
    private int m_ksListLimit;

    [SerializeField]
    private UIPanel m_clippingPanel;

    /// <summary>
    /// Set at the end of Start; OnEnable runs before the first Start, so the reset work is skipped
    /// on the first enable and runs only on later ones.
    /// </summary>
    private bool m_initialised;

    private void Start()
    {
        int goodEndingValue = 0;

        if (ProfileManager.Instance.Profile != null && ProfileManager.Instance.Profile.KeyData != null)
        {
            goodEndingValue = ProfileManager.Instance.Profile.KeyData.GetInt("BossBattle_GoodEnding", 0);
        }

        foreach (CreditsList list in m_creditsLists)
        {
            list.Init(goodEndingValue);
        }

        m_initialised = true;
    }

    private void OnEnable()
    {
        if (m_initialised)
        {
            CreditsControls creditsControls = GetComponent<CreditsControls>();

            if(creditsControls != null)
            {
                creditsControls.ResetScrollView();
            }

            foreach (CreditsList list in m_creditsLists)
            {
                list.RefreshAnchors();
            }

            // The scroll view is reset both before and after the lists are re-anchored.
            if (creditsControls != null)
            {
                creditsControls.ResetScrollView();
            }
        }
    }

    private void Update()
    {
        foreach (CreditsList list in m_creditsLists)
        {
            list.UpdateVisibility(m_clippingPanel);
        }
    }
}
