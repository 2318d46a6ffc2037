using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Pelota : MonoBehaviour {
private float velocidad;
public GameObject splashRef, fogonazoRef, estela;
private bool estelaOk = false;
private GameObject estelaObj;
private Vector3 colNormal,colNormalSecur;
private int count = 0;
private int espachurrao = 0;
private Light luz; private float timeLuz = 0;
	
public void Awake () { //guarda luz del level a la variable luz para cambios en coll
luz = GameObject.Find("Luz-Spot").light;
luz.color = Color.white;
		timeLuz = 0;
} //awake
public void Update() {
// timeLuz nonzero means the red flash is running; after one second the light returns to white.
if (timeLuz != 0) timeLuz += Time.deltaTime;
	if (timeLuz >= 1) {
		timeLuz =0;
	luz.color = Color.white;
	}
} //update
//-----------------------------
public void OnCollisionEnter(Collision collision) {
// Collisions before launch are ignored and clear the trail flag so the next launch creates a new
// trail.
if (Juego.pelotaOk) { //No deberiamos tener que comprobarlo pero para colisiones raras y el sonido
	if (estelaOk==false) {
	estelaOk=true;
	 estelaObj = (GameObject) Instantiate(estela, transform.position, Quaternion.identity);
	 estelaObj.name = "Estela";
		estelaObj.transform.parent = transform;
	}
	espachurrao = 0;count = 0;
    foreach (ContactPoint c in collision.contacts) {
		count +=1;
		colNormal = Vector3.zero;
		//normales para generar rebote visual (con fisicas por colision es facil pero malo no me varia la direccion por el momento, todas las colisiones unificadas)
		if (Mathf.Round(c.normal.x) >= 0.9F) {
			espachurrao += 1;
			colNormal.x = 1;
			if (rigidbody.velocity.y > 0)
			colNormal.y = 1;
			if (rigidbody.velocity.y < 0)
			colNormal.y = -1;
		}//
		if (Mathf.Round(c.normal.x) <= -0.9F) {
			espachurrao += 1;
			colNormal.x = -1;
			if (rigidbody.velocity.y > 0)
			colNormal.y = 1;
			if (rigidbody.velocity.y < 0)
			colNormal.y = -1;
		}//
		if (Mathf.Round(c.normal.y) >= 0.9F) {
			espachurrao += 1;
			colNormal.y = 1;
			if (rigidbody.velocity.x > 0)
			colNormal.x = 1;
			if (rigidbody.velocity.x < 0)
			colNormal.x = -1;
		}//
		if (Mathf.Round(c.normal.y) <= -0.9F) {
			espachurrao += 1;
			colNormal.y = -1;
			if (rigidbody.velocity.x > 0)
			colNormal.x = 1;
			if (rigidbody.velocity.x < 0)
			colNormal.x = -1;
		}//
		// A contact matching no axis reuses the last valid bounce direction.
		if (espachurrao == 0) {
			colNormal = colNormalSecur;
		} else {
			colNormalSecur = colNormal;
		}//
		
		// EXCEPCION PARA CUANDO LA PELOTA CHOCA CON LA RAQUETA
		if (collision.transform.tag == "raqueta") {
			// Paddle hits let the player's horizontal input override the X bounce direction.
			float h = Input.GetAxis("Horizontal");
			if (h<0)
				colNormal.x = -1;
			if (h>0)
				colNormal.x = 1;
		}//
		
    Instantiate(splashRef,transform.position, Quaternion.identity);
	
		// Velocity is zeroed first so every bounce leaves at the same speed regardless of incoming
		// motion.
		rigidbody.velocity = Vector3.zero; //quitar fisicas antes de la fuerza
    rigidbody.AddForce(colNormal*Juego.veloPelota);
	
		//luz cambia color al chocar con el ladrillo rojo
		if (collision.transform.tag=="ladrillo" && timeLuz == 0 && collision.transform.renderer.material.color == Color.red && luz.color != Color.red) {
			luz.color = Color.red;
			timeLuz = 0;
			timeLuz += Time.deltaTime;
			
		}
		// While the red flash is active the force is applied twice, doubling bounce speed.
		if (timeLuz != 0)
		rigidbody.AddForce(colNormal*Juego.veloPelota);
		
		// Only the first contact point is processed per collision.
		if (count == 1) {
			break;
		}
    } // coll.contac
    if (collision.transform.tag == "ladrillo") {
		Instantiate(fogonazoRef,collision.transform.position, Quaternion.identity);
		// The brick's name is its slot index; Juego destroys it on the next physics step.
		Juego.idLadrilloOff = UnityBuiltins.parseInt(collision.transform.name);
	}
	// Touching the walls costs a life, handled in Juego.Update.
	if (collision.transform.tag == "paredes") Juego.vidaOk = true;
	if (collision.transform.tag == "gato") {
		GameHud.vidaBola--;
		if (GameHud.vidaBola == 0) Juego.fin = 2;
	}
} else estelaOk = false; //if pelotaok
} //onc	

} // CLASS
