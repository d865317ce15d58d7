/*
 * Fills the base StringLibrary with fixed English texts for the fortune cards' titles and
 * operation descriptions.
 */
using System.Collections.Generic;

/// <summary>
/// The texts of the fortune cards: their titles for each stat, and the descriptions of their
/// operations ({0} the amount, {1} the stat).
/// </summary>
public class FortuneStringLibrary : StringLibrary
{
    /// <summary>
    /// The operation keys must match FortuneCard.GetOperationString: Add of 5 or Subtract of -5
    /// gives fortune_gain, Add of -5 gives fortune_loss, and any other operation is fortune_ plus
    /// its lower-cased name, such as fortune_multiply. GetDescriptionParams drops the sign, so Add
    /// of -5 reads Lose 5 followed by the stat's name.
    /// </summary>
    public FortuneStringLibrary() : base(new Dictionary<string, string>
    {
        { "fortune_gain", "Gain {0} {1}" },
        { "fortune_loss", "Lose {0} {1}" },
        { "fortune_set", "{1} becomes {0}" },
        { "fortune_multiply", "{1} times {0}" },
        { "fortune_divide", "{1} divided by {0}" },
        { "fortune_gold_blessing", "Blessing of Gold" },
        { "fortune_gold_curse", "Curse of Gold" },
        { "fortune_food_blessing", "Blessing of Food" },
        { "fortune_food_curse", "Curse of Food" },
        { "fortune_fame_blessing", "Blessing of Fame" },
        { "fortune_fame_curse", "Curse of Fame" },
        { "fortune_health_blessing", "Blessing of Health" },
        { "fortune_health_curse", "Curse of Health" },
        { "fortune_maxhealth_blessing", "Blessing of Max Health" },
        { "fortune_maxhealth_curse", "Curse of Max Health" },
        { "fortune_defencemelee_blessing", "Blessing of Melee Defence" },
        { "fortune_defencemelee_curse", "Curse of Melee Defence" },
        { "fortune_defenceranged_blessing", "Blessing of Ranged Defence" },
        { "fortune_defenceranged_curse", "Curse of Ranged Defence" },
    })
    {
    }
}
