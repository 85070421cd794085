/*
 * Keeps a static pool of explosion Animators. iniciar fills the pool and sets instancia,
 * renderExplosion takes one and plays it on a target, and ExplosionFdBack puts it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosionesManager : MonoBehaviour {
	public Animator animatorExplosionRef;
	public static List<Animator> animatorsInstanciadosExplosiones = new List<Animator>();
	public static ExplosionesManager instancia;
	static Animator animExplodSacado;

	/// <summary>
	/// Must run before any renderExplosion; PJManager calls it with 10 at start.
	/// </summary>
	public void iniciar (int cantExplosiones) {
		instancia = this;
		for (int i = 0; i < cantExplosiones; i++) {
			animatorsInstanciadosExplosiones.Add ((Animator)Instantiate (animatorExplosionRef, transform.position,animatorExplosionRef.transform.rotation));
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static void renderExplosion (GameObject gObjQueExplota) {
		// Takes the last pooled Animator, so the one returned most recently is reused first.
		animExplodSacado = animatorsInstanciadosExplosiones [animatorsInstanciadosExplosiones.Count - 1];
		animatorsInstanciadosExplosiones.Remove (animExplodSacado);
		animExplodSacado.transform.position = gObjQueExplota.transform.position;
		animExplodSacado.GetComponent<ExplosionFdBack> ().gObjQueExplota = gObjQueExplota;
		animExplodSacado.SetBool ("mostrar", true);
		animExplodSacado.name = "explosion sacada";
	}
}
