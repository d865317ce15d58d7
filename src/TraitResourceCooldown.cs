using System;

/// <summary>
/// An ability of a trait that has to recharge between uses.
/// </summary>
[Serializable]
public class TraitResourceCooldown : TraitResource
{
}
