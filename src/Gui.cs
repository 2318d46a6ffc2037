/*
 * Looks up the Cam3D and Cam2D objects at start; cambioCam then inverts each camera's enabled
 * flag, and OnGUI draws nothing.
 */
using UnityEngine;

[System.Serializable]
public class Gui : MonoBehaviour {
private int ancho = 120; //default dimensions relativas
private int alto = 308;
private int xGui = 100; //YUI a mover por pantalle
private int yGui = 10;
private int wGui = 2; //y altura libre
private int hGui = 20;
private int hEsp = 2;
private GameObject cam3D;
private GameObject cam2D;
private float porcen;
public void Start () {
cam3D = GameObject.Find("Cam3D");
cam2D = GameObject.Find("Cam2D");
}
public void OnGUI(){
}
//-----
public void cambioCam(){
// Flags flip independently, so both-on cameras become both-off, not swapped.
cam3D.camera.enabled = !cam3D.camera.enabled;
cam2D.camera.enabled = !cam2D.camera.enabled;
}
}
