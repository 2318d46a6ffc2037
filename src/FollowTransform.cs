/*
 * Copies a target transform's position onto this object every frame, and its forward direction as
 * well when faceForward is set.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class FollowTransform : MonoBehaviour
{
	public Transform targetTransform;
	public bool faceForward;
	private Transform thisTransform;
		
	public FollowTransform ()
	{
	}
	
	public virtual void Start ()
	{
		// Cached here, so Update depends on Start having run first.
		thisTransform = transform;
	}
	
	public virtual void Update ()
	{
		thisTransform.position = targetTransform.position;
		if (faceForward)
		{
			thisTransform.forward = targetTransform.forward;
		}
	}
}
