/*
 * Base state whose enter, update and exit hooks MaquinaEstados calls.
 */
using UnityEngine;

public class Estado {
	public virtual void iniciar () {}
	public virtual void actualizar () {}
	public virtual void terminar () {}
}
