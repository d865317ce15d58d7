using System;

/// <summary>
/// An ability that a trait gives.
/// </summary>
[Serializable]
public class TraitResourceAbility : TraitResource
{
}
