/*
 * On entry, sets the player animator's numAnim to 1; the other hooks are empty.
 */
using UnityEngine;

public class EstadoGolpePJ : Estado {

	public override void iniciar () {
		PJManager.instancia.animatorPJ.SetInteger ("numAnim", 1);
		Debug.Log ("puse para poner golpear");
	}

	public override void actualizar () {}

	public override void terminar () {}
}
