/*
 * Loads the scene Menulevel6 when a collider tagged Player enters this trigger.
 */
using UnityEngine;
[System.Serializable]
public class loaderlevel6 : MonoBehaviour {

public void OnTriggerEnter (Collider hit) {
		if (hit.gameObject.tag == "Player")
			Application.LoadLevel("Menulevel6");
	}
	}
