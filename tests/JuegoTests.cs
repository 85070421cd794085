/*
 * Exercises the example game end to end through Anfitrion: juego loads and builds a fresh level,
 * ponerPJ places the PJ, paso and escribir feed frames and letters, and results are read from
 * estado's text, counts of named objects and component fields. Most frames pass a delta of 0, so
 * nothing that moves with time leaves the spot the test put it in.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// Los scripts guardan estado estático: las pruebas corren de a una.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JuegoTests {
	// La escena del juego recién armada por el ejemplo, después de su primer cuadro.
	static PJManager juego () {
		SceneManager.LoadScene (1);
		Anfitrion.paso (0);
		return PJManager.instancia;
	}

	/// <summary>
	/// Finds an active enemy by its first word; First throws once that enemy is inactive.
	/// </summary>
	static Enemigo enemigo (string palabra) => Object.FindObjectsOfType<Enemigo> ().First (e => e.palabrasDestruccion [0] == palabra);

	static void ponerPJ (PJManager pj, float x) => pj.transform.position = new Vector3 (x, 0, 0);

	/// <summary>
	/// Counts active objects only, so molds never add to the count.
	/// </summary>
	static int contar (string nombre) => Object.FindObjectsOfType<Transform> ().Count (t => t.name == nombre);

	/// <summary>
	/// One letter per frame, as paso takes only one key, then one frame with no key.
	/// </summary>
	static void escribir (string texto) {
		foreach (char c in texto)
			Anfitrion.paso (0, c);
		Anfitrion.paso (0);
	}

	/// <summary>
	/// At most 20 frames of 0.1 s, two seconds of game time, stopping as soon as the missile is
	/// deactivated.
	/// </summary>
	static void volar (BalaPJ bala) {
		for (int i = 0; i < 20 && bala.gameObject.activeSelf; i++)
			Anfitrion.paso (0.1f);
	}

	[Fact]
	public void elBotonDelMenuEmpiezaElJuego () {
		SceneManager.LoadScene (0);
		Anfitrion.paso (0);
		Assert.Empty (Object.FindObjectsOfType<PJManager> ());
		Anfitrion.clic ();
		Anfitrion.paso (0);
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
		Assert.Single (Object.FindObjectsOfType<PJManager> ());
	}

	[Fact]
	public void elPJCorreConLaCamaraAdelanteYLosEdificiosAMediaVelocidadHastaQueParaElJuego () {
		var pj = juego ();
		var edificios = pj.edificiosParallax.transform.position.x;
		// From x=0, one second at velocidad 1.5 gives x=1.5, the camera 6 ahead at 7.5, and the
		// buildings moved half as far.
		Anfitrion.paso (1);
		Assert.Equal (pj.velocidad, pj.transform.position.x);
		Assert.Equal (pj.velocidad + 6, pj.camaraSeguimiento.transform.position.x);
		Assert.Equal (edificios + pj.velocidad / 2, pj.edificiosParallax.transform.position.x);
		pj.juegoParado = true;
		Anfitrion.paso (1);
		Assert.Equal (pj.velocidad, pj.transform.position.x);
	}

	[Fact]
	public void hayUnCorazonYUnoVacioPorVidaYLaVidaPerdidaApagaElUltimoRojo () {
		var pj = juego ();
		Assert.Equal (pj.cantVidasTotales, contar ("corazon"));
		Assert.Equal (pj.cantVidasTotales, contar ("corazonVacio"));
		// 13.5 is half a unit short of GATO at 14, which the test takes as touching it.
		ponerPJ (pj, 13.5f);
		Anfitrion.paso (0);
		var rojos = Object.FindObjectsOfType<Transform> ().Where (t => t.name == "corazon");
		Assert.Equal (pj.cantVidasTotales - 1, rojos.Count ());
		// With three lives and posCorazones at x=-3, the rightmost red heart left must be at -3 +
		// 3 - 2 = -2, so the lost life turned off the last one.
		Assert.Equal (pj.posCorazones.position.x + pj.cantVidasTotales - 2, rojos.Max (t => t.position.x));
	}

	[Fact]
	public void unaLetraCorrectaDeUnEnemigoAlAlcanceSePoneAmarillaDeAUnaPorCuadro () {
		var pj = juego ();
		// At x=6, GATO at 14 is 8 ahead, within reach.
		ponerPJ (pj, 6);
		// Lowercase counts, as paso raises 'g' to 'G'.
		Anfitrion.paso (0, 'g');
		Assert.Contains ("x=14 [G]ATO", Anfitrion.estado ());
		Anfitrion.paso (0, 'A');
		Assert.Contains ("x=14 [GA]TO", Anfitrion.estado ());
	}

	[Fact]
	public void unaTeclaEquivocadaUnEnemigoFueraDeAlcanceOYaPasadoNoTomanLetra () {
		var pj = juego ();
		ponerPJ (pj, 6);
		// 'T' is not GATO's next letter and '5' gives no key; at x=3 GATO is 11 ahead, out of
		// reach, and at x=16 it is already passed.
		escribir ("T5");
		ponerPJ (pj, 3);
		escribir ("G");
		ponerPJ (pj, 16);
		escribir ("G");
		Assert.Contains ("x=14 []GATO", Anfitrion.estado ());
	}

	[Fact]
	public void unaPalabraTerminadaCercaEsUnGolpeQueHaceExplotarAlEnemigo () {
		var pj = juego ();
		var gato = enemigo ("GATO");
		// At x=10, four units from GATO, the word ends in a blow (numAnim 1) and no missile, while
		// at x=6 in the next test it ends in a missile (numAnim 2).
		ponerPJ (pj, 10);
		escribir ("GATO");
		Assert.Equal (1, pj.animatorPJ.GetInteger ("numAnim"));
		Assert.True (pj.sonidoGolpe.isPlaying);
		Assert.Contains (Object.FindObjectsOfType<ExplosionFdBack> (), e => e.gObjQueExplota == gato.gameObject);
		Assert.Empty (Object.FindObjectsOfType<BalaPJ> ());
	}

	[Fact]
	public void unaPalabraTerminadaLejosDisparaUnMisilQueDestruyeAlEnemigoYVuelveAlPool () {
		var pj = juego ();
		var gato = enemigo ("GATO");
		ponerPJ (pj, 6);
		escribir ("GATO");
		Assert.Equal (2, pj.animatorPJ.GetInteger ("numAnim"));
		// The missile appears only after one more frame, whose clip event for numAnim 2 calls
		// iniciarDisparo.
		Anfitrion.paso (0);
		var bala = Object.FindObjectsOfType<BalaPJ> ().Single ();
		Assert.Equal (pj.transformRenderBalasPJ.position, bala.transform.position);
		Assert.True (pj.sonidoDisparo.isPlaying);
		var salida = bala.transform.position.x;
		// Half a second moves it 4 units, so the missile flies 8 units a second.
		Anfitrion.paso (0.5f);
		Assert.Equal (salida + 4, bala.transform.position.x);
		volar (bala);
		Assert.False (bala.gameObject.activeSelf);
		// Back in the pool, it is again the last entry of balasPJinstanciadas.
		Assert.Same (bala, pj.balasPJinstanciadas.Last ());
		Assert.True (pj.sonidoExplosion.isPlaying);
		Anfitrion.paso (0);
		Assert.False (gato.gameObject.activeSelf);
		// Un misil sin blanco (ya lo destruyó un golpe) termina pasado el alcance y vuelve al pool.
		pj.iniciarDisparo ();
		volar (bala);
		Assert.False (bala.gameObject.activeSelf);
		Assert.Equal (10, pj.balasPJinstanciadas.Count);
	}

	[Fact]
	public void unEnemigoDeDosPalabrasMuestraLaSegundaSePoneGrisYMuereConLaUltima () {
		var pj = juego ();
		var sol = enemigo ("SOL");
		ponerPJ (pj, 20);
		escribir ("SOL");
		// The pipe right after LUNA shows the sprite still white: the second word shows as soon as
		// the first is typed, while the hit that greys it and sets nivel to 1 comes with the
		// missile.
		Assert.Contains ("x=28 []LUNA |", Anfitrion.estado ());
		Anfitrion.paso (0);
		var bala = Object.FindObjectsOfType<BalaPJ> ().Single ();
		volar (bala);
		Assert.Equal (1, sol.nivel);
		Assert.Contains ("x=28 []LUNA gris", Anfitrion.estado ());
		escribir ("LUNA");
		Anfitrion.paso (0);
		// The second missile reuses the same pooled object.
		Assert.Same (bala, Object.FindObjectsOfType<BalaPJ> ().Single ());
		volar (bala);
		Anfitrion.paso (0);
		Assert.False (sol.gameObject.activeSelf);

		pj = juego ();
		// At x=25, three units away, typing SOL is a blow, expected to leave nivel 2 and the grey
		// LUNA right away.
		ponerPJ (pj, 25);
		escribir ("SOL");
		Assert.Equal (1, pj.animatorPJ.GetInteger ("numAnim"));
		Assert.Contains ("x=28 []LUNA gris", Anfitrion.estado ());
		Assert.Equal (2, enemigo ("SOL").nivel);
	}

	[Fact]
	public void laExplosionSeMuestraSobreElEnemigoYAlTerminarLoApagaYVuelveAlPoolUnaVez () {
		juego ();
		// The pool is static, so the test measures it against its size after juego.
		var pool = ExplosionesManager.animatorsInstanciadosExplosiones;
		int libres = pool.Count;
		var gato = enemigo ("GATO");
		gato.destruir ();
		var explosion = Object.FindObjectsOfType<ExplosionFdBack> ().Single (e => e.gObjQueExplota != null);
		Assert.Equal (libres - 1, pool.Count);
		Assert.True (explosion.GetComponent<Animator> ().GetBool ("mostrar"));
		Assert.Equal (gato.transform.position, explosion.transform.position);
		Anfitrion.paso (0);
		Assert.False (gato.gameObject.activeSelf);
		Assert.False (explosion.GetComponent<Animator> ().GetBool ("mostrar"));
		Assert.Equal (libres, pool.Count);
		// A second return must not add the animator to the pool again.
		explosion.volverConElManagerDeExplosiones ();
		Assert.Equal (libres, pool.Count);
	}

	[Fact]
	public void cadaEnemigoTocadoQuitaUnCorazonUnaVezYElUltimoPierdeElJuego () {
		var pj = juego ();
		// Touching GATO starts the damage clip (numAnim 3); two more frames in the same spot must
		// cost no extra heart.
		ponerPJ (pj, 13.5f);
		Anfitrion.paso (0);
		Assert.Equal (3, pj.animatorPJ.GetInteger ("numAnim"));
		Assert.True (pj.sonidoDanio.isPlaying);
		Anfitrion.paso (0);
		Anfitrion.paso (0);
		Assert.Equal (pj.cantVidasTotales - 1, contar ("corazon"));
		Assert.False (pj.juegoParado);
		// SOL at 28 and CASA at 42 take the other two of the three lives, and losing the last
		// stops the game on the defeat screen.
		ponerPJ (pj, 27.5f);
		Anfitrion.paso (0);
		ponerPJ (pj, 41.5f);
		Anfitrion.paso (0);
		Assert.Equal (0, contar ("corazon"));
		Assert.True (pj.juegoParado);
		Assert.Equal ("DERROTA. Enter para reiniciar", Anfitrion.estado ());
	}

	[Fact]
	public void elJefeFinalQuitaTodosLosCorazonesQueQuedanYPierdeElJuego () {
		var pj = juego ();
		ponerPJ (pj, 13.5f);
		Anfitrion.paso (0);
		// After one heart lost at GATO, touching the boss at 56 takes both that remain.
		ponerPJ (pj, 55.5f);
		Anfitrion.paso (0);
		Assert.Equal (0, contar ("corazon"));
		Assert.True (pj.pantallaDerrota.GetBool ("mostrar"));
	}

	[Fact]
	public void laMetaMuestraLaVictoriaYParaElJuego () {
		var pj = juego ();
		ponerPJ (pj, 63.5f);
		Anfitrion.paso (0);
		Assert.True (pj.juegoParado);
		Assert.Equal ("¡VICTORIA! Enter para reiniciar", Anfitrion.estado ());
	}

	[Fact]
	public void elBotonDeUnaPantallaReiniciaElJuegoConTodoDeNuevo () {
		var pj = juego ();
		// With GATO gone and the boss reached, the defeat screen shows; the click hits its restart
		// button, and the rebuilt level has a new PJ, three hearts and all four enemies again.
		enemigo ("GATO").destruir ();
		ponerPJ (pj, 55.5f);
		Anfitrion.paso (0);
		Anfitrion.clic ();
		Anfitrion.paso (0);
		Assert.NotSame (pj, PJManager.instancia);
		Assert.Equal (pj.cantVidasTotales, contar ("corazon"));
		Assert.Equal (4, Object.FindObjectsOfType<Enemigo> ().Length);
		Assert.StartsWith ("PJ x=0.0 corazones=3 | x=14 []GATO", Anfitrion.estado ());
	}

	class Espia : Estado {
		/// <summary>
		/// Each call adds its letter, i, a or t, so the test can check their order.
		/// </summary>
		public string registro = "";
		public override void iniciar () => registro += "i";
		public override void actualizar () => registro += "a";
		public override void terminar () => registro += "t";
	}

	[Fact]
	public void laMaquinaDeEstadosEmpiezaEnElPrimeroYCambiaTerminandoElActual () {
		var pj = juego ();
		var maquina = new MaquinaEstados ();
		var espia = new Espia ();
		maquina.agregarEstado (new EstadoGolpePJ ());
		maquina.agregarEstado (espia);
		maquina.agregarEstado (new EstadoIdle ());
		// Starting enters the first state added, EstadoGolpePJ, seen as numAnim 1; changing to
		// index 1 runs the spy's iniciar, then one actualizar, and changing to 2 runs its terminar
		// while EstadoIdle puts numAnim back to 0.
		maquina.iniciar ();
		Assert.Equal (1, pj.animatorPJ.GetInteger ("numAnim"));
		maquina.cambiarEstado (1);
		maquina.actualizar ();
		maquina.cambiarEstado (2);
		Assert.Equal ("iat", espia.registro);
		Assert.Equal (0, pj.animatorPJ.GetInteger ("numAnim"));
	}
}
