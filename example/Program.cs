// The engine's part: the scene held in code, the frames run, and input, collisions and button
// presses handed on to the scripts, playing a short scripted game and printing what the HUD draws.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// Building the scene clears any objects left from before and runs Awake as each component is
// added; what the scripts set up in Start exists only after the first Fotograma.
Escena escena = new Escena();
escena.Fotograma();
Console.WriteLine("New board: " + Juego.numLadrillos + " bricks, ball " + escena.juego.pelota.name + " at " + escena.juego.pelota.position);
escena.Pantalla();

// Input is static and keeps these values until they are set again, so all five frames read the
// same tilt and the same left push.
Input.acceleration = new Vector3(0.3F, -0.4F, 0);
Input.SetAxis("Horizontal", -1);
for (int i = 0; i < 5; i++) escena.Fotograma();
Console.WriteLine("Paddle moved left: paddle " + escena.raqueta.transform.position + ", tilted object " + escena.inclinado.transform.position
    + ", follower " + escena.seguidor.transform.position);
Console.WriteLine("Cam3D projection after OnPreCull: " + escena.cam3D.camera.projectionMatrix);

Lanzar();
Input.SetAxis("Horizontal", 0);
Console.WriteLine("Ball launched up-left: velocity " + escena.juego.pelota.rigidbody.velocity + ", gravity " + Physics.gravity);
// With normal up, the ball's scripts see a contact normal pointing up and the paddle's see it
// pointing down.
escena.Choque(escena.juego.pelota.gameObject, escena.raqueta, Vector3.up);
Console.WriteLine("Bounce off the paddle: velocity " + escena.juego.pelota.rigidbody.velocity);

for (int golpe = 1; golpe <= 40 && Juego.fin == 0; golpe++)
{
    // The parent filter leaves out LadrilloPrefab, which has a Ladrillo script but no parent.
    Ladrillo[] tablero = Object.FindObjectsOfType<Ladrillo>().Where(l => l.transform.parent == escena.ladrillos.transform).ToArray();
    // The bricks of Start's board are kinematic, so these are bricks added since then; each gets a
    // collision with the area first.
    foreach (Ladrillo nuevo in tablero.Where(l => !l.rigidbody.isKinematic))
        escena.Choque(nuevo.gameObject, escena.area, Vector3.up);
    // This needs at least one board brick while Juego.fin is 0; an empty board would throw here.
    Ladrillo ladrillo = tablero[0];
    string color = NombreColor(ladrillo.renderer.material.color);
    // With -up, the ball sees the normal pointing down and the brick sees it pointing up: a hit
    // from below.
    escena.Choque(escena.juego.pelota.gameObject, ladrillo.gameObject, -Vector3.up);
    // This frame's FixedUpdate is the step in which, as the tests expect, the struck brick goes
    // and the counters change; the colour was read before it.
    escena.Fotograma();
    Console.WriteLine("Hit " + golpe + ": " + color + " brick " + ladrillo.name + " broken; points " + Juego.puntos
        + ", out " + Juego.numLadrillos + ", eliminated " + Juego.restLadrillos);
}
escena.Pantalla();

escena.gameHud.Restart(0);
escena.Fotograma();
Console.WriteLine("Restart: " + Juego.numLadrillos + " bricks, lives " + escena.juego.vidas + ", points " + Juego.puntos);
escena.Pantalla();

// Each pass costs a life on the walls, until the last life sets Juego.fin to 1.
while (Juego.fin == 0)
{
    Lanzar();
    escena.Choque(escena.juego.pelota.gameObject, escena.paredes, new Vector3(1, 0, 0));
    escena.Fotograma();
    Console.WriteLine("Ball lost on the walls: lives " + escena.juego.vidas + (Juego.fin == 1 ? ", game over" : ", new ball " + escena.juego.pelota.name));
}
escena.Pantalla();

escena.gameHud.Restart(0);
escena.Fotograma();
Console.WriteLine("Restart: " + Juego.numLadrillos + " bricks, lives " + escena.juego.vidas + ", points " + Juego.puntos);
Lanzar();
while (GameHud.vidaBola > 0 && Juego.pelotaOk)
{
    escena.Choque(escena.juego.pelota.gameObject, escena.gato, new Vector3(1, 0, 0));
    escena.Fotograma();
    Console.WriteLine("Cat hit: its lives " + GameHud.vidaBola);
}
escena.Pantalla();

escena.gui.cambioCam();
Console.WriteLine("Camera switched: Cam3D " + escena.cam3D.camera.enabled + ", Cam2D " + escena.cam2D.camera.enabled);

// Holding Vertical for exactly one frame launches the ball; releasing it afterwards keeps later
// frames from reading it as held.
void Lanzar()
{
    Input.SetAxis("Vertical", 1);
    escena.Fotograma();
    Input.SetAxis("Vertical", 0);
}

static string NombreColor(Color c)
{
    return c == Color.white ? "white" : c == Color.red ? "red" : c == Color.blue ? "blue" : c == Color.green ? "green" : "black";
}

// The scene, built in code as the engine would load it, and the engine's calls into its scripts.
public class Escena
{
    public readonly GameObject ladrilloInicial, ladrillos, cam3D, cam2D, raqueta, paredes, gato, area, plano, inclinado, seguidor;
    public readonly Juego juego;
    public readonly GameHud gameHud;
    public readonly Gui gui;
    /// <summary>
    /// Holds the scripts already given Start; any script missing here gets Start at the beginning
    /// of the next Fotograma, and only once.
    /// </summary>
    readonly HashSet<MonoBehaviour> iniciados = new HashSet<MonoBehaviour>();

