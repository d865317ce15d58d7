/*
 * Reflection and dictionary helpers; DeepCloneDictionary keeps keys as they are and passes every
 * value through a_cloneValue, and GetAttribute returns the first attribute of type T declared on
 * the field itself, or null.
 */
using System;
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

public class TypeUtils : MonoBehaviour
{
	public static List<Type> GetAllAssignableTypes( Type a_type ) 
	{
		List<Type> assignableTypes = new List<Type>();
		
		// Only a_type's own assembly is searched; a_type itself is included when concrete, and
		// interfaces never are.
		Type[] allTypes = a_type.Assembly.GetTypes();
		foreach (var t in allTypes)
		{
			if( a_type.IsAssignableFrom( t ) && !t.IsAbstract )
			{
				assignableTypes.Add( t );
			}
		}
		return assignableTypes;
	}

	public static Dictionary<TKey, TValue> DeepCloneDictionary<TKey, TValue>(Dictionary<TKey, TValue> a_original, Func<TValue, TValue> a_cloneValue)
	{
		Dictionary<TKey, TValue> clonedDictionary = new Dictionary<TKey, TValue>();
		foreach(var keyPair in a_original)
		{
			clonedDictionary.Add(keyPair.Key, a_cloneValue(keyPair.Value));
		}

		return clonedDictionary;
	}

	public static FieldInfo GetFieldRecursive(Type a_type, string a_fieldName)
	{
		if(a_type == null)
		{
			return null;
		}
		// DeclaredOnly with NonPublic finds a type's own private fields, which a lookup on a
		// derived type would not return, so the walk goes base by base until BaseType is null.
		var fieldInfo = a_type.GetField(a_fieldName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public );
		if(fieldInfo != null)
		{
			return fieldInfo;
		}
		return GetFieldRecursive(a_type.BaseType, a_fieldName);
	}

	public static T GetAttribute<T>(FieldInfo a_fieldInfo) where T : System.Attribute
	{
		var attributes = a_fieldInfo.GetCustomAttributes(false);
		foreach(var attribute in attributes)
		{
			var attr = attribute as T;
			if(attr != null)
			{
				return attr;
			}
		}
		return null;
	}
}
