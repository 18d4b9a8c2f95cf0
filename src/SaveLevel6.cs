/*
 * On Start, sets the PlayerPrefs key NewLevel6Save to 1; Update is empty.
 */
using UnityEngine;
[System.Serializable]
public class SaveLevel6 : MonoBehaviour {

public void Start () {
			PlayerPrefs.SetInt("NewLevel6Save", 1);

	}
	public void Update () {		

	
	}
}
