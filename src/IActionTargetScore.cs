/// <summary>
/// An action that makes its creature a better or worse target while it runs.
/// </summary>
public interface IActionTargetScore
{
    /// <summary>
    /// Added to the creature's score for an attack of a_mode; lower scores are chosen first.
    /// </summary>
    float GetTargetScoreOffset(ActionMelee.Mode a_mode);
}
