using System;

/// <summary>
/// An ability that a companion's trait gives.
/// </summary>
[Serializable]
public class TraitCompanionAbility : TraitResource
{
}
