/*
 * Unity component with an empty Start, so it adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class CuboAnim : MonoBehaviour {
public void Start () {
	
}
}
