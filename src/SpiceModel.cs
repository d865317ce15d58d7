/*
 * Spice model prop that plays its spawn animation and effect, taking animation names from a cached
 * list of the Animation enum's names.
 */
using UnityEngine;
using System;
using Fentera.Data;

public class SpiceModel : AnimatedProp
{
	public enum Animation
	{
		Idle,
		Spawn
	}

	static string[] m_animationNames;

	public static string[] AnimationNames
	{
		get
		{
			if ( m_animationNames == null || m_animationNames.Length == 0 )
			{
				m_animationNames = Enum.GetNames( typeof( Animation ) );
			}
			return m_animationNames;
		}
	}

	public void Spawn()
	{
		TriggerAnimation( Animation.Spawn );
		TriggerEffect( "spice_spawn" );
	}

	void TriggerAnimation( Animation a_animation )
	{
		// Indexes by the enum's integer value, which matches Enum.GetNames order for these default
		// values.
		string animationName = AnimationNames[ (int)a_animation ];
		
		PlayAnimation( animationName );
	}
}
