/*
 * Turns a mouse press on this object's collider into an OnCustomClick event call.
 */
using UnityEngine;

public class CustomButton : MonoBehaviour {
	Ray rayo;
	RaycastHit rch;
	Vector2 worldPoint;
	RaycastHit2D hit;
	[SerializeField] public myCustomEvent OnCustomClick;

	void OnMouseDown () {
		hiceClickEnBoton ();
	}

	void hiceClickEnBoton () {
		OnCustomClick.Invoke ();

	}
}
