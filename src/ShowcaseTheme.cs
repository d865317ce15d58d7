using UnityEngine;

/// <summary>
/// The look of an enemy's introduction.
/// </summary>
public class ShowcaseTheme : ScriptableObject
{
}
