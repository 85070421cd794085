/*
 * On entry, sets the player animator's numAnim to 0; the other hooks are empty.
 */
using UnityEngine;

public class EstadoIdle : Estado {

	public override void iniciar () {
		PJManager.instancia.animatorPJ.SetInteger ("numAnim", 0);
		Debug.Log ("puse para poner idle");
	}

	public override void actualizar () {}

	public override void terminar () {}
}
