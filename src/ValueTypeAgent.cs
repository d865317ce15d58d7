using UnityEngine;

/// <summary>
/// The component through which a value of T can be a task's agent.
/// </summary>
public abstract class ValueTypeAgent<T> : MonoBehaviour
{
}