    public Escena()
    {
        // Loading a scene unloads the one before.
        foreach (Transform t in Object.FindObjectsOfType<Transform>()) Object.Destroy(t.gameObject);
        new GameObject("Luz-Spot").AddComponent<Light>();
        ladrilloInicial = new GameObject("LadrilloInicial");
        ladrilloInicial.transform.position = new Vector3(-7, 9, 0);
        ladrillos = new GameObject("Ladrillos");
        ladrillos.transform.position = new Vector3(0, 0, 1);
        cam3D = new GameObject("Cam3D");
        cam3D.AddComponent<Camera>().worldToCameraMatrix = Vista();
        cam2D = new GameObject("Cam2D");
        cam2D.AddComponent<Camera>().enabled = false;

        // Prefabs are ordinary scene objects here, so their scripts also receive every message the
        // frames send.
        GameObject ladrillo = new GameObject("LadrilloPrefab") { tag = "ladrillo" };
        ladrillo.AddComponent<Rigidbody>();
        ladrillo.AddComponent<Renderer>();
        ladrillo.AddComponent<Ladrillo>();
        GameObject bola = new GameObject("BolaPrefab");
        bola.AddComponent<Rigidbody>();
        Pelota pelota = bola.AddComponent<Pelota>();
        pelota.splashRef = new GameObject("SplashPrefab");
        pelota.fogonazoRef = new GameObject("FogonazoPrefab");
        pelota.estela = new GameObject("EstelaPrefab");

        raqueta = new GameObject("Raqueta") { tag = "raqueta" };
        raqueta.transform.position = new Vector3(0, -4, 1);
        juego = raqueta.AddComponent<Juego>();
        juego.ladrillo = ladrillo.transform;
        juego.pelota = bola.transform;
        paredes = new GameObject("Paredes") { tag = "paredes" };
        gato = new GameObject("Gato") { tag = "gato" };
        area = new GameObject("Area") { tag = "area" };

        GameObject hud = new GameObject("Hud");
        gameHud = hud.AddComponent<GameHud>();
        Texture2D blanco = new Texture2D();
        gameHud.iconHisterica = gameHud.iconMalvado = gameHud.iconTanque = gameHud.iconVida = gameHud.iconBarra = blanco;
        gameHud.skinPropio = new GUISkin();
        gui = hud.AddComponent<Gui>();

        plano = new GameObject("Plano");
        plano.transform.position = new Vector3(0, -5, 0);
        cam3D.AddComponent<ObliqueNear>().plane = plano.transform;
        inclinado = new GameObject("Inclinado");
        inclinado.AddComponent<Control>();
        seguidor = new GameObject("Seguidor");
        FollowTransform follow = seguidor.AddComponent<FollowTransform>();
        follow.targetTransform = raqueta.transform;
        follow.faceForward = true;
        new GameObject("Cubo").AddComponent<CuboAnim>();
    }

    // One frame: Start on the scripts new to the scene, then FixedUpdate, Update and OnPreCull.
    public void Fotograma()
    {
        // Every frame lasts 0.02 s; at the 8 units per second that the tests expect of the paddle,
        // one frame moves it 0.16.
        Time.deltaTime = 0.02F;
        // Vivos is called anew for each message, so a script created during FixedUpdate gets
        // Update and OnPreCull in this frame but its Start only in the next.
        foreach (MonoBehaviour script in Vivos()) if (iniciados.Add(script)) Enviar(script, "Start");
        foreach (string mensaje in new[] { "FixedUpdate", "Update", "OnPreCull" })
            foreach (MonoBehaviour script in Vivos()) Enviar(script, mensaje);
    }

    public void Pantalla()
    {
        foreach (MonoBehaviour script in Vivos()) Enviar(script, "OnGUI");
    }

    // What the physics would find: a collision handed to both objects, each contact normal facing its own object.
    public void Choque(GameObject a, GameObject b, Vector3 normal)
    {
        // Only enabled scripts on objects still in the scene are reached; an object with no
        // scripts, like the walls, takes the collision without effect.
        foreach (MonoBehaviour script in Vivos().Where(s => s.gameObject == a))
            Enviar(script, "OnCollisionEnter", new Collision(b.transform, new ContactPoint(normal)));
        foreach (MonoBehaviour script in Vivos().Where(s => s.gameObject == b))
            Enviar(script, "OnCollisionEnter", new Collision(a.transform, new ContactPoint(-normal)));
    }

    static MonoBehaviour[] Vivos()
    {
        // The array is a snapshot, so scripts may create or destroy objects while a message goes
        // round; a script destroyed mid-message still receives it.
        return Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled).ToArray();
    }

    static void Enviar(MonoBehaviour script, string mensaje, params object[] argumentos)
    {
        // Only public methods are found by name, so a non-public Update is never called, and two
        // public overloads of one name make GetMethod throw.
        MethodInfo metodo = script.GetType().GetMethod(mensaje);
        if (metodo != null) metodo.Invoke(script, argumentos.Length == 0 ? null : argumentos);
    }

    // A camera at (0, 1, -10) looking along world z; camera space looks along its own -z.
    static Matrix4x4 Vista()
    {
        // The matrix is column-major: 10 is row 2 column 2, and 13 and 14 are the translation's y
        // and z. So camera y = world y - 1 and camera z = -world z - 10, and world (0, 1, 0)
        // becomes (0, 0, -10), ten units ahead.
        Matrix4x4 m = Matrix4x4.identity;
        m[10] = -1; m[13] = -1; m[14] = -10;
        return m;
    }
}
