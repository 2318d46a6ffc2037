using System.Linq;
using UnityEngine;
using Xunit;

public class JuegoTests : EscenaTest
{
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
            int slot = int.Parse(ladrillo.name);
            Assert.InRange(slot / 15, 1, 9);
            Assert.NotEqual(14, slot % 15);
            Assert.Equal("ladrillo", ladrillo.tag);
            Assert.True(ladrillo.rigidbody.isKinematic);
            Assert.False(ladrillo.rigidbody.useGravity);
            Assert.Contains(ladrillo.renderer.material.color, colores);
            Assert.Equal(inicio.x + (int)((float)(slot / 15.0 + 1 - (slot / 15 + 1)) * 10), ladrillo.transform.position.x, 4);
            Assert.Equal(inicio.y - slot / 15 * 0.527F, ladrillo.transform.position.y, 4);
            Assert.Equal(1.23F, ladrillo.transform.localPosition.z, 4);
            Assert.Equal(9, ladrillo.gameObject.layer);
            Assert.Equal(90, ladrillo.transform.localEulerAngles.x);
        }
        Transform bola = GameObject.Find("Pelota0").transform;
        Assert.Equal(escena.raqueta.transform.position + new Vector3(0, 3, 0), bola.position);
        Assert.Same(escena.raqueta.transform, bola.parent);
        Assert.Equal(10, bola.gameObject.layer);
        Assert.True(bola.rigidbody.useGravity);
        Assert.False(Juego.pelotaOk);
        Assert.Equal(new Vector3(0, -9.81F, 0), Physics.gravity);
    }
}
