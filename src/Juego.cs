using UnityEngine;
using UnityScript.Lang;

[System.Serializable]

public class Juego : MonoBehaviour {
	private Transform raqueta;
	public float veloRaqueta = 8;
	public static int ladoDire;
	private Vector3 bolaVect;
	private Transform luz;
public int filas=10;
public int columnas=15; 
public Transform ladrillo;
private Transform padre;
private Transform LadrilloIni;
private bool[] LadrillosIds;
public static int numLadrillos = 0;
public static int restLadrillos = 0;
	/// <summary>
	/// -1 means no brick is pending; Pelota writes a brick's index here and FixedUpdate consumes it
	/// once.
	/// </summary>
	public static int idLadrilloOff = -1;
	
public Transform pelota;
private Transform pelotaIni;
	private int numPelota = 0;
public static bool pelotaOk = false;
public static bool vidaOk = false;
/// <summary>
/// Other scripts set fin directly; Update only handles input while it is 0, and BorrarPantalla
/// resets it to 0.
/// </summary>
public static int fin = 0; //0=juego 1=sin vidas 2=ganado
public int vidas = 3;
public static int puntos = 0;
public static int veloPelota = 20;
private Color[] Colores = new Color[5];
	
	//restart
public static int restartInt = 1; //0=restart 1=falseJuego 
public static bool restartOk = false;
	
//--acelerometro
private float AccelerometerUpdateInterval = 1.0f / 60.0f;
private float LowPassKernelSegundos = 1.0f;
private float LowPassFilterFactor;
private Vector3 acelFiltro;
public void Start () {
LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelSegundos; // tweakable
LowPassValue = Input.acceleration;
	
Colores[0]=Color.white;
Colores[1]=Color.red;
Colores[2]=Color.blue;
Colores[3]=Color.green;
Colores[4]= Color.black;
	
// One slot per grid cell; a brick's GameObject name is its slot index, which is how it is found
// again.
LadrillosIds = new bool[filas*columnas];
LowPassValue = Input.acceleration;
	
	raqueta = transform;
	LadrilloIni = GameObject.Find("LadrilloInicial").transform;
	pelotaIni = pelota;
	padre = GameObject.Find("Ladrillos").transform;
	luz = GameObject.Find("Luz-Spot").transform;
	
	GenerarPantalla();
}
private Vector3 LowPassValue = Vector3.zero;
//------
//------
public Vector3 LowPassFilterAccelerometer() {
LowPassValue = Vector3.Lerp(LowPassValue, Input.acceleration, LowPassFilterFactor);
return LowPassValue;
}
//------
public static Vector3 dir=Vector3.zero;
//===========================================================================
public void Update () {
	
////##### ACELEROMETRO

dir.x = Input.acceleration.y;
dir.z = Input.acceleration.x;
// clamp acceleration vector to unit sphere
if (dir.sqrMagnitude > 1)
dir.Normalize();

//**********************Luz que sigue a la bola
// After the last life the ball is destroyed and there is none until the restart.
if (pelota != null) {
	Vector3 luzPos = luz.position;
	luzPos.x = pelota.position.x;
	luzPos.y = pelota.position.y; luz.position = luzPos;
}
//**********************FIN
	
if (vidaOk==true){
vidaOk=false;
vidas=vidas-1;
	// The trail is detached before destroying so it is not left parented to the ball being
	// removed.
	GameObject.Find("Estela").transform.parent = null;
	Destroy(GameObject.Find("Estela"));
	Destroy(GameObject.Find("Pelota"+numPelota));
	// Each new ball gets a fresh name suffix so Find("Pelota"+numPelota) hits only the current
	// ball.
	numPelota = numPelota+1;
if (vidas > 0)
GenerarPelota();
else 
fin = 1;
}
	if (restartOk==true) {
	restartOk=false;
	BorrarPantalla();
	}
if (fin==0) {
float h = Input.GetAxis("Horizontal");
if (h<0) {
ladoDire=1;
raqueta.position = new Vector3(raqueta.position.x-veloRaqueta*Time.deltaTime,raqueta.position.y,raqueta.position.z);
// While the ball is unlaunched it is carried with the paddle on X.
if (pelotaOk==false) pelota.position = new Vector3(raqueta.position.x,pelota.position.y,pelota.position.z);
}
if (h>0) {
ladoDire=2;
raqueta.position = new Vector3(raqueta.position.x+veloRaqueta*Time.deltaTime,raqueta.position.y,raqueta.position.z);
if (pelotaOk==false) pelota.position = new Vector3(raqueta.position.x,pelota.position.y,pelota.position.z);
}
	if (Input.GetAxis("Vertical") !=0) {
		if (pelotaOk==false) {
			// Gravity points along +Z after launch so the ball stays in the XY play plane instead
			// of falling.
			Physics.gravity = new Vector3 (0, 0, 9.81F); //Físicas
			pelota.parent = null; //quitar pelota de la raqueta
			pelotaOk=true;
			// ladoDire picks the launch angle: 0 straight up, 1 up-left, 2 up-right, taken from
			// this frame's horizontal input.
			switch(ladoDire)
				    { 
				        case 0:
				       		bolaVect =  new Vector3(0, 1, 0)*veloPelota;
				            break; 
				        case 1:
				            bolaVect = new Vector3(-1, 1, 0)*veloPelota; 
				            break;
				        case 2:
						bolaVect = new Vector3(1, 1, 0)*veloPelota;
				            break;
				    }
				    
			pelota.rigidbody.useGravity=false; //latncia o algo esquiva el 1er impulso ANTES UD
			pelota.rigidbody.AddForce(bolaVect);
			
		} //if pelotaok false
	} //getaxis V
	// Reset every frame so a launch with no horizontal input goes straight up.
	ladoDire = 0;
} // if fin
	
} // UPDATE
//------
public void FixedUpdate () {
if (idLadrilloOff != -1) {
	
GameObject ladrilloToDestroy = GameObject.Find(idLadrilloOff+"");
	Color c = ladrilloToDestroy.renderer.material.color;
	// Colour decides score and side effect: blue, green and black also add 1, 2 or 4 new bricks.
	if (c==Color.white) puntos+=10;
	else if (c==Color.red) puntos+=100;
	else if (c==Color.blue) {puntos+=1; GenerarLadrillo(1);}
	else if (c==Color.green) {puntos+=50; GenerarLadrillo(2);}
	else if (c==Color.black) {puntos-=10; GenerarLadrillo(4);}
	
LadrillosIds[idLadrilloOff] = false;
Destroy(ladrilloToDestroy);
idLadrilloOff = -1;
// restLadrillos counts destroyed bricks; the board is won when it catches up with numLadrillos,
// which grows as bricks are added.
restLadrillos = restLadrillos+1;
	if (restLadrillos == numLadrillos)
		fin = 2;
}

}
public void GenerarPantalla () {
	numLadrillos=10;
int colocados = 0;
float fila,columna;
Random.seed = Random.Range(0,1000);
// Loops until 10 distinct free slots are marked, so the grid must have at least that many
// reachable free cells.
while (true) {
// Random.Range with ints excludes the upper bound, so row 0 and the last column are never chosen.
fila = Random.Range(1,filas);
columna = Random.Range(1,columnas);
	// Index is fila*columnas+columna-1; for fila 2, columna 3 with 15 columns that is slot 32.
	if (LadrillosIds[(int) (fila*columnas+columna-1)]==false) {
	LadrillosIds[(int) (fila*columnas+columna-1)] = true;
	colocados+=1;
	}
	if (colocados>=numLadrillos)
	break;
} //while

	
int total =0, libres =0;
string espacios = "";
for (int i=0;i<LadrillosIds.Length;i++) if (LadrillosIds[i]==true) {total+=1; espacios+="#";  } else {libres+=1; espacios+="_";}
	
Vector3 posIni;
double div=-1;
Transform bloqueActual = null;
for (int i=0;i<LadrillosIds.Length;i++) {
		if (LadrillosIds[i]==true) {	
		    div = i/(double) columnas;
			// Row is the integer part of index/columns plus 1; for slot 32 that gives 3.
			if (UnityBuiltins.parseInt(div)+1 != fila) fila=UnityBuiltins.parseInt(div)+1;
			columna = (float) ( div + 1 - fila);
			// The fractional part of index/columns times columnas, rounded, becomes the X offset; slot
			// 32 gives 0.133, so offset 2.
			columna = Mathf.Round(columna * columnas);
			posIni = LadrilloIni.position;
			posIni.x += columna;
			posIni.y -= (fila-1) * 0.527F; //0.54
		bloqueActual = (Transform)Instantiate(ladrillo, posIni, Quaternion.identity);
	bloqueActual.rigidbody.isKinematic=true;
	bloqueActual.rigidbody.useGravity=false;
	bloqueActual.renderer.material.color = Colores[Random.Range(0,Colores.Length)];
		bloqueActual.name = ""+i;
		bloqueActual.parent = padre;
			float nuevoZ = 1.23F;
			Vector3 pos = bloqueActual.transform.localPosition;
			pos.z = nuevoZ; bloqueActual.transform.localPosition = pos;
			pos = bloqueActual.transform.localEulerAngles;
			pos.x = 90; bloqueActual.transform.localEulerAngles = pos;
			//hacer que los ladrillos del fondo de la escena y tambien paralelos
		bloqueActual.gameObject.layer=9;
		
		} //if ladrillosIds[i]
} //for
	
GenerarPelota();
	
} // funcion
public void GenerarLadrillo(int num) {
	// Only adds bricks while live bricks plus the new ones stay below the slots that the row and
	// column ranges reach, so the search loop can end.
	if (numLadrillos-restLadrillos+num < (filas-1)*(columnas-1)) {
	numLadrillos+=num;
int colocados = 0; int azar;
float fila,columna;
Random.seed = Random.Range(0,1000);
Transform bloqueActual = null;
Vector3 posIni;
double div=-1;
	while(true) {
fila = Random.Range(1,filas);
columna = Random.Range(1,columnas);
	azar = (int) (fila*columnas+columna-1);
	if (LadrillosIds[azar]==false) {
	// Same slot bookkeeping as GenerarPantalla so FixedUpdate can find and clear this brick by
	// name.
	LadrillosIds[azar] = true;

	
		
		div = azar/(double) columnas;
			if (UnityBuiltins.parseInt(div)+1 != fila) fila=UnityBuiltins.parseInt(div)+1;
			columna = (float) ( div + 1 - fila);
			columna = Mathf.Round(columna * columnas);
			posIni = LadrilloIni.position;
			posIni.x += columna;
			posIni.y -= (fila-1) * 0.527F; //0.54
			// Spawned 4 units off the board in Z; Ladrillo snaps it back when it hits the "area"
			// object.
			posIni.z -=4;
		bloqueActual = (Transform)Instantiate(ladrillo, posIni, Quaternion.identity);
	bloqueActual.renderer.material.color = Colores[Random.Range(0,Colores.Length)];
		bloqueActual.name = ""+azar;
		bloqueActual.parent = padre;
		bloqueActual.gameObject.layer=9;
			Vector3 pos = bloqueActual.transform.localEulerAngles;
			pos.x = 90; bloqueActual.transform.localEulerAngles = pos;
		
	colocados+=1;
	
	} //if
	if (colocados>=num)
	break;
	} //while
	} //if lenght
} //func
public void GenerarPelota() {
Physics.gravity = new Vector3 (0, -9.81F, 0); //Físicas
	Vector3 pos = raqueta.position;
	pos.y +=3;
// Clones the current ball reference, so pelota always points at the newest ball.
pelota = (Transform)Instantiate(pelota, pos, Quaternion.identity);
	pelota.name="Pelota"+numPelota;
	// Parented to the paddle so it rides along until launch detaches it.
	pelota.parent = raqueta;
	pelota.gameObject.layer=10;

			pelota.rigidbody.useGravity=true; 
	pelotaOk=false;
}
public void BorrarPantalla () {
	fin=0;
    for  ( int i = 0;  i < LadrillosIds.Length;  i++)    {
		 if (LadrillosIds[i]==true) {
			Destroy(GameObject.Find(i+""));
			LadrillosIds[i]=false;
			 }
		
	}
// Detached before destroying so the ball is not kept under the paddle; after the last life it is
// gone, and the first ball is cloned again.
if (pelota != null) pelota.parent = null; else pelota = pelotaIni;
	Destroy(GameObject.Find("Pelota"+numPelota));
	GenerarPantalla();
	// Lives, score and the eliminated count reset after the new board and ball are created.
	vidas = 3;
	puntos = 0;
	restLadrillos = 0;
} // BorrarPantalla()
public void OnCollisionEnter(Collision collision) {
}

} // CLASE
