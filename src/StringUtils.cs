/*
 * String helpers for filter-style searching and culture-aware number formatting.
 */
using System;
using System.Linq;
using System.Globalization;

public static class StringUtils
{
	public static bool Search(string[] a_searchStrings, string a_value)
	{
		if (a_searchStrings != null && a_searchStrings.Length > 0)
		{
			string lowerValue = a_value.ToLower();
			foreach (string searchString in a_searchStrings)
			{
				string filter = searchString;
				bool exclude = searchString.First() == '-';
				if (exclude)
				{
					filter = searchString.Substring(1);
				}
				bool contains = !string.IsNullOrEmpty(filter) && lowerValue.Contains(filter);
				// Plain terms must occur and "-" terms must not; only the value is lowered, so
				// filters must already be lower case: ["sword","-rusty"] accepts "Iron Sword". A
				// null or empty filter list accepts anything.
				if (contains == exclude)
				{
					return false;
				}
			}
		}
		return true;
	}

	public static string FormatNumberToCulture(CultureInfo a_culture, float a_number) 
	{
		// n0 adds group separators and shows no decimals.
		return string.Format(a_culture, "{0:n0}", a_number);
	}

	private static CultureInfo m_currentCultureInfo;
}
