/*
 * Keeps a Type as strings that Unity can serialize; the Type itself is not serialized, so after
 * loading SystemType rebuilds it from the assembly-qualified name through Type.GetType and caches
 * it.
 */
using System;
using UnityEngine;

// supports generics

[Serializable]
public class SerializableSystemType
{
	[SerializeField]
	private string m_Name;

	[SerializeField]
	private string m_AssemblyQualifiedName;

	[SerializeField]
	private string m_AssemblyName;

	private Type m_SystemType;

	public SerializableSystemType(Type _SystemType)
	{
		this.m_SystemType = _SystemType;
		this.m_Name = _SystemType.Name;
		this.m_AssemblyQualifiedName = _SystemType.AssemblyQualifiedName;
		this.m_AssemblyName = _SystemType.Assembly.FullName;
	}

	public string Name
	{
		get { return this.m_Name; }
	}

	public string AssemblyQualifiedName
	{
		get { return this.m_AssemblyQualifiedName; }
	}

	public String AssemblyName
	{
		get { return this.m_AssemblyName; }
	}

	public Type SystemType
	{
		get
		{
			// If Type.GetType finds nothing the field stays null and the lookup is retried on
			// every access.
			if (this.m_SystemType == null)
				GetSystemType();
			return this.m_SystemType;
		}
	}

	void GetSystemType()
	{
		this.m_SystemType = Type.GetType(this.m_AssemblyQualifiedName);
	}
}
