/*
 * Loads the scene MenuLevel11 when a collider tagged Player enters this trigger.
 */
using UnityEngine;
[System.Serializable]
public class loaderlevel11 : MonoBehaviour {

public void OnTriggerEnter (Collider hit) {
		if (hit.gameObject.tag == "Player")
			Application.LoadLevel("MenuLevel11");
	}
	}
