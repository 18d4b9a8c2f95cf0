/*
 * On Start, sets the PlayerPrefs key NewLevel10Save to 1; Update is empty.
 */
using UnityEngine;
[System.Serializable]
public class SaveLevel10 : MonoBehaviour {

public void Start () {
			PlayerPrefs.SetInt("NewLevel10Save", 1);

	}
	public void Update () {		

	
	}
}
