/*
 * Keeps states in the order they were added and switches between them by index. iniciar enters the
 * first state, cambiarEstado exits the current state and then enters the chosen one, and
 * actualizar forwards each update to the current state.
 */
using System.Collections.Generic;

public class MaquinaEstados {
	private List<Estado> _estados = new List<Estado> ();
	private Estado estadoActual;
	private Estado estadoAnterior;

	/// <summary>
	/// Needs at least one agregarEstado call first.
	/// </summary>
	public void iniciar () {
		estadoAnterior = null;
		estadoActual = _estados [0];
		estadoActual.iniciar ();
	}

	public void agregarEstado (Estado estado) {
		_estados.Add (estado);
	}

	public void quitarEstado (Estado estado) {
		_estados.Remove (estado);
	}

	public void cambiarEstado (int numeroEstadoNuevo) {
		estadoAnterior = estadoActual;
		estadoAnterior.terminar ();
		estadoActual = _estados [numeroEstadoNuevo];
		estadoActual.iniciar ();
	}

	public void actualizar () {
		estadoActual.actualizar ();
	}
}
