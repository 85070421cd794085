/*
 * PJManager registers this state first, so the machine starts here; its hooks are empty.
 */
using UnityEngine;

public class EstadoIdlePJ : Estado {
	public override void iniciar () {}

	public override void actualizar () {}

	public override void terminar () {}
}
