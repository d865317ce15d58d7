/*
 * Root of the 2D UI. It exposes its serialized parts through read-only properties and a static
 * Instance. Awake registers the instance and OnDestroy clears it. Because the class runs in edit
 * mode, Instance searches the scene when the game is not playing and no instance is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UI2D : UI
{
    [SerializeField]
    private UICamera m_uiCamera;
    [SerializeField]
    private UIAtlas m_atlas;
    [SerializeField]
    private InputScreen m_inputScreen;
    [SerializeField]
    private RevealMapLayoutSlots m_revealMapLayoutSlots;
    [SerializeField]
    private SelectionNavBar m_primaryNavBar;
    [SerializeField]
    private SelectionNavBar m_inventoryNavBar;
    [SerializeField]
    private UIIndicators m_indicators;
    [SerializeField]
    private Subtitle m_subtitle;
    [SerializeField]
    private CombatHUD m_combatHud;
    [SerializeField]
    private Transition m_quickTimePrompt;
    [SerializeField]
    private DiceRollStatus m_diceRollStatus;
    [SerializeField]
    private CardInfoPanel m_newCardInfoPanel;
    [SerializeField]
    private CardInfoPanel m_oldCardInfoPanel;
    [SerializeField]
    private UIColourScheme m_colourScheme;

    public override UICamera UICamera
    {
        get { return m_uiCamera; }
    }

    public UIAtlas Atlas
    {
        get { return m_atlas; }
    }

    public InputScreen InputScreen
    {
        get { return m_inputScreen; }
    }

    public SelectionNavBar PrimaryNavBar
    {
        get { return m_primaryNavBar; }
    }

    public SelectionNavBar InventoryNavBar
    {
        get { return m_inventoryNavBar; }
    }

    public UIIndicators Indicators
    {
        get { return m_indicators; }
    }

    public Subtitle Subtitle
    {
        get { return m_subtitle; }
    }

    public CombatHUD CombatHUD
    {
        get { return m_combatHud; }
    }

    public RevealMapLayoutSlots RevealMapLayoutSlots
    {
        get { return m_revealMapLayoutSlots; }
    }

    public Transition QuickTimePrompt
    {
        get { return m_quickTimePrompt; }
    }

    public DiceRollStatus DiceRollStatus
    {
        get { return m_diceRollStatus; }
    }

    public CardInfoPanel NewCardInfoPanel
    {
        get { return m_newCardInfoPanel; }
    }

    public CardInfoPanel OldCardInfoPanel
    {
        get { return m_oldCardInfoPanel; }
    }

    public UIColourScheme ColourScheme
    {
        get { return m_colourScheme; }
    }

    /// <summary>
    /// Set by whichever copy woke most recently, and cleared by OnDestroy on any copy.
    /// </summary>
    private static UI2D m_instance;
    public static UI2D Instance
    {
        get
        {
            // In play mode no search happens, so Instance stays null until Awake runs.
            if (!Application.isPlaying && m_instance == null)
            {
                m_instance = FindObjectOfType<UI2D>();
            }
            return m_instance;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }

    /// <summary>
    /// Saves the flag as 1 or 0 in the profile's key data, keyed by the tag's name, then switches
    /// the matching effect on the primary nav bar.
    /// </summary>
    public void HighlightNavBarElement(NavBarControl.NavElementTag a_navBarId, bool a_show)
    {
        ProfileManager.Instance.Profile.KeyData.SetInt(a_navBarId.ToString(), a_show ? 1 : 0);
        PrimaryNavBar.ToggleNavBarEffect(a_navBarId, a_show);
    }
}
