/*
 * PJManager registers this state fourth, at index 3; all its hooks are empty.
 */
using UnityEngine;

public class EstadoSaltoPJ : Estado {
	public override void iniciar () {}

	public override void actualizar () {}

	public override void terminar () {}

}
