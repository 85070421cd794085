/*
 * Returns a used explosion to the pool: it moves back to the manager, its Animator goes back on
 * the list, mostrar is cleared and the exploded object is deactivated and forgotten.
 */
using UnityEngine;

public class ExplosionFdBack : MonoBehaviour {
	public GameObject gObjQueExplota;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void volverConElManagerDeExplosiones () {
		if (gObjQueExplota != null) {
			transform.position = ExplosionesManager.instancia.transform.position;
			ExplosionesManager.animatorsInstanciadosExplosiones.Add (transform.GetComponent<Animator>());
			transform.GetComponent<Animator>().SetBool ("mostrar", false);
			gObjQueExplota.SetActive (false);
			gObjQueExplota = null;
		}
	}
}
