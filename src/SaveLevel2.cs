/*
 * On Start, sets the PlayerPrefs key NewLevel2Save to 1; Update is empty.
 */
using UnityEngine;
[System.Serializable]
public class SaveLevel2 : MonoBehaviour {

public void Start () {
			PlayerPrefs.SetInt("NewLevel2Save", 1);

	}
	public void Update () {		

	
	}
}
