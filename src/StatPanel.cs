/*
 * Keeps four stat labels in step with the player's health, gold, food and fame. OnEnable
 * subscribes to each stat's update event and fills its label at once, and OnDisable removes the
 * same handlers. Both do nothing when no Player instance exists. Every handler ignores its
 * arguments and rereads the current value, so the label shows the latest stat no matter what
 * changed.
 */
using UnityEngine;

public class StatPanel : MonoBehaviour
{
    [SerializeField]
    private UILabel m_healthLabel;
    [SerializeField]
    private UILabel m_goldLabel;
    [SerializeField]
    private UILabel m_foodLabel;
    [SerializeField]
    private UILabel m_fameLabel;

    private void OnEnable()
    {
        Player player = Player.Instance;

        if (player != null)
        {
            // Health is drawn as "current/max", so a change to either stat redraws the same label.
            player.Health.OnUpdated += OnHealthChanged;
            player.MaxHealth.OnUpdated += OnMaxHealthChanged;
            UpdateHealthLabel();

            player.Gold.OnUpdated += OnGoldChanged;
            UpdateGoldLabel();

            player.Food.OnUpdated += OnFoodChanged;
            UpdateFoodLabel();            

            player.Fame.OnUpdated += OnFameChanged;
            UpdateFameLabel();
        }
    }

    /// <summary>
    /// Removes exactly the handlers added in OnEnable, so a disabled panel stops reacting to stat
    /// events.
    /// </summary>
    private void OnDisable()
    {
        Player player = Player.Instance;

        if (player != null)
        {
            player.Health.OnUpdated -= OnHealthChanged;
            player.MaxHealth.OnUpdated -= OnMaxHealthChanged;

            player.Gold.OnUpdated -= OnGoldChanged;

            player.Food.OnUpdated -= OnFoodChanged;

            player.Fame.OnUpdated -= OnFameChanged;
        }
    }

    private void OnHealthChanged(StatModification a_mod, float a_diff)
    {
        UpdateHealthLabel();
    }

    private void OnMaxHealthChanged(StatModification a_mod, ModifiableFloat a_diff)
    {
        UpdateHealthLabel();
    }

    private void UpdateHealthLabel()
    {
        Player player = Player.Instance;
        // Both values are rounded up, so health 12.1 of 30 shows as "13/30".
        m_healthLabel.text = string.Format("{0}/{1}", Mathf.CeilToInt(player.Health.Get()), Mathf.CeilToInt((float)player.MaxHealth.Get()));
    }

    private void OnGoldChanged(StatModification a_mod, int a_diff)
    {
        UpdateGoldLabel();
    }

    private void UpdateGoldLabel()
    {
        m_goldLabel.text = Player.Instance.Gold.Get().ToString();
    }

    private void OnFoodChanged(StatModification a_mod, int a_diff)
    {
        UpdateFoodLabel();
    }

    private void UpdateFoodLabel()
    {
        m_foodLabel.text = Player.Instance.Food.Get().ToString();
    }

    private void OnFameChanged(StatModification a_mod, int a_diff)
    {
        UpdateFameLabel();
    }

    private void UpdateFameLabel()
    {
        m_fameLabel.text = Player.Instance.Fame.Get().ToString();
    }
}
