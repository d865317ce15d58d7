/*
 * Shows one addon's progress text and, when a sprite name is given, its icon; an empty name keeps
 * the current sprite.
 */
using UnityEngine;

public class UISaveSlotPercentItem : MonoBehaviour
{
    [SerializeField]
    UISprite m_sprite;
    [SerializeField]
    UILabel m_label;

    public void Set(string a_percent, string a_sprite)
    {
        m_label.text = a_percent;

        if(!string.IsNullOrEmpty(a_sprite))
        {
            m_sprite.spriteName = a_sprite;
        }
    }
}
