using System;

/// <summary>
/// A text read by its key, as a StringLink is, that is shown with its variables filled in.
/// </summary>
[Serializable]
public class VariableString : StringLink
{
}
