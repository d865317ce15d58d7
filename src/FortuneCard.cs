using ParadoxNotion;
using UnityEngine;

/// <summary>
/// A card of good or bad fortune, whose texts its tasks give: the title from the stat, and the
/// description from the operation and its amount.
/// </summary>
public class FortuneCard : Card
{
    public enum FortuneType
    {
        Blessing,
        Curse,
    }

    /// <summary>
    /// A sum reads as a gain or a loss by the sign of the change it makes; any other operation
    /// reads as itself.
    /// </summary>
    public static IStringLibraryReader GetOperationString(OperationMethod a_operation, float a_value)
    {
        string key = "fortune_" + a_operation.ToString().ToLowerInvariant();
        if (a_operation == OperationMethod.Add || a_operation == OperationMethod.Subtract)
        {
            bool gain = (a_operation == OperationMethod.Add) == (a_value >= 0.0f);
            key = gain ? "fortune_gain" : "fortune_loss";
        }
        return new StringLink { Key = key };
    }

    public static IStringLibraryReader GetOperationString(OperationMethod a_operation, int a_value)
    {
        return GetOperationString(a_operation, (float)a_value);
    }

    /// <summary>
    /// The amount ({0}; a sum's without its sign, which the text carries) and the name of the stat
    /// ({1}; null without one).
    /// </summary>
    public static object[] GetDescriptionParams(OperationMethod a_operation, float a_value, IStringLibraryReader a_typeDescription, StringLibrary a_stringLibrary)
    {
        if (a_operation == OperationMethod.Add || a_operation == OperationMethod.Subtract)
        {
            a_value = Mathf.Abs(a_value);
        }
        return new object[] { a_value, a_typeDescription == null ? null : a_typeDescription.GetValue(a_stringLibrary) };
    }

    public static object[] GetDescriptionParams(OperationMethod a_operation, int a_value, IStringLibraryReader a_typeDescription, StringLibrary a_stringLibrary)
    {
        return GetDescriptionParams(a_operation, (float)a_value, a_typeDescription, a_stringLibrary);
    }
}
