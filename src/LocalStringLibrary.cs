using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A string library kept on an object, for the texts of that object.
/// </summary>
public class LocalStringLibrary : MonoBehaviour
{
    [SerializeField]
    private Dictionary<string, string> m_entries = new Dictionary<string, string>();

    public static implicit operator StringLibrary(LocalStringLibrary a_library)
    {
        return a_library != null ? new StringLibrary(a_library.m_entries) : null;
    }
}
