using UnityEngine;

[System.Serializable]
public class Control : MonoBehaviour {
public float vel = 10;
private float AccelerometerUpdateInterval = 1.0f / 60.0f;
private float LowPassKernelSegundos = 1.0f;
private float LowPassFilterFactor;
public void Start() {
// Factor is interval over kernel: 1/60 divided by 1 second gives about 0.0167, so each call moves
// the filtered value 1.67% toward the raw reading.
LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelSegundos; // tweakable
LowPassValue = Input.acceleration;
}
private Vector3 LowPassValue = Vector3.zero;
//------
public Vector3 LowPassFilterAccelerometer() {
LowPassValue = Vector3.Lerp(LowPassValue, Input.acceleration, LowPassFilterFactor);
return LowPassValue;
}
//------
public void Update () {
Vector3 dir = Vector3.zero;
/*
// we assume that the device is held parallel to the ground
// and the Home button is in the right hand
// remap the device acceleration axis to game coordinates:
// 1) XY plane of the device is mapped onto XZ plane
// 2) rotated 90 degrees around Y axis
*/
Vector3 acelFiltro = LowPassFilterAccelerometer();
// Device Y drives game X and device X drives game Z; the filtered value above is computed but the
// raw reading is used here.
dir.x = Input.acceleration.y;
dir.z = Input.acceleration.x;
// clamp acceleration vector to unit sphere
if (dir.sqrMagnitude > 1)
dir.Normalize();
// Make it move 10 meters per second instead of 10 meters per frame...
dir *= Time.deltaTime;
// dir is already scaled by deltaTime, so vel is in units per second; a full-tilt reading of length
// 1 moves 10 units per second.
transform.Translate(dir * vel);
}
}
