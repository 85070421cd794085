using UnityEngine;
using UnityEngine.SceneManagement;

public class BotonJugar : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void jugar () {
		// Scene index 1 must be the game scene in the build settings.
		SceneManager.LoadScene (1);
	}
}
