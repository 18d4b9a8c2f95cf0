/*
 * Draws a wider fixed combat label box in OnGUI; CheckXP, ApplyDammage and Dead do nothing.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStatsC3 : MonoBehaviour {

public void CheckXP(){
      
}

public void OnGUI() {
	GUI.backgroundColor = Color.red;
	GUI.color = Color.yellow;
	GUI.Box(new Rect(20, 115, 240, 25), "Combat: Soundiata / Soumangourou");
}

public void ApplyDammage(int TheDammage)
{

}
public void Dead()
{

}
}
