/*
 * A UnityEvent with no parameters, made serializable so the Inspector can show and save it.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class myCustomEvent : UnityEvent {

}
