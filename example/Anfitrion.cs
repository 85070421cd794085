// La parte del anfitrión (Unity) en una consola: escenas e inspector, bucle, teclado, eventos de los clips y pantalla.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the game without Unity's player: paso plays one frame, clic acts as a mouse click and
/// estado renders the scene as one line of text, and Main and the tests drive the game only through
/// these three.
/// </summary>
public static class Anfitrion {
	/// <summary>
	/// Behaviours that already got Start, so each gets it once, in the first frame it is found
	/// active; construirEscena empties it whenever a scene is built.
	/// </summary>
	static HashSet<MonoBehaviour> iniciados = new HashSet<MonoBehaviour> ();

	/// <summary>
	/// Fixed-step loop of about 30 frames a second: at most one key is read per pass, Esc ends the
	/// program, Enter clicks and is then passed on as '\r', which paso drops as not a letter, and
	/// the status line is printed at most every half second.
	/// </summary>
	public static void Main () {
		var proximoEstado = DateTime.Now;
		while (true) {
			char tecla = '\0';
			if (Console.KeyAvailable) {
				var k = Console.ReadKey (true);
				if (k.Key == ConsoleKey.Escape)
					return;
				if (k.Key == ConsoleKey.Enter)
					clic ();
				tecla = k.KeyChar;
			}
			// Game time always advances 1/30 s, whatever the pass really took, since the 33 ms
			// sleep plus the frame's own work is not measured.
			paso (1 / 30f, tecla);
			if (DateTime.Now >= proximoEstado) {
				Console.WriteLine (estado ());
				proximoEstado = DateTime.Now.AddSeconds (0.5);
			}
			Thread.Sleep (33);
		}
	}

	// Un cuadro: arma la escena pedida si la actual quedó vacía, aprieta la tecla, corre los clips, Start y Update.
	public static void paso (float deltaTime, char tecla = '\0') {
		var escena = SceneManager.GetActiveScene ();
		// A scene that LoadScene has just replaced holds no objects; it is built here, at the
		// start of the next frame, before any clip event, Start or Update.
		if (escena.rootCount == 0)
			construirEscena (escena.buildIndex);
		Time.deltaTime = deltaTime;
		tecla = char.ToUpperInvariant (tecla);
		// Only letters become keys: 'g' is raised to 'G', and 'G' - 'A' = 6 is KeyCode.G since the
		// enum lists A to Z from 0; digits, Enter and other signs leave pressedKey null.
		Input.pressedKey = tecla >= 'A' && tecla <= 'Z' ? (KeyCode)(tecla - 'A') : null;
		eventosDeClips ();
		// The list is taken once, so behaviours created during this frame's Start or Update get
		// their Start only in the next frame.
		var comportamientos = Object.FindObjectsOfType<MonoBehaviour> ();
		foreach (var c in comportamientos)
			if (iniciados.Add (c))
				llamar (c, "Start");
		foreach (var c in comportamientos)
			if (c.gameObject.activeSelf)
				llamar (c, "Update");
		// Cleared so GetKeyDown is true only in the frame that carried the key.
		Input.pressedKey = null;
	}

	// Los clips terminan al cuadro siguiente: misil (2) dispara y vuelve al idle, golpe (1) y daño (3) vuelven al idle.
	static void eventosDeClips () {
		foreach (var pj in Object.FindObjectsOfType<PJManager> ()) {
			int numAnim = pj.animatorPJ.GetInteger ("numAnim");
			if (numAnim == 2)
				pj.iniciarDisparo ();
			if (numAnim >= 1)
				pj.volverAlIdle ();
		}
		foreach (var explosion in Object.FindObjectsOfType<ExplosionFdBack> ())
			if (explosion.GetComponent<Animator> ().GetBool ("mostrar"))
				explosion.volverConElManagerDeExplosiones ();
	}

