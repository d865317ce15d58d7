using System;
using System.Collections.Generic;

/// <summary>
/// One language's texts in the global string library, in the order of its entries.
/// </summary>
[Serializable]
public class Locale
{
    public string Language;
    public List<string> Values = new List<string>();
}
