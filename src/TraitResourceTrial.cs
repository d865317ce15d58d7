using System;

/// <summary>
/// The trial that a trait comes from.
/// </summary>
[Serializable]
public class TraitResourceTrial : TraitResource
{
}