	// Enter: clic en el botón a la vista, el del menú o el de la pantalla que se muestra.
	public static void clic () {
		foreach (var boton in Object.FindObjectsOfType<CustomButton> ())
			if (boton.transform.parent == null || boton.transform.parent.GetComponent<Animator> ().GetBool ("mostrar"))
				llamar (boton, "OnMouseDown");
	}

	static void llamar (object objeto, string metodo) {
		// Looks the method up by name among public and non-public instance methods and invokes it
		// with no arguments; when the type has no such method, ?. skips the call.
		objeto.GetType ().GetMethod (metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (objeto, null);
	}

	public static string estado () {
		var pj = Object.FindObjectsOfType<PJManager> ().FirstOrDefault ();
		// With no active PJManager the scene is the menu, or a level not yet built.
		if (pj == null)
			return "Menú: Enter para jugar, Esc para salir";
		if (pj.pantallaVictoria.GetBool ("mostrar"))
			return "¡VICTORIA! Enter para reiniciar";
		if (pj.pantallaDerrota.GetBool ("mostrar"))
			return "DERROTA. Enter para reiniciar";
		// Counts only active objects named exactly "corazon": the inactive mold and the
		// "corazonVacio" ones are left out, so a fresh level reads corazones=3.
		var texto = $"PJ x={pj.transform.position.x:0.0} corazones={Object.FindObjectsOfType<Transform> ().Count (t => t.name == "corazon")}";
		var letras = Object.FindObjectsOfType<TextMesh> ();
		foreach (var enemigo in Object.FindObjectsOfType<Enemigo> ()) {
			var suyas = letras.Where (l => l.transform.parent == enemigo.transform);
			// Per enemy, its child letters in yellow go inside the brackets and the others after
			// them, e.g. " | x=14 [GA]TO" once G and A are typed; a sprite tinted away from white
			// adds " gris".
			texto += $" | x={enemigo.transform.position.x:0} [{string.Concat (suyas.Where (l => l.color == Color.yellow).Select (l => l.text))}]"
				+ string.Concat (suyas.Where (l => l.color != Color.yellow).Select (l => l.text))
				+ (enemigo.GetComponent<SpriteRenderer> ().color != Color.white ? " gris" : "");
		}
		foreach (var bala in Object.FindObjectsOfType<BalaPJ> ())
			texto += $" | misil x={bala.transform.position.x:0.0}";
		return texto;
	}

	public static void construirEscena (int indice) {
		// Emptied first so the new scene's behaviours get Start in the very frame that built them.
		iniciados.Clear ();
		// Index 0 is the menu, a lone button whose listener is BotonJugar.jugar; any other index
		// builds the level.
		if (indice == 0) {
			var jugar = nuevo ("botonJugar", 0, 0).AddComponent<BotonJugar> ();
			jugar.gameObject.AddComponent<CircleCollider2D> ();
			conectar (jugar.gameObject, jugar.jugar);
			return;
		}
		// The level lies along x: PJ at 0, enemies at 14, 28, 42 and 56, goal at 64, with the
		// hearts drawn from x=-3.
		var pj = nuevo ("pj", 0, 0, Layers.LAYERS.pj).AddComponent<PJManager> ();
		pj.gameObject.AddComponent<Rigidbody2D> ();
		pj.animatorPJ = pj.gameObject.AddComponent<Animator> ();
		pj.sonidoGolpe = pj.gameObject.AddComponent<AudioSource> ();
		pj.sonidoDanio = pj.gameObject.AddComponent<AudioSource> ();
		pj.sonidoDisparo = pj.gameObject.AddComponent<AudioSource> ();
		pj.sonidoExplosion = pj.gameObject.AddComponent<AudioSource> ();
		pj.cantVidasTotales = 3;
		pj.velocidad = 1.5f;
		// These children are placed relative to the PJ, the mouth 0.6 ahead and the typing limit
		// 10 ahead, so both follow it as it moves.
		pj.transformRenderBalasPJ = nuevo ("boca", 0.6f, 0, padre: pj.transform).transform;
		pj.transformDistMaxEscrituraEnem = nuevo ("distMaxEscritura", 10, 0, padre: pj.transform).transform;
		pj.camaraSeguimiento = nuevo ("camara", 6, 0).AddComponent<Camera> ();
		pj.edificiosParallax = nuevo ("edificios", 0, 3);
		pj.posCorazones = nuevo ("corazones", -3, 4).transform;
		pj.corazonRef = molde (nuevo ("corazon", 0, 0));
		pj.corazonVacioRef = molde (nuevo ("corazonVacio", 0, 0));
		var explosion = molde (nuevo ("explosion", 0, 0)).AddComponent<Animator> ();
		explosion.gameObject.AddComponent<ExplosionFdBack> ();
		// The explosion pool's holder sits 50 units below the level.
		pj.explosionesManager = nuevo ("explosiones", 0, -50).AddComponent<ExplosionesManager> ();
		pj.explosionesManager.animatorExplosionRef = explosion;
		pj.balaPJRef = molde (nuevo ("bala", 0, 0, Layers.LAYERS.balasPJ)).AddComponent<BalaPJ> ();
		var letra = molde (nuevo ("letra", 0, 0)).AddComponent<TextMesh> ();
		enemigo (14, letra, "GATO");
		enemigo (28, letra, "SOL", "LUNA");
		enemigo (42, letra, "CASA");
		// Only this last enemy has two words and soyJefeFinal set.
		enemigo (56, letra, "JEFE", "FINAL").soyJefeFinal = true;
		nuevo ("meta", 64, 0, Layers.LAYERS.zonasTriunfo).AddComponent<CircleCollider2D> ();
		pj.pantallaVictoria = pantalla ("pantallaVictoria");
		pj.pantallaDerrota = pantalla ("pantallaDerrota");
	}

	static GameObject nuevo (string nombre, float x, float y, Layers.LAYERS capa = 0, Transform padre = null) {
		// The layer number is the enum value, 0 when none is given.
		var objeto = new GameObject (nombre) { layer = (int)capa };
		objeto.transform.parent = padre;
		// x and y are offsets from the parent when there is one, else world coordinates.
		objeto.transform.position = (padre == null ? new Vector3 () : padre.position) + new Vector3 (x, y, 0);
		return objeto;
	}

	// Un prefab: fuera del juego, sólo sus clones viven.
	static GameObject molde (GameObject objeto) {
		objeto.SetActive (false);
		return objeto;
	}

	static Enemigo enemigo (float x, TextMesh letra, params string[] palabras) {
		var objeto = nuevo ("enemigo", x, 0, Layers.LAYERS.enemigos);
		objeto.AddComponent<CircleCollider2D> ();
		objeto.AddComponent<SpriteRenderer> ();
		var enemigo = objeto.AddComponent<Enemigo> ();
		enemigo.palabrasDestruccion = palabras;
		enemigo.textoRef = letra;
		return enemigo;
	}

	static Animator pantalla (string nombre) {
		// Each screen is an Animator root with a restart button child; clic reads this Animator's
		// mostrar to decide whether the button answers.
		var pantalla = nuevo (nombre, 0, 0).AddComponent<Animator> ();
		var boton = nuevo ("botonReiniciar", 0, 0, padre: pantalla.transform);
		boton.AddComponent<CircleCollider2D> ();
		conectar (boton, boton.AddComponent<BotonReinciar> ().reiniciarJuego);
		return pantalla;
	}

	static void conectar (GameObject boton, UnityEngine.Events.UnityAction accion) {
		// Gives the button a fresh event with the action as its only listener; clic reaches it
		// through OnMouseDown.
		var custom = boton.AddComponent<CustomButton> ();
		custom.OnCustomClick = new myCustomEvent ();
		custom.OnCustomClick.AddListener (accion);
	}
}
