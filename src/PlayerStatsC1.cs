/*
 * Draws a fixed combat label box in OnGUI; CheckXP, ApplyDammage and Dead do nothing.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStatsC1 : MonoBehaviour {

public void CheckXP(){
      
}

public void OnGUI() {
	GUI.backgroundColor = Color.red;
	GUI.color = Color.yellow;
	GUI.Box(new Rect(20, 115, 200, 25), "Combat: Soundiata / Dankara");
}

public void ApplyDammage(int TheDammage)
{

}

public void Dead()
{

}
}
