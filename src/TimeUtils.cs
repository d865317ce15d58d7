/*
 * Provides a coroutine that yields one frame at a time until a_seconds of Game.RealTime have
 * elapsed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeUtils : MonoBehaviour
{
	public static IEnumerator WaitTimeScaleIndependant(float a_seconds)
	{
		float startTime = Game.RealTime;
		while (Game.RealTime - startTime < a_seconds)
		{
			yield return null;
		}
	}
}
