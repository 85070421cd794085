using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class PJManager : MonoBehaviour {
	int cantVidasActual;
	public int cantVidasTotales;
	public float velocidad = 1;
	Rigidbody2D rigid2D;
	public Camera camaraSeguimiento;
	Vector3 posCamaraSeguimiento;
	public Transform posCorazones;
	public GameObject corazonRef;
	public GameObject corazonVacioRef;
	List<GameObject> corazones = new List<GameObject> ();
	List<GameObject> corazonesVacios = new List<GameObject> ();
	public MaquinaEstados maqEst = new MaquinaEstados();
	public Animator pantallaDerrota;
	public Animator pantallaVictoria;
	public bool juegoParado;
	/// <summary>
	/// Computed but never read within PJManager.
	/// </summary>
	int hashExitState = Animator.StringToHash("End");
	public Animator animatorPJ;
	Vector3 posPJ;
	//Explosiones
	public ExplosionesManager explosionesManager;

	//Balas
	public BalaPJ balaPJRef;
	public List<BalaPJ> balasPJinstanciadas = new List<BalaPJ> ();
	public Transform transformRenderBalasPJ;

	//Parallax edificios
	public GameObject edificiosParallax;
	public Vector3 posEdificiosPllx;

	//Chequeo del PJ cuando está disparando en el dibu
	public Transform transformDistMaxEscrituraEnem;

	//Sonidos
	public AudioSource sonidoGolpe;
	public AudioSource sonidoDanio;
	public AudioSource sonidoDisparo;
	public AudioSource sonidoExplosion;

	//Instancia del manager
	public static PJManager instancia;

	RaycastHit2D rch2D;
	Vector2 tamChequeo = Vector2.zero;
	Collider2D coll2D;
	/// <summary>
	/// An enemy damages the hero only once, on first contact, even though overlap continues over
	/// many frames.
	/// </summary>
	public List<GameObject> listaEnemigosQueRecibiDanio = new List<GameObject> ();
	BalaPJ balaAux;

	// Use this for initialization
	void Start () {
		//Agarro rigidbody del PJ
		rigid2D = GetComponent<Rigidbody2D> ();
		//Seteo layers para que no colisionen los objetos entre sí
		Physics2D.IgnoreLayerCollision ((int)Layers.LAYERS.pj, 
			(int)Layers.LAYERS.enemigos);
		Physics2D.IgnoreLayerCollision ((int)Layers.LAYERS.pj,
			(int)Layers.LAYERS.zonasTriunfo);
		Physics2D.IgnoreLayerCollision ((int)Layers.LAYERS.pj, (int)Layers.LAYERS.balasPJ);
		//Seteo vidas del PJ
		cantVidasActual = cantVidasTotales;
		instanciarCorazonesVida ();
		instanciarBalas ();

		//Instancio todos los animadores de las explosiones que yo ya habia hecho para ponerlas en el juego
		explosionesManager.iniciar (10);

		//MaquinaEstados
		maqEst.agregarEstado (new EstadoIdlePJ ());
		maqEst.agregarEstado (new EstadoGolpePJ ());
		maqEst.agregarEstado (new EstadoMisilPJ ());
		maqEst.agregarEstado (new EstadoSaltoPJ ());
		maqEst.iniciar ();

		//Instancio el manager en la instancia que se va a pasar para saber qué onda
		instancia = this;
	}

	// Update is called once per frame
	void Update () {
		// Once stopped, the hero, camera and collision checks freeze; only a scene load resumes
		// play.
		if (juegoParado) {
			return;
		}
		//Movimiento constante del PJ
		posPJ = transform.position;
		posPJ.x += Time.deltaTime * velocidad;
		transform.position = posPJ;

		//Muevo la camara en constancia con el movimiento del PJ
		posCamaraSeguimiento = camaraSeguimiento.transform.position;
		// The camera leads the hero by 6 units so upcoming enemies are visible.
		posCamaraSeguimiento.x = transform.position.x + 6;
		camaraSeguimiento.transform.position = posCamaraSeguimiento;

		//Edificios que se mueven constantemente

		posEdificiosPllx = edificiosParallax.transform.position;
		// Buildings move at half the hero's speed, so they appear to scroll back slowly for the
		// parallax effect.
		posEdificiosPllx.x += Time.deltaTime * velocidad/2;
		edificiosParallax.transform.position = posEdificiosPllx;

		//Chequeo si hay colisión con los enemigos
		chequearColisionConEnemigos ();
	}

	void instanciarBalas () {
		// Only ten missiles exist; firing with none returned empties the pool.
		for (int i = 0; i < 10; i++) {
			balasPJinstanciadas.Add ((BalaPJ)Instantiate (balaPJRef, Vector3.one * 1000, balaPJRef.transform.rotation));
			balasPJinstanciadas [balasPJinstanciadas.Count - 1].gameObject.SetActive (false);
		}
	}

	void instanciarCorazonesVida () {
		for (int i = 0; i < cantVidasActual; i++) {
			corazonesVacios.Add ((GameObject)
			Instantiate (corazonVacioRef, posCorazones.position + posCorazones.right * i, corazonVacioRef.transform.rotation, posCorazones));
			corazones.Add ((GameObject)
			Instantiate (corazonRef, posCorazones.position + posCorazones.right * i, corazonRef.transform.rotation, posCorazones));
		}
	}

	void quitarVida () {
		// The guard lets the boss loop call this more times than lives remain without indexing
		// below zero.
		if (cantVidasActual > 0) {
			//La vida actual serán vacíos y los corazones rojos
			corazones [cantVidasActual - 1].SetActive (false);
			cantVidasActual -= 1;
		}
	}

	public void chequearColisionConEnemigos () {
		Debug.DrawLine (transform.position, transform.position + transform.right * 2);
		// OverlapCircle returns only one collider, so an enemy and a goal zone overlapping
		// together report just one of them.
		coll2D =  Physics2D.OverlapCircle (transform.position,.9f,(1<<(int)Layers.LAYERS.enemigos) + (1<<(int)Layers.LAYERS.zonasTriunfo));
		if (coll2D != null) {
			if (coll2D.transform.gameObject.layer == (int)Layers.LAYERS.enemigos) {
				if (!listaEnemigosQueRecibiDanio.Contains (coll2D.transform.gameObject)) {
					sonidoDanio.Play ();
					if (!coll2D.transform.gameObject.GetComponent<Enemigo> ().soyJefeFinal) {
						print ("encontro enemigo");
						listaEnemigosQueRecibiDanio.Add (coll2D.transform.gameObject);
						quitarVida ();
						instancia.animatorPJ.SetInteger ("numAnim", 3);
						if (cantVidasActual <=  0) {
							perderJuego ();
						}
					} else {
						//Si es el jefe final, muere directamente
						for (int i = 0; i < cantVidasTotales; i++) {
							quitarVida ();
						}
						perderJuego ();
					}
				}
			} else if (coll2D.transform.gameObject.layer == (int)Layers.LAYERS.zonasTriunfo) {
				juegoParado = true;
				pantallaVictoria.SetBool ("mostrar", true);
				print ("Has ganado nivel!!!");
			}
		}
	}

	void perderJuego () {
		juegoParado = true;
		rigid2D.Sleep ();
		pantallaDerrota.SetBool ("mostrar", true);
	}

	public static void chequearAccionPJAlEscribirBien (Enemigo enemigo, bool paraDestruirEnemigoAlToque = true) {
		// Within 5 units the hero punches; otherwise numAnim 2 is set, and the missile itself is
		// launched elsewhere.
		if (Vector2.Distance(instancia.transform.position, enemigo.transform.position) <= 5) {
			instancia.animatorPJ.SetInteger ("numAnim", 1);
			instancia.sonidoGolpe.Play ();
			if (paraDestruirEnemigoAlToque) {
				enemigo.destruir ();
			} else {
				enemigo.GetComponent<SpriteRenderer> ().color *= Color.grey;
			}

		} else {
			instancia.animatorPJ.SetInteger ("numAnim", 2);
		}
	}

	public void iniciarDisparo () {
		//Mete a disparar una misil y esa se saca de la lista

		balaAux = balasPJinstanciadas [balasPJinstanciadas.Count - 1];
		balasPJinstanciadas.Remove (balaAux);
		balaAux.gameObject.SetActive (true);
		// Repositioned after activation; the pooled missile otherwise waits at the last place it
		// hit.
		balaAux.transform.position = transformRenderBalasPJ.position;
		balaAux.name = "bala disparada";
		balaAux.disparar ();

		sonidoDisparo.Play ();
	}

	public void volverAlIdle () {
		instancia.animatorPJ.SetInteger ("numAnim", 0);
	}

}
