// Stand-in for NGUI's UILocalize in this game's form: it sets its label's text from a reader of a
// string library, formatted with the parameters, or clears it when there is no reader.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
    public void Set(IStringLibraryReader a_reader, StringLibrary a_library, string a_colourSchemeKey, params object[] a_parameters)
    {
        GetComponent<UILabel>().text = Format(a_reader, a_library, a_parameters);
    }

    public void Append(IStringLibraryReader a_reader, StringLibrary a_library, string a_colourSchemeKey, params object[] a_parameters)
    {
        GetComponent<UILabel>().text += Format(a_reader, a_library, a_parameters);
    }

    private static string Format(IStringLibraryReader a_reader, StringLibrary a_library, object[] a_parameters)
    {
        if (a_reader == null)
        {
            return string.Empty;
        }
        string value = a_reader.GetValue(a_library);
        return a_parameters != null && a_parameters.Length > 0 ? string.Format(value, a_parameters) : value;
    }
}
