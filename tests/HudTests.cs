/*
 * Checks what the HUD prints and how its static counters move, on the scene that EscenaTest builds
 * and runs for one frame before each test. Drawing is checked by capturing the lines that GUI
 * writes to standard output. The counters, the bonus and the camera switch are checked by calling
 * the GameHud and Gui members directly and then reading the static fields.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HudTests : EscenaTest
{
    /// <summary>
    /// Console.Out is swapped for a StringWriter around OnGUI and put back in finally, even if a
    /// script throws; the closing newline leaves an empty last string, hence the "" that ends the
    /// expected list.
    /// </summary>
    string[] Pantalla()
    {
        StringWriter salida = new StringWriter();
        TextWriter consola = Console.Out;
        Console.SetOut(salida);
        try { escena.Pantalla(); }
        finally { Console.SetOut(consola); }
        return salida.ToString().Split(Environment.NewLine);
    }

    [Fact]
    public void OnGUI_DrawsScoreBricksPercentageLifeBarsAndTheEndMessages()
    {
        // The base constructor set an empty array, so these six entries come from the first frame.
        Assert.Equal(6, GameHud.onomatosT.length);
        Juego.puntos = 120; Juego.restLadrillos = 3; GameHud.vidaBola = 2; Juego.fin = 1;
        // Salidos shows the 10 bricks of the board, and the percentage is eliminated over out, 3
        // of 10 giving 30; each label is drawn twice, its shadow one pixel right and one down.
        Assert.Equal(new[] {
            "Box   (5, 10, 80, 80) [icon]",
            "Label (95, 3, 500, 100) Puntos: 120", "Label (96, 4, 500, 100) Puntos: 120  <labelSombra>",
            "Label (95, 30, 500, 100) Salidos: 10", "Label (96, 31, 500, 100) Salidos: 10  <labelSombra>",
            "Label (95, 59, 500, 100) Eliminados: 3", "Label (96, 60, 500, 100) Eliminados: 3  <labelSombra>",
            "Label (15, 18, 60, 100) 30", "Label (16, 19, 60, 100) 30  <labelSombra>",
            "Label (15, 48, 60, 100) %", "Label (16, 49, 60, 100) %  <labelSombra>",
            "Label (600, 450, 500, 100) by DORROREN", "Label (601, 451, 500, 100) by DORROREN  <labelSombra>",
            "Box   (774, 10, 13, 130) [icon]", "Box   (759, 10, 13, 130) [icon]",
            "Label (124, 249, 550, 100) El adorable gatito te ha vencido, JA!",
            "Label (125, 250, 550, 100) El adorable gatito te ha vencido, JA!  <labelSombra>",
            "" }, Pantalla());

        // With 0 bricks out and 0 eliminated, the percentage reads 0.
        Juego.fin = 2; Juego.restLadrillos = 0; Juego.numLadrillos = 0;
        string[] lineas = Pantalla();
        Assert.Contains("Label (15, 18, 60, 100) 0", lineas);
        Assert.Contains("Label (124, 249, 550, 100) Como has podido?? Hijode..!!", lineas);
        Assert.Contains("Label (125, 250, 550, 100) Como has podido?? Hijode..!!  <labelSombra>", lineas);
    }

    [Fact]
    public void Counters_CountSquashesAndTanks_AndWrapAtTheirWords()
    {
        GameHud.onomatos.Push("Plof!");
        GameHud.onomatos.Push("Chof!");
        GameHud.timeDesdUltimo = 3; GameHud.onoHistericas = false;
        GameHud.conteoHistericas(true);
        Assert.Equal(1, GameHud.histericasAplastadas);
        Assert.Equal(0, GameHud.timeDesdUltimo);
        Assert.Equal(1, GameHud.countOno);
        Assert.True(GameHud.onoHistericas);
        GameHud.conteoHistericas(false);
        Assert.Equal(0, GameHud.histericasAplastadas);
        Assert.Equal(0, GameHud.countOno);

        GameHud.timeDesdUltimoT = 3; GameHud.onoTanques = false;
        // onomatosT holds six words, so the word counter wraps to 0 at every sixth tank while the
        // tank count keeps rising.
        for (int i = 1; i <= 6; i++)
        {
            GameHud.conteoTanques();
            Assert.Equal(i % 6, GameHud.countOnoT);
        }
        Assert.Equal(6, GameHud.tanquesMachacados);
        Assert.Equal(0, GameHud.timeDesdUltimoT);
        Assert.True(GameHud.onoTanques);
    }

    [Fact]
    public void Bonus_GivesTwoCatLivesAtExactlyThirtyMoreSquashes_WhileTheyAreTenOrLess()
    {
        GameHud.vidaBola = 10;
        GameHud.histericasAplastadas = 29;
        escena.gameHud.bonus();
        Assert.Equal(10, GameHud.vidaBola);
        GameHud.histericasAplastadas = 30;
        escena.gameHud.bonus();
        Assert.Equal(12, GameHud.vidaBola);

        GameHud.vidaBola = 11;
        GameHud.histericasAplastadas = 60;
        escena.gameHud.bonus();
        Assert.Equal(11, GameHud.vidaBola);
        GameHud.vidaBola = 10;
        GameHud.histericasAplastadas = 90;
        escena.gameHud.bonus();
        Assert.Equal(12, GameHud.vidaBola);
    }

    [Fact]
    public void CambioCam_FlipsBothCameras()
    {
        escena.gui.cambioCam();
        Assert.False(escena.cam3D.camera.enabled);
        Assert.True(escena.cam2D.camera.enabled);
        escena.gui.cambioCam();
        Assert.True(escena.cam3D.camera.enabled);
        Assert.False(escena.cam2D.camera.enabled);
    }
}
