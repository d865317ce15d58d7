using System;

/// <summary>
/// Marks a field that names an asset of a_type in the asset bundle a_bundle (a format with the
/// asset's name as {0}); the editor lists the assets to choose from.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class AssetBundleLinkAttribute : Attribute
{
    public readonly Type Type;
    public readonly string Bundle;
    public readonly bool Required;

    public AssetBundleLinkAttribute(Type a_type, string a_bundle, bool a_required)
    {
        Type = a_type;
        Bundle = a_bundle;
        Required = a_required;
    }
}
