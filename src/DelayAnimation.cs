/*
 * Waits timerLimit seconds after Start, then plays this GameObject's Animation component.
 */
using System.Collections;
using UnityEngine;

public class DelayAnimation : MonoBehaviour
{
	public float timerLimit;

	private IEnumerator Start () 
	{
		yield return new WaitForSeconds(timerLimit);
		GetComponent<Animation>().Play();
    }
}
