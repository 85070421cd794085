/*
 * Runs a typing challenge on an enemy. While the player character is in range, each key-down of
 * the next letter turns that letter yellow and advances. Finishing a word that is not the last
 * hides its letters, shows the next word and has PJManager react without destroying the enemy;
 * finishing the last word has PJManager act once with destruction. Letters are TextMesh copies of
 * textoRef laid out in a row above the enemy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Enemigo : MonoBehaviour {
	public string[] palabrasDestruccion;
	public string palabraDestruccion;
	public TextMesh textoRef; 
	KeyCode kCode;
	char[] letrasPalabraDestruccion;
	[HideInInspector] public int nivel = 1;
	List<TextMesh> letrasMesh = new List<TextMesh> ();
	int indiceLetrasPalabra;
	public float offsetLateralTexto = 1;
	bool estaDestruido;
	public int indicePalabras;
	public bool soyJefeFinal;

	// Use this for initialization
	void Start () {
		// nivel starts at the word count, so three words give level 3.
		nivel = palabrasDestruccion.Length;
		indicePalabras = 0;
		seteoInicial (indicePalabras);
	}

	// Update is called once per frame
	void Update () {
		if (PJManager.instancia != null) {
			// Typing counts only while the enemy is no farther away than the
			// transformDistMaxEscrituraEnem marker and not behind the player on x.
			if (Vector2.Distance (PJManager.instancia.transform.position, transform.position) <= Vector2.Distance (PJManager.instancia.transform.position, PJManager.instancia.transformDistMaxEscrituraEnem.position)) {
				if (PJManager.instancia.transform.position.x <= transform.position.x) {
					//Va indicandome qué letra debo tocar para destruir

					if (indiceLetrasPalabra < letrasPalabraDestruccion.Length) {
						if (apreteLetraCorrecta (letrasPalabraDestruccion [indiceLetrasPalabra].ToString ())) {
							//indico que se escribió la letra
							indiceLetrasPalabra += 1;
						}
					} else {
						if (indicePalabras == palabrasDestruccion.Length - 1) {
							//hacer la explosion y lo demás, escribí todas las palabras
							if (estaDestruido == false) {
								estaDestruido = true;
								print ("Complete la palabra!!!!!!!!!");
								PJManager.chequearAccionPJAlEscribirBien (this);
							}
						} else {
							indicePalabras += 1;
							//destruyo todas las letras para instanciar nuevas
							foreach (TextMesh letra in letrasMesh) {
								letra.gameObject.SetActive (false);
							}
							seteoInicial (indicePalabras);
							PJManager.chequearAccionPJAlEscribirBien (this, false);
						}
					}
				}
			}
		}
	}

	//Se fija que letra debe apretar primero
	void seteoInicial (int indicePalabra) {
		letrasPalabraDestruccion = palabrasDestruccion [indicePalabra].ToCharArray ();
		indiceLetrasPalabra = 0;
		instanciarLetras ();
	}

	void instanciarLetras () { 
		letrasMesh.Clear ();
		for (int i = 0; i < letrasPalabraDestruccion.Length; i++) {
			if (!soyJefeFinal) {
				// Letter i sits i half-units along right, shifted back by 1.7 times
				// offsetLateralTexto, so with offset 1 letter 4 lands at 0.3. The final boss
				// spaces letters by right/1.5 and scales them to a fifth instead of a tenth.
				letrasMesh.Add ((TextMesh)Instantiate (textoRef, transform.position + transform.up * 1.2f + 
					(-transform.forward * 1.4f) + (transform.right / 2 * i) - transform.right * 1.7f * offsetLateralTexto, textoRef.transform.rotation, this.transform));
			} else {
				letrasMesh.Add ((TextMesh)Instantiate (textoRef, transform.position + transform.up * 1.2f + 
					(-transform.forward * 1.4f) + (transform.right / 1.5f * i) - transform.right * 1.7f * offsetLateralTexto, textoRef.transform.rotation, this.transform));
			}
			letrasMesh [letrasMesh.Count - 1].text = letrasPalabraDestruccion [i].ToString ();
			if (!soyJefeFinal)
				letrasMesh [letrasMesh.Count - 1].transform.localScale /= 10;
			else
				letrasMesh [letrasMesh.Count - 1].transform.localScale /= 5;
		}
	}


	public bool apreteLetraCorrecta (string letra) {
		// The letter is parsed as a KeyCode name, so "A" maps to KeyCode.A.
		kCode = (KeyCode)Enum.Parse (typeof(KeyCode), letra);
		if (Input.GetKeyDown (kCode)) {
			letrasMesh [indiceLetrasPalabra].color = Color.yellow;
			return true;
		}
		return false;
	}

	public void destruir() {
		ExplosionesManager.renderExplosion (this.gameObject);
	}

}
