/*
 * Draws one gift-vote option: its id, an icon chosen by keyword, a type banner, and its vote
 * share. Assigning VoteOption fills everything and resets the share. Set is then called with live
 * tallies.
 */
using UnityEngine;

public class UITwitchGiftOption : MonoBehaviour
{
    [SerializeField] private UILabel m_name;
    [SerializeField] private UILabel m_votes;

    [SerializeField] private UILabel m_typeLabel;
    [SerializeField] private UISprite m_typeBackground;
    [SerializeField] private UISprite m_typeIcon;
    [SerializeField] private KeywordSprite[] m_typeIconKeywordSprites;

    [SerializeField] private string m_typeBackgroundGainSprite = "gui_twitch_banner_gain";
    [SerializeField] private string m_typeBackgroundPainSprite = "gui_twitch_banner_pain";
    [SerializeField] private string m_typeBackgroundOtherSprite = "gui_twitch_banner_other";

    [SerializeField] private Color m_typeBackgroundGainColor = Color.white;
    [SerializeField] private Color m_typeBackgroundPainColor = Color.white;
    [SerializeField] private Color m_typeBackgroundOtherColor = Color.yellow;

    [SerializeField] private Color m_typeGainColor = Color.green;
    [SerializeField] private Color m_typePainColor = Color.red;
    [SerializeField] private Color m_typeOtherColor = Color.yellow;

    /// <summary>
    /// Write-only. Value.Data is expected to hold a TwitchGiftHandler.Option, which supplies the
    /// keyword, amount and command.
    /// </summary>
    public TwitchManager.VoteOption VoteOption
    {
        set
        {
            m_name.text = value.Id;

            TwitchGiftHandler.Option giftOption = value.Data as TwitchGiftHandler.Option;
            // The icon sprite comes from the first configured KeywordSprite whose keyword matches
            // the option's keyword.
            m_typeIcon.spriteName = System.Array.Find(m_typeIconKeywordSprites, (s) => s.Keyword == giftOption.Keyword).Sprite;

            // Options with a card get the Gain or Pain styling, and any other card type throws
            // NotSupportedException. Options without a card use the "other" styling.
            if (value.Card != null)
            {
                // Mathf.Sign treats 0 as positive, so an amount of 0 shows "+0", and -3 shows
                // "-3".
                m_typeLabel.text = (Mathf.Sign(giftOption.Amount) > 0f ? "+" : "-") + Mathf.Abs(giftOption.Amount);

                switch (value.Card.CardType)
                {
                    case CardType.Gain:
                        m_typeBackground.spriteName = m_typeBackgroundGainSprite;
                        m_typeBackground.color = m_typeBackgroundGainColor;
                        m_typeIcon.color = m_typeGainColor;
                        break;
                    case CardType.Pain:
                        m_typeBackground.spriteName = m_typeBackgroundPainSprite;
                        m_typeBackground.color = m_typeBackgroundPainColor;
                        m_typeIcon.color = m_typePainColor;
                        break;
                    default:
                        throw new System.NotSupportedException();
                }
            }
            else
            {
                // Without a card, the label shows the command's first character in upper case.
                m_typeLabel.text = giftOption.Command[0].ToString().ToUpper();
                m_typeBackground.spriteName = m_typeBackgroundOtherSprite;
                m_typeBackground.color = m_typeBackgroundOtherColor;
                m_typeIcon.color = m_typeOtherColor;
            }

            // A fresh option starts with no votes, so it shows "-" rather than a percentage.
            Set(0, 0);
        }
    }

    /// <summary>
    /// Shows the floored percentage, for example 1 of 3 votes gives 33%. A total of 0 or less shows
    /// "-".
    /// </summary>
    public void Set(int a_count, int a_total)
    {
        string shareText = "-";
        if (a_total > 0)
            shareText = Mathf.FloorToInt(((float)a_count / (float)a_total) * 100f) + "%";

        m_votes.text = shareText;
    }

    /// <summary>
    /// Pairs a Keyword with the sprite name to use as the icon.
    /// </summary>
    [System.Serializable]
    public class KeywordSprite
    {
        public Keyword Keyword;
        public string Sprite;
    }
}
