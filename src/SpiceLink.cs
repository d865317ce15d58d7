/*
 * Serializable reference to a Spice, either to one placed instance by its instance id or to the
 * Spice asset through the base link. Set chooses the instance form when the spice is found among
 * live instances, and Resolve uses the instance id whenever one is stored.
 */
using System;
using NodeCanvas.Framework;
using UnityEngine;

[Serializable]
public class SpiceLink : AssetLink< Spice >, IAgentComponent
{
	public string m_instanceId;

	public SpiceLink(){}
	public SpiceLink( Spice a_spice )
	{
		Set( a_spice );
	}

	public override Type Type
	{
		get
		{
			return typeof(Spice);
		}
	}

	public override IAssetQuery<Spice> AssetLibrary
	{
		get
		{
			return AssetManager.Instance.Spices;
		}
	}

	public string InstanceId
	{
		get{ return m_instanceId; }
		set { m_instanceId = value; }
	}

	public override void Set(Spice a_spice)
	{
		// A null spice, or one absent from the live registry such as a prefab, clears the instance
		// id and falls back to the base asset link.
		if( a_spice != null ) 
		{
			Spice spiceInstance = Spice.GetSpiceInstanceByInstanceId( a_spice.InstanceId );
			if( spiceInstance != null ) 
			{
				m_instanceId = spiceInstance.InstanceId;
				m_id = spiceInstance.Id;
				m_assetGuid = null;
				return;
			}
		}

		m_instanceId = null;

		base.Set( a_spice );
	}

	public override Spice Resolve()
	{
		if( string.IsNullOrEmpty( m_instanceId ) )
		{
			return base.Resolve();
		}

		return Spice.GetSpiceInstanceByInstanceId( m_instanceId );
	}
	
	#region IEquatable overrides
	public override bool Equals(AssetLink a_other)
	{
		SpiceLink other = a_other as SpiceLink;
		// Two links are equal only when the base fields and the instance id both match.
		return base.Equals( a_other ) && m_instanceId == other.m_instanceId;
	}

	public override bool Equals( object a_obj )
	{
		if ( ReferenceEquals(this, null) || a_obj == null )
		{
			return object.Equals(this, a_obj);
		}
		else
		{
			SpiceLink spiceLink = a_obj as SpiceLink;
			if( spiceLink == null )
			{
				return false;
			}
			return Equals( spiceLink );
		}
	}
		
	public override int GetHashCode()
	{
		int hash = base.GetHashCode();
		// A null instance id hashes the same as an empty one.
		hash = hash * 31 + (m_instanceId ?? string.Empty).GetHashCode();
		return hash;
	}
	
	#endregion
	
	#region NodeCanvasExtensionInterface implementation

	public Component Component
	{
		get
		{
			// Resolved again on every access; it is null once the placed instance no longer
			// exists.
			return this.Resolve();
		}
	}

	#endregion
}
