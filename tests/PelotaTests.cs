/*
 * Drives a ball through launches and collisions, then checks the velocity, trail, light and lives
 * that result. Each test starts with Lanzar, except the one where a collision comes before launch.
 * Collisions go through escena.Choque or straight to OnCollisionEnter, and the ball's direction
 * carries from one collision to the next within a test.
 */
using UnityEngine;
using Xunit;

public class PelotaTests : EscenaTest
{
    /// <summary>
    /// Unit bounce step: each axis is 1 * 20 * 0.02 = 0.4, so Rebote(-1, -1) is (-0.4, -0.4, 0).
    /// </summary>
    static readonly Vector3 rebote = new Vector3(1, 1, 0) * 20 * 0.02F;

    Vector3 Rebote(float x, float y)
    {
        return new Vector3(x * rebote.x, y * rebote.y, 0);
    }

    [Fact]
    public void FirstCollision_MakesTheTrailAndBouncesOnTheFirstContact()
    {
        Lanzar(-1);
        Pelota pelota = Bola.GetComponent<Pelota>();
        // Two contacts are passed, and the expected velocity follows the first normal (0, -1, 0),
        // not the second (1, 0, 0).
        pelota.OnCollisionEnter(new Collision(escena.plano.transform, new ContactPoint(new Vector3(0, -1, 0)), new ContactPoint(new Vector3(1, 0, 0))));
        Assert.Same(Bola.transform, GameObject.Find("Estela").transform.parent);
        Assert.Equal(Bola.transform.position, GameObject.Find("SplashPrefab(Clone)").transform.position);
        Assert.Equal(Rebote(-1, -1), Bola.transform.rigidbody.velocity);
    }

    /// <summary>
    /// After Lanzar(-1) the ball moves with x -1 and y +1. A horizontal normal sets x to its sign
    /// and keeps y, while the normal (0, 1, 0) keeps x at -1 and sets y to +1.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 1, 1)]
    [InlineData(-1, 0, -1, 1)]
    [InlineData(0, 1, -1, 1)]
    public void Bounce_TakesOneAxisFromTheNormalAndTheOtherFromTheVelocity(float nx, float ny, float x, float y)
    {
        Lanzar(-1);
        escena.Choque(Bola, escena.plano, new Vector3(nx, ny, 0));
        Assert.Equal(Rebote(x, y), Bola.transform.rigidbody.velocity);
    }

    [Fact]
    public void Bounce_OnNoAxisReusesTheLastDirection_AndThePaddleTakesTheHorizontalInput()
    {
        Lanzar(-1);
        escena.Choque(Bola, escena.plano, new Vector3(0, -1, 0));
        // The normal (0.4, 0.4) lies on no axis, so the direction from the previous bounce, (-1,
        // -1), is kept.
        escena.Choque(Bola, escena.plano, new Vector3(0.4F, 0.4F, 0));
        Assert.Equal(Rebote(-1, -1), Bola.transform.rigidbody.velocity);

        Input.SetAxis("Horizontal", 1);
        escena.Choque(Bola, escena.raqueta, new Vector3(0, 1, 0));
        Assert.Equal(Rebote(1, 1), Bola.transform.rigidbody.velocity);
    }

    [Fact]
    public void CollisionBeforeLaunch_DoesNothing()
    {
        escena.Choque(Bola, escena.paredes, new Vector3(1, 0, 0));
        Assert.Equal(Vector3.zero, Bola.transform.rigidbody.velocity);
        Assert.Null(GameObject.Find("Estela"));
        Assert.False(Juego.vidaOk);
    }

    [Fact]
    public void RedBrick_TurnsTheLightRedAndDoublesTheBounceForOneSecond()
    {
        Lanzar(-1);
        Ladrillo ladrillo = Tablero()[0];
        ladrillo.renderer.material.color = Color.red;
        escena.Choque(Bola, ladrillo.gameObject, new Vector3(0, -1, 0));
        Light luz = GameObject.Find("Luz-Spot").light;
        Assert.True(luz.color == Color.red);
        Assert.Equal(Rebote(-2, -2), Bola.transform.rigidbody.velocity);

        Pelota pelota = Bola.GetComponent<Pelota>();
        // Two updates of 0.5 s each: the light is still red at 0.5 s and white again at 1 s.
        Time.deltaTime = 0.5F;
        pelota.Update();
        Assert.True(luz.color == Color.red);
        pelota.Update();
        Assert.True(luz.color == Color.white);
    }

    [Fact]
    public void CatHit_TakesOneOfItsLives_AndTheLastOneWins()
    {
        Lanzar(0);
        escena.Choque(Bola, escena.gato, new Vector3(1, 0, 0));
        Assert.Equal(5, GameHud.vidaBola);
        Assert.Equal(0, Juego.fin);
        // With one life left, the next hit is the last: lives drop to 0 and Juego.fin becomes 2.
        GameHud.vidaBola = 1;
        escena.Choque(Bola, escena.gato, new Vector3(1, 0, 0));
        Assert.Equal(0, GameHud.vidaBola);
        Assert.Equal(2, Juego.fin);
    }
}
