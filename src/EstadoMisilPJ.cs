/*
 * PJManager registers this state third, at index 2; all its hooks are empty.
 */
using UnityEngine;

public class EstadoMisilPJ : Estado {
	public override void iniciar () {}

	public override void actualizar () {}

	public override void terminar () {}

}
