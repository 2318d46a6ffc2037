/*
 * Draws the game's immediate-mode HUD each frame: a score panel read from Juego's static counters,
 * one bar icon per point of vidaBola, and an end message chosen by Juego.fin. Every text is drawn
 * twice, offset by one pixel, the second time with the labelSombra style to give a shadow. Static
 * counters and methods let other code report kills without a HUD reference: conteoHistericas and
 * conteoTanques update tallies, reset the since-last timers and step an index that cycles through
 * the onomatopoeia arrays. bonus grants lives every numPlofs squashes, and Restart only raises
 * flags on Juego.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class GameHud : MonoBehaviour
{
	public Texture2D iconHisterica;
	public Texture2D iconMalvado;
	public Texture2D iconTanque;
	public Texture2D iconVida;
	public Texture2D iconBarra;
	/// <summary>
	/// Not set in the constructor; Start derives it from the screen width.
	/// </summary>
	private int barraPosX;
	private int barraPosY;
	private int barraAncho;
	private int barraAlto;
	private int barraEspacio;
	public GUISkin skinPropio;
	public static float timeEspera;
	public static UnityScript.Lang.Array onomatos;
	public static UnityScript.Lang.Array onomatosT;
	private float timeBonus;
	private float timeEsperaBonus;
	private string fraseBonus;
	private bool okBonus;
	private int numPlofs;
	private int acumBonusPlofs;
	public static float timeDesdUltimo;
	public static int countOno;
	public static bool onoHistericas;
	public static float timeDesdUltimoT;
	public static int countOnoT;
	public static bool onoTanques;
	public static int histericasAplastadas;
	public static int tanquesMachacados;
	public static int vidaBola;
	public static bool partidaOk;
	
	public GameHud ()
	{
		barraPosY = 10;
		barraAncho = 13;
		barraAlto = 130;
		barraEspacio = 2;
		timeEsperaBonus = 5F;
		numPlofs = 30;
	}
	
	public virtual void Start ()
	{
		// Right edge that posBarra steps left from; read once, so a later resize leaves the bars
		// where they were.
		barraPosX = Screen.width - 11;
		// The array is static and not cleared here, so each Start call appends these six entries
		// again.
		GameHud.onomatosT.Push("Patapum!!!");
		GameHud.onomatosT.Push("Boooooomm!!!");
		GameHud.onomatosT.Push("Whaammm!!!");
		GameHud.onomatosT.Push("Splonkkk!!!");
		GameHud.onomatosT.Push("Kabooommm!!!");
		GameHud.onomatosT.Push("Pooowwnn!!!");
	}
	
	public virtual void OnGUI ()
	{
		GUI.skin = skinPropio;
		GUI.Box(new Rect(5, 10, 80, 80), new GUIContent(String.Empty, iconHisterica));
		GUI.Label(new Rect(95, 3, 500, 100), "Puntos: " + Juego.puntos);
		GUI.Label(new Rect(96, 4, 500, 100), "Puntos: " + Juego.puntos, "labelSombra");
		GUI.Label(new Rect(95, 30, 500, 100), "Salidos: " + Juego.numLadrillos);
		GUI.Label(new Rect(96, 31, 500, 100), "Salidos: " + Juego.numLadrillos, "labelSombra");
		GUI.Label(new Rect(95, 59, 500, 100), "Eliminados: " + Juego.restLadrillos);
		GUI.Label(new Rect(96, 60, 500, 100), "Eliminados: " + Juego.restLadrillos, "labelSombra");
		int numero;
		// Skips the division while nothing has been eliminated. Integer math truncates: 3
		// eliminated of 8 emitted gives 300 / 8 = 37.
		if (Juego.restLadrillos != 0){
			numero = (Juego.restLadrillos * 100) / Juego.numLadrillos;
		}
		else{
			numero = 0;
		}
		GUI.Label(new Rect(15, 18, 60, 100), numero + String.Empty);
		GUI.Label(new Rect(16, 19, 60, 100), numero + String.Empty, "labelSombra");
		GUI.Label(new Rect(15, 48, 60, 100), "%");
		GUI.Label(new Rect(16, 49, 60, 100), "%", "labelSombra");
		GUI.Label(new Rect(Screen.width - 200, Screen.height - 150, 500, 100), "by DORROREN");
		GUI.Label(new Rect(Screen.width - 199, Screen.height - 149, 500, 100), "by DORROREN", "labelSombra");
		int i;
		// Indices passed to posBarra start at 1, so even the first bar sits one full step left of
		// barraPosX.
		for (i = 0; i < vidaBola; i++)
		{
			GUI.Box(new Rect(posBarra(i + 1), barraPosY, barraAncho, barraAlto), new GUIContent(String.Empty, iconBarra));
		}
		// Zero means play continues; only 1 and 2 have a message, any other value shows nothing.
		if (Juego.fin != 0){
			if (Juego.fin == 1){
				GUI.Label(new Rect(centrar(550, true) - 1, centrar(100, false) - 1, 550, 100), "El adorable gatito te ha vencido, JA!");
				GUI.Label(new Rect(centrar(550, true), centrar(100, false), 550, 100), "El adorable gatito te ha vencido, JA!", "labelSombra");
			}
			if (Juego.fin == 2){
				GUI.Label(new Rect(centrar(550, true) - 1, centrar(100, false) - 1, 550, 100), "Como has podido?? Hijode..!!");
				GUI.Label(new Rect(centrar(550, true), centrar(100, false), 550, 100), "Como has podido?? Hijode..!!", "labelSombra");
			}
		}
	}
	
	public virtual int posBarra (int num)
	{
		// Each bar takes 15 pixels. On an 800-pixel screen barraPosX is 789, so bar 1 lands at 774
		// and bar 2 at 759.
		return barraPosX - num * barraAncho - num * barraEspacio;
	}
	
	public virtual int centrar (int cant, bool ancho)
	{
		if (!ancho)
		{
			// Integer division; a 100-pixel item on a 600-pixel screen starts at 300 - 50 = 250.
			return Screen.height / 2 - cant / 2;
		}
		else
		{
			return Screen.width / 2 - cant / 2;
		}
	}
	
	public virtual int centrarUp (int cant, bool ancho)
	{
		if (!ancho)
		{
			// Centers on the upper quarter line instead: 600 / 4 - 50 = 100. The width branch
			// matches centrar.
			return Screen.height / 4 - cant / 2;
		}
		else
		{
			return Screen.width / 2 - cant / 2;
		}
	}
	
	public static void conteoHistericas (bool sumar)
	{
		GameHud.timeDesdUltimo = 0;
		if (sumar)
		{
			GameHud.histericasAplastadas = GameHud.histericasAplastadas + 1;
		}
		else
		{
			GameHud.histericasAplastadas = GameHud.histericasAplastadas - 1;
		}
		GameHud.countOno = GameHud.countOno + 1;
		// Wraps the index back to 0; if onomatos is empty, the index is reset on every call.
		if (GameHud.countOno >= GameHud.onomatos.length)
		{
			GameHud.countOno = 0;
		}
		GameHud.onoHistericas = true;
	}
	
	public static void conteoTanques ()
	{
		GameHud.timeDesdUltimoT = 0;
		GameHud.tanquesMachacados = GameHud.tanquesMachacados + 1;
		GameHud.countOnoT = GameHud.countOnoT + 1;
		if (GameHud.countOnoT >= GameHud.onomatosT.length)
		{
			GameHud.countOnoT = 0;
		}
		GameHud.onoTanques = true;
	}
	
	public virtual void bonus ()
	{
		// Equality, not at-least: the award fires only when exactly numPlofs squashes have been
		// added since the last one. With acumBonusPlofs at 30, reaching 60 awards and moves the
		// mark to 60; a decrement from conteoHistericas(false) can delay it.
		if (GameHud.histericasAplastadas - acumBonusPlofs == numPlofs)
		{
			acumBonusPlofs = GameHud.histericasAplastadas;
			// Lives 10 or fewer gain 2, so this path can raise vidaBola to at most 12.
			if (GameHud.vidaBola <= 10)
			{
				fraseBonus = "BONUS : " + numPlofs + " NEW SPLOFFSSSSS!!!! +2";
				GameHud.vidaBola = GameHud.vidaBola + 2;
			}
			else
			{
				fraseBonus = "BONUS : " + numPlofs + " NEW SPLOFFSSSSS!!!!";
			}
			timeBonus = 0;
			okBonus = true;
		}
	}
	
	public virtual void Restart (int ind)
	{
		// Only records the request and its index on Juego; nothing is reloaded here.
		Juego.restartOk = true;
		Juego.restartInt = ind;
	}
	
	/// <summary>
	/// Runs once per type load, not per instance, so these statics and the counters persist across
	/// HUD instances.
	/// </summary>
	static GameHud ()
	{
		GameHud.timeEspera = 1F;
		GameHud.onomatos = new UnityScript.Lang.Array();
		GameHud.onomatosT = new UnityScript.Lang.Array();
		GameHud.vidaBola = 6;
		GameHud.partidaOk = true;
	}
}
