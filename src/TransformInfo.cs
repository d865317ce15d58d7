/*
 * Serializable copy of a Transform's world position and rotation, captured at construction.
 */
using System;
using UnityEngine;

[Serializable]
public class TransformInfo
{
	public TransformInfo()
	{}

	public TransformInfo(Transform transform)
	{
		position = transform.position;
		rotation = transform.rotation;
	}

	public Vector3 position;
	public Quaternion rotation;
}
