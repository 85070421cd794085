using UnityEngine;
using UnityEngine.SceneManagement;

public class BotonReinciar : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void reiniciarJuego () {
		// Restarting reloads scene 1 from scratch, which resets lives and enemies.
		SceneManager.LoadScene (1);
	}
}
