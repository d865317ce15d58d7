/*
 * Fills a UILabel with localized text through its UILocalize component. The shorter SetLabelText
 * overloads pass null for whichever of string library and colour scheme key was not given, and
 * AppendText does the same through Append. A null library falls back to UIManager.StringLibrary, a
 * missing UILocalize logs an error and shows the raw key, and a reader with no key or a key absent
 * from the library is passed on as a null reader with no parameters.
 */
using UnityEngine;

public static class UIUtils
{
	public static void SetLabelText(UILabel a_label, IStringLibraryReader a_reader, params object[] a_parameters)
	{
		SetLabelText(a_label, a_reader, null, null, a_parameters);
	}

	/// <summary>
	/// A single string after the reader binds here as a_colourSchemeKey rather than as a format
	/// parameter, since string is a closer match than object.
	/// </summary>
	public static void SetLabelText(UILabel a_label, IStringLibraryReader a_reader, string a_colourSchemeKey, params object[] a_parameters)
	{
		SetLabelText(a_label, a_reader, null, a_colourSchemeKey, a_parameters);
	}

	public static void SetLabelText(UILabel a_label, IStringLibraryReader a_reader, StringLibrary a_stringLibrary, params object[] a_parameters)
	{
		SetLabelText(a_label, a_reader, a_stringLibrary, null, a_parameters);
	}

	public static void SetLabelText(UILabel a_label, IStringLibraryReader a_reader, StringLibrary a_stringLibrary, string a_colourSchemeKey, params object[] a_parameters)
	{
		UILocalize localize = a_label.GetComponent<UILocalize>();
		if (localize == null)
		{
			Debug.LogError("Missing UILocalize component " + a_label.name, a_label);
			a_label.text = a_reader.Key;
		}
		else
		{
			StringLibrary library = a_stringLibrary;
			if(library == null)
			{
				library = UIManager.StringLibrary;
			}

			if(a_reader == null || !a_reader.HasKey)
			{
				localize.Set(null, library, null);
			}
			else
			{
				var info = StringLibrary.GetEntryInfoByKey(a_reader.Key, library);
				if (info != null)
				{
					localize.Set(a_reader, library, a_colourSchemeKey, a_parameters);
				}
				else
				{
					localize.Set(null, library, null);
				}
			}
		}
	}

	public static void AppendText(UILabel a_label, IStringLibraryReader a_reader, StringLibrary a_stringLibrary, string a_colourSchemeKey = null, params object[] a_parameters)
	{
		UILocalize localize = a_label.GetComponent<UILocalize>();
		if (localize == null)
		{
			Debug.LogError("Missing UILocalize component " + a_label.name, a_label);
			a_label.text = a_reader.Key;
		}
		else
		{
			StringLibrary library = a_stringLibrary != null ? a_stringLibrary : UIManager.StringLibrary;

			if (a_reader == null || !a_reader.HasKey)
			{
				localize.Append(null, library, null);
			}
			else
			{
				var info = StringLibrary.GetEntryInfoByKey(a_reader.Key, library);
				if (info != null)
				{
					localize.Append(a_reader, library, a_colourSchemeKey, a_parameters);
				}
				else
				{
					localize.Append(null, library, null);
				}
			}
		}
	}
}
