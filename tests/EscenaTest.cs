using System.Linq;
using UnityEngine;
using Xunit;

// The scripts and the stand-in keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the example's scene, loaded anew, after its first frame.
public abstract class EscenaTest
{
    protected readonly Escena escena;

    protected EscenaTest()
    {
        Juego.fin = 0; Juego.puntos = 0; Juego.numLadrillos = 0; Juego.restLadrillos = 0; Juego.idLadrilloOff = -1;
        Juego.pelotaOk = false; Juego.vidaOk = false; Juego.restartOk = false; Juego.ladoDire = 0;
        GameHud.vidaBola = 6; GameHud.histericasAplastadas = 0; GameHud.countOno = 0; GameHud.countOnoT = 0; GameHud.tanquesMachacados = 0;
        GameHud.onomatos = new UnityScript.Lang.Array(); GameHud.onomatosT = new UnityScript.Lang.Array();
        Input.SetAxis("Horizontal", 0); Input.SetAxis("Vertical", 0); Input.acceleration = Vector3.zero;
        Random.seed = 7;
        escena = new Escena();
        escena.Fotograma();
    }

    protected GameObject Bola { get { return escena.juego.pelota.gameObject; } }

    protected Ladrillo[] Tablero()
    {
        return Object.FindObjectsOfType<Ladrillo>().Where(l => l.transform.parent == escena.ladrillos.transform).ToArray();
    }

    protected void Lanzar(float horizontal)
    {
        Input.SetAxis("Horizontal", horizontal); Input.SetAxis("Vertical", 1);
        escena.juego.Update();
        Input.SetAxis("Horizontal", 0); Input.SetAxis("Vertical", 0);
    }

    // A bounce off the brick from below, then the physics step that breaks it.
    protected void Romper(Ladrillo ladrillo)
    {
        escena.Choque(Bola, ladrillo.gameObject, new Vector3(0, -1, 0));
        escena.juego.FixedUpdate();
    }
}
