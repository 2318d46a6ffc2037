/*
 * When a brick hits an object tagged area, physics stops moving it and its local Z is set to 1.23.
 */
using UnityEngine;

[System.Serializable]
public class Ladrillo : MonoBehaviour {

public void OnCollisionEnter(UnityEngine.Collision collision) {
	if (collision.transform.tag == "area") {
		rigidbody.isKinematic = true;
		rigidbody.constraints = RigidbodyConstraints.FreezeAll - 1;
		rigidbody.useGravity = false;
		float nuevoZ = 1.23F;
		Vector3 pos = transform.localPosition;
		pos.z = nuevoZ; transform.localPosition = pos;
	}
}
} // CLASS
