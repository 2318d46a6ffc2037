/*
 * Checks brick landing, tilt control, a transform follower and an oblique near plane against one
 * shared test scene. Each test reaches the scene objects through escena and calls Update,
 * OnPreCull or the collision path by hand. It then compares positions, rigidbody settings or
 * matrix entries with values worked out from the inputs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScriptsTests : EscenaTest
{
    [Fact]
    public void NewBrick_LandsOnTheAreaOnly()
    {
        escena.juego.GenerarLadrillo(1);
        Ladrillo ladrillo = Tablero().Single(l => !l.rigidbody.isKinematic);
        // Touching the walls leaves the brick falling under gravity, and only the collision with
        // the area below freezes it.
        escena.Choque(ladrillo.gameObject, escena.paredes, Vector3.up);
        Assert.False(ladrillo.rigidbody.isKinematic);
        Assert.True(ladrillo.rigidbody.useGravity);

        escena.Choque(ladrillo.gameObject, escena.area, Vector3.up);
        Assert.True(ladrillo.rigidbody.isKinematic);
        Assert.False(ladrillo.rigidbody.useGravity);
        Assert.Equal(RigidbodyConstraints.FreezeAll - 1, ladrillo.rigidbody.constraints);
        Assert.Equal(1.23F, ladrillo.transform.localPosition.z, 4);
    }

    [Fact]
    public void Tilt_MovesTheObjectByTheClampedReading_AndTheFilterFollowsIt()
    {
        Control control = escena.inclinado.GetComponent<Control>();
        // A reading of (3, 4, 0) gives a filter output of one sixtieth of itself from a zero
        // start. The move is its unit-length form (0.8, 0.6) times 0.02 * 10, with the reading's y
        // going to world z.
        Input.acceleration = new Vector3(3, 4, 0);
        Vector3 filtro = control.LowPassFilterAccelerometer();
        Assert.Equal(3 / 60F, filtro.x, 5);
        Assert.Equal(4 / 60F, filtro.y, 5);

        Vector3 antes = escena.inclinado.transform.position;
        control.Update();
        Vector3 movido = escena.inclinado.transform.position - antes;
        Assert.Equal(0.8F * 0.02F * 10, movido.x, 4);
        Assert.Equal(0, movido.y);
        Assert.Equal(0.6F * 0.02F * 10, movido.z, 4);

        // Juego.dir takes the same unit-length reading: x 0.8 and z 0.6.
        escena.juego.Update();
        Assert.Equal(0.8F, Juego.dir.x, 4);
        Assert.Equal(0.6F, Juego.dir.z, 4);
    }

    [Fact]
    public void Follower_TakesTheTargetsPositionAndForward()
    {
        FollowTransform follow = escena.seguidor.GetComponent<FollowTransform>();
        escena.raqueta.transform.position = new Vector3(2, -4, 1);
        escena.raqueta.transform.forward = new Vector3(1, 0, 0);
        follow.Update();
        Assert.Equal(new Vector3(2, -4, 1), escena.seguidor.transform.position);
        Assert.Equal(new Vector3(1, 0, 0), escena.seguidor.transform.forward);

        // With faceForward off, the follower's forward stays (1, 0, 0) after the target turns to
        // face up.
        follow.faceForward = false;
        escena.raqueta.transform.forward = new Vector3(0, 1, 0);
        follow.Update();
        Assert.Equal(new Vector3(1, 0, 0), escena.seguidor.transform.forward);
    }

    [Fact]
    public void OnPreCull_PutsTheNearPlaneThroughThePlaneFacingDown()
    {
        Camera camara = escena.cam3D.camera;
        Matrix4x4 antes = camara.projectionMatrix;
        escena.cam3D.GetComponent<ObliqueNear>().OnPreCull();
        Matrix4x4 m = camara.projectionMatrix;
        // The near plane is where clip z meets -w: the third row plus the fourth. In the scene's
        // camera space the plane at world y -5 faces (0, -1, 0) at camera y -6.
        Vector4 cerca = new Vector4(m[2] + m[3], m[6] + m[7], m[10] + m[11], m[14] + m[15]);
        Assert.Equal(0, cerca.x, 4);
        Assert.Equal(0, cerca.z, 4);
        Assert.NotEqual(0, cerca.y);
        Assert.Equal(6 * cerca.y, cerca.w, 3);
        // Matrix4x4 indexes by column, so entries 2, 6, 10 and 14 are the third row, and every
        // other entry must be unchanged.
        foreach (int i in new[] { 0, 1, 3, 4, 5, 7, 8, 9, 11, 12, 13, 15 })
            Assert.Equal(antes[i], m[i]);

        // Turning the camera and back gives the same matrix again: each frame starts from the lens.
        Matrix4x4 vista = camara.worldToCameraMatrix, girada = vista;
        // Entry 4 is row 0 of column 1, which tilts the view. Restoring the view and running again
        // must give m back, not a matrix built on top of the tilted result.
        girada[4] = 0.5F;
        camara.worldToCameraMatrix = girada;
        escena.cam3D.GetComponent<ObliqueNear>().OnPreCull();
        camara.worldToCameraMatrix = vista;
        escena.cam3D.GetComponent<ObliqueNear>().OnPreCull();
        for (int i = 0; i < 16; i++)
            Assert.Equal(m[i], camara.projectionMatrix[i], 4);
    }
}
