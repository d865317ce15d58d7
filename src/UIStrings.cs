/*
 * Gives code one shared place to fetch eight interface texts, in pairs of an action and its
 * prompt, each a StringLink set in the inspector. Awake publishes the component as the static
 * Instance and OnDestroy clears it, so callers read UIStrings.Instance and get null before this
 * component wakes or after it is gone.
 */
using UnityEngine;

/// <summary>
/// The interface's texts that code chooses between, each a link into the interface's string library.
/// </summary>
public class UIStrings : MonoBehaviour
{
    private static UIStrings m_instance;
    public static UIStrings Instance { get { return m_instance; } }

    /// <summary>
    /// Each link starts as a new StringLink, so a property returns one even where the inspector set
    /// none.
    /// </summary>
    [SerializeField]
    private StringLink m_buy = new StringLink();
    [SerializeField]
    private StringLink m_buyPrompt = new StringLink();
    [SerializeField]
    private StringLink m_sell = new StringLink();
    [SerializeField]
    private StringLink m_sellPrompt = new StringLink();
    [SerializeField]
    private StringLink m_gainForPoints = new StringLink();
    [SerializeField]
    private StringLink m_gainForPointsPrompt = new StringLink();
    [SerializeField]
    private StringLink m_sacrificeForPoints = new StringLink();
    [SerializeField]
    private StringLink m_sacrificeForPointsPrompt = new StringLink();

    public StringLink Buy
    {
        get { return m_buy; }
    }

    public StringLink BuyPrompt
    {
        get { return m_buyPrompt; }
    }

    public StringLink Sell
    {
        get { return m_sell; }
    }

    public StringLink SellPrompt
    {
        get { return m_sellPrompt; }
    }

    public StringLink GainForPoints
    {
        get { return m_gainForPoints; }
    }

    public StringLink GainForPointsPrompt
    {
        get { return m_gainForPointsPrompt; }
    }

    public StringLink SacrificeForPoints
    {
        get { return m_sacrificeForPoints; }
    }

    public StringLink SacrificeForPointsPrompt
    {
        get { return m_sacrificeForPointsPrompt; }
    }

    private void Awake()
    {
        // A later UIStrings to wake replaces this one as Instance.
        m_instance = this;
    }

    private void OnDestroy()
    {
        // Callers then get null, not a destroyed component.
        m_instance = null;
    }
}
