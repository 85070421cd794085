using UnityEngine;

public class BalaPJ : MonoBehaviour {
	Vector3 posBala;
	bool disparando;
	Collider2D coll2D;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (disparando) {
			posBala = transform.position;
			// The missile moves right at 8 units per second regardless of the hero's speed; at 60
			// fps that is about 0.13 units per frame.
			posBala.x += Time.deltaTime * 8;
			transform.position = posBala;
			coll2D = Physics2D.OverlapCircle (transform.position,0.1f,1 << (int)Layers.LAYERS.enemigos);
			if (coll2D != null) {
				if (coll2D.GetComponent<Enemigo> ().nivel == 1) {
					coll2D.GetComponent<Enemigo> ().destruir ();
				} else {
					coll2D.GetComponent<Enemigo> ().nivel -= 1;
					coll2D.GetComponent<SpriteRenderer> ().color *= Color.grey;
				}
				// Any hit ends the shot, so one missile removes at most one word level from one
				// enemy.
				terminarDisparo ();
			} else if (transform.position.x - PJManager.instancia.transform.position.x > Vector2.Distance (PJManager.instancia.transform.position, PJManager.instancia.transformDistMaxEscrituraEnem.position)) {
				// Past the typing range no enemy it was fired at is left to hit: the missile ends there.
				terminarDisparo ();
			}
		}
	}

	public void disparar () {
		disparando = true;
	}

	void terminarDisparo () { 

		if (PJManager.instancia != null) {
			PJManager.instancia.sonidoExplosion.Play ();
		}

		disparando = false;
		// Returning the missile to the pool here is what lets iniciarDisparo reuse it.
		PJManager.instancia.balasPJinstanciadas.Add (this);
		this.gameObject.SetActive (false);
	}
}
