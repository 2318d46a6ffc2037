/*
 * Before each cull, rebuilds the camera's projection so its near clip plane lies on a plane
 * through the plane transform's position, facing world down, clipping geometry on one side of it.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class ObliqueNear : MonoBehaviour
{
	public Transform plane;
		
	public virtual Matrix4x4 CalculateObliqueMatrix (Matrix4x4 projection, Vector4 clipPlane)
	{
		// Clip-space corner opposite the plane; scaling the plane by 2 / dot(plane, q) and writing
		// it into the third row keeps that corner on the far plane.
		Vector4 q = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1F, 1F);
		Vector4 c = clipPlane * (2F / Vector4.Dot(clipPlane, q));
		projection[2] = c.x - projection[3];
		projection[6] = c.y - projection[7];
		projection[10] = c.z - projection[11];
		projection[14] = c.w - projection[15];
		return projection;
	}
	
	public virtual void OnPreCull ()
	{
		// Starts from the lens' projection, not the one this script set last frame.
		camera.ResetProjectionMatrix();
		Matrix4x4 projection = camera.projectionMatrix;
		Matrix4x4 toCameraSpace = camera.worldToCameraMatrix;
		Vector3 pos = toCameraSpace.MultiplyPoint(plane.position);
		// Plane normal is world down, converted into camera space before the distance term is
		// computed.
		Vector3 normal = toCameraSpace.MultiplyVector(-Vector3.up);
		normal.Normalize();
		Vector4 p = normal;
		p.w = -Vector3.Dot(normal, pos);
		camera.projectionMatrix = CalculateObliqueMatrix(projection, p);
	}
}
