/*
 * Checks Juego on the shared scene: the starting board and ball, paddle and launch input, breaking
 * bricks and what each colour scores and adds, the cap on free slots, winning, losing lives and
 * restarting. Most tests call Update or FixedUpdate directly rather than a whole frame, so only
 * Juego runs, and collisions come in through Escena.Choque.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class JuegoTests : EscenaTest
{
    /// <summary>
    /// Order matters, because the scoring theory passes indices: 1 red, 2 blue, 3 green, 4 black.
    /// </summary>
    static readonly Color[] colores = { Color.white, Color.red, Color.blue, Color.green, Color.black };

    [Fact]
    public void Start_BuildsTenBricksInFreeSlotsAndTheBallOnThePaddle()
    {
        Ladrillo[] tablero = Tablero();
        Assert.Equal(10, Juego.numLadrillos);
        Assert.Equal(10, tablero.Select(l => l.name).Distinct().Count());
        Vector3 inicio = escena.ladrilloInicial.transform.position;
        foreach (Ladrillo ladrillo in tablero)
        {
            // A brick's name is its slot: the row is slot / 15 and the column is slot % 15. Slot
            // 37 is row 2, column 7, so from LadrilloInicial at (-7, 9) it sits at x 0 and y 9 - 2
            // × 0.527 = 7.946.
            int slot = int.Parse(ladrillo.name);
            Assert.InRange(slot / 15, 1, 9);
            Assert.NotEqual(14, slot % 15);
            Assert.Equal("ladrillo", ladrillo.tag);
            Assert.True(ladrillo.rigidbody.isKinematic);
            Assert.False(ladrillo.rigidbody.useGravity);
            Assert.Contains(ladrillo.renderer.material.color, colores);
            Assert.Equal(inicio.x + slot % 15, ladrillo.transform.position.x, 4);
            Assert.Equal(inicio.y - slot / 15 * 0.527F, ladrillo.transform.position.y, 4);
            // Local z is measured from Ladrillos, which stands at z 1.
            Assert.Equal(1.23F, ladrillo.transform.localPosition.z, 4);
            Assert.Equal(9, ladrillo.gameObject.layer);
            Assert.Equal(90, ladrillo.transform.localEulerAngles.x);
        }
        Transform bola = GameObject.Find("Pelota0").transform;
        // The paddle starts at (0, -4, 1), so the ball waits at (0, -1, 1).
        Assert.Equal(escena.raqueta.transform.position + new Vector3(0, 3, 0), bola.position);
        Assert.Same(escena.raqueta.transform, bola.parent);
        Assert.Equal(10, bola.gameObject.layer);
        Assert.True(bola.rigidbody.useGravity);
        Assert.False(Juego.pelotaOk);
        Assert.Equal(new Vector3(0, -9.81F, 0), Physics.gravity);
    }

    [Fact]
    public void Update_MovesThePaddleAndTheUnlaunchedBall_AndTheLightFollowsTheBall()
    {
        Transform raqueta = escena.raqueta.transform;
        float x = raqueta.position.x;
        Input.SetAxis("Horizontal", -1);
        escena.juego.Update();
        // One Update at 0.02 s moves the paddle 8 × 0.02 = 0.16. One step left and then two right
        // leave it 0.16 right of where it began, with the unlaunched ball alongside.
        Assert.Equal(x - 8 * 0.02F, raqueta.position.x, 4);
        Input.SetAxis("Horizontal", 1);
        escena.juego.Update();
        escena.juego.Update();
        Assert.Equal(x + 8 * 0.02F, raqueta.position.x, 4);
        Assert.Equal(raqueta.position.x, escena.juego.pelota.position.x, 4);
        Input.SetAxis("Horizontal", 0);
        escena.juego.Update();
        Vector3 luz = GameObject.Find("Luz-Spot").transform.position;
        Assert.Equal(escena.juego.pelota.position.x, luz.x);
        Assert.Equal(escena.juego.pelota.position.y, luz.y);

        // Once the game is over, the paddle ignores input.
        Juego.fin = 1;
        Input.SetAxis("Horizontal", 1);
        escena.juego.Update();
        Assert.Equal(x + 8 * 0.02F, raqueta.position.x, 4);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(-1)]
    [InlineData(1)]
    public void Vertical_LaunchesTheBallUpAndToTheSideOfThatFrame_Once(float horizontal)
    {
        Lanzar(horizontal);
        Rigidbody bola = escena.juego.pelota.rigidbody;
        Assert.Null(bola.transform.parent);
        Assert.True(Juego.pelotaOk);
        Assert.False(bola.useGravity);
        Assert.Equal(new Vector3(0, 0, 9.81F), Physics.gravity);
        // AddForce's 0.02 step turns the launch force of 20 × (horizontal, 1, 0) into velocity;
        // with -1 that is (-0.4, 0.4, 0).
        Assert.Equal(new Vector3(horizontal, 1, 0) * 20 * 0.02F, bola.velocity);

        // A second press does not launch again.
        Lanzar(0);
        Assert.Equal(new Vector3(horizontal, 1, 0) * 20 * 0.02F, bola.velocity);
    }

    [Fact]
    public void BrokenBrick_FlashesAndIsDestroyedOnTheNextPhysicsStep()
    {
        Lanzar(0);
        Ladrillo ladrillo = Tablero()[0];
        ladrillo.renderer.material.color = Color.white;
        int slot = int.Parse(ladrillo.name);
        // The hit only marks the brick and clones the flash at its position; the brick stays until
        // FixedUpdate.
        escena.Choque(Bola, ladrillo.gameObject, new Vector3(0, -1, 0));
        Assert.Equal(slot, Juego.idLadrilloOff);
        Assert.Equal(ladrillo.transform.position, GameObject.Find("FogonazoPrefab(Clone)").transform.position);

        escena.juego.FixedUpdate();
        Assert.Null(GameObject.Find(slot + ""));
        Assert.Equal(-1, Juego.idLadrilloOff);
        Assert.Equal(1, Juego.restLadrillos);
        // A white brick scores 10.
        Assert.Equal(10, Juego.puntos);
        Assert.Equal(9, Tablero().Length);
    }

    [Theory]
    [InlineData(1, 100, 0)]
    [InlineData(2, 1, 1)]
    [InlineData(3, 50, 2)]
    [InlineData(4, -10, 4)]
    public void BrokenBrick_ScoresByColourAndAddsBricksOffTheBoard(int color, int puntos, int nuevos)
    {
        Lanzar(0);
        Ladrillo ladrillo = Tablero()[0];
        ladrillo.renderer.material.color = colores[color];
        Romper(ladrillo);
        Ladrillo[] tablero = Tablero();
        Assert.Equal(puntos, Juego.puntos);
        Assert.Equal(10 + nuevos, Juego.numLadrillos);
        // One name is gone with the broken brick, hence 9 plus the new ones.
        Assert.Equal(9 + nuevos, tablero.Select(l => l.name).Distinct().Count());
        Ladrillo[] llegando = tablero.Where(l => !l.rigidbody.isKinematic).ToArray();
        Assert.Equal(nuevos, llegando.Length);
        // New bricks arrive with a non-kinematic body, at z 4 less than LadrilloInicial, that is
        // -4.
        foreach (Ladrillo nuevo in llegando)
            Assert.Equal(escena.ladrilloInicial.transform.position.z - 4, nuevo.transform.position.z, 4);
    }

    [Fact]
    public async Task NewBricks_TakeOnlyTheSlotsTheRowsAndColumnsReach_EachInItsOwnPlace()
    {
        // 115 more on top of the 10 from Start make 125, each at a distinct position.
        escena.juego.GenerarLadrillo(115);
        Assert.Equal(125, Juego.numLadrillos);
        Assert.Equal(125, Tablero().Select(l => l.transform.position.x + " " + l.transform.position.y).Distinct().Count());
        // Four more would pass the 126 slots of rows 1 to 9 and columns 1 to 14: none are added.
        Task alta = Task.Run(() => escena.juego.GenerarLadrillo(4));
        // Task.WhenAny returns whichever finishes first. If the five-second delay wins,
        // GenerarLadrillo did not return and Assert.Same fails, with the task left running.
        Assert.Same(alta, await Task.WhenAny(alta, Task.Delay(5000)));
        Assert.Equal(125, Juego.numLadrillos);
    }

    [Fact]
    public void LastBrickBroken_WinsTheBoard()
    {
        Lanzar(0);
        Ladrillo[] tablero = Tablero();
        foreach (Ladrillo ladrillo in tablero)
        {
            // The game stays running until the last brick of the board is broken.
            Assert.Equal(0, Juego.fin);
            ladrillo.renderer.material.color = Color.white;
            Romper(ladrillo);
        }
        Assert.Equal(2, Juego.fin);
    }

    [Fact]
    public void BallOnTheWalls_CostsALife_AndTheLastOneEndsTheGame()
    {
        Lanzar(0);
        escena.Choque(Bola, escena.paredes, new Vector3(1, 0, 0));
        escena.juego.Update();
        Assert.Null(GameObject.Find("Estela"));
        Assert.Null(GameObject.Find("Pelota0"));
        // The game starts with three lives. Each ball lost on the walls takes one and puts the
        // next numbered ball on the paddle.
        Assert.Equal(2, escena.juego.vidas);
        Assert.Same(GameObject.Find("Pelota1").transform, escena.juego.pelota);
        Assert.Same(escena.raqueta.transform, escena.juego.pelota.parent);
        Assert.False(Juego.pelotaOk);

        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(0, Juego.fin);
            Lanzar(0);
            escena.Choque(Bola, escena.paredes, new Vector3(1, 0, 0));
            escena.juego.Update();
        }
        Assert.Equal(1, Juego.fin);
        Assert.Null(GameObject.Find("Pelota3"));
    }

    [Fact]
    public void Restart_MakesANewBoardAndBall_AndResetsTheGame()
    {
        Lanzar(0);
        Ladrillo[] viejo = Tablero();
        Romper(viejo[0]);
        GameObject bola = Bola;
        escena.juego.vidas = 1;
        Juego.fin = 1;

        escena.gameHud.Restart(0);
        // Restart only sets the flag and the restart number; the rebuild happens in the next
        // Update.
        Assert.True(Juego.restartOk);
        Assert.Equal(0, Juego.restartInt);
        escena.juego.Update();
        Ladrillo[] tablero = Tablero();
        Assert.Equal(10, tablero.Length);
        Assert.Empty(tablero.Intersect(viejo));
        Assert.Equal(10, Juego.numLadrillos);
        Assert.NotSame(bola, GameObject.Find("Pelota0"));
        Assert.Same(escena.raqueta.transform, escena.juego.pelota.parent);
        Assert.Equal(3, escena.juego.vidas);
        Assert.Equal(0, Juego.puntos);
        Assert.Equal(0, Juego.restLadrillos);
        Assert.Equal(0, Juego.fin);

        // A won game restarts the same way.
        Juego.fin = 2;
        escena.gameHud.Restart(0);
        escena.juego.Update();
        Assert.Equal(0, Juego.fin);
    }
}
