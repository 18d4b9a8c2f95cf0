using UnityEngine;
using System.Collections;
[System.Serializable]
public class Weapon : MonoBehaviour{

public int TheDammage = 50; // The Dammage the weapon gives
private float Distance; // Distance between the Player and the Enemy
public float MaxDistance = 1.5f; // The Distance Players can reach the enemy

public float DammageDelay = 0.6f; // Delay between each hit ( The delay should be the same lenght as the Attack Animation )

public void Update() {

if(Input.GetButtonDown("Fire1"))
{

// Start the Attack Dammage IEnumerator
StartCoroutine(AttackDammage());
}

}
/// <summary>
/// Each click starts its own coroutine, so quick clicks queue several hits, each landing
/// DammageDelay seconds after its click.
/// </summary>
public IEnumerator AttackDammage(){

// Wait since the player clicked
yield return new WaitForSeconds (DammageDelay);

// We use RaycastHit to know the distance between the player and the enemy
RaycastHit hit;

// We use a Ray to determine which object is in front of the player
Ray ray = Camera.main.ScreenPointToRay (new Vector3 ( Screen.width/2 , Screen.height/2 , 0 ));


// The ray goes through the screen centre, so the target is whatever the main camera faces, not
// what the player faces.
if (Physics.Raycast (ray, out hit))
{
// We set the distance to the Distance var
Distance = hit.distance;
// If the distance is less than the maximum distance we let the player reach the enemy
if(Distance < MaxDistance)
{
// We send the Dammage to the enemy with the Dammage the player set
 hit.transform.SendMessage("ApplyDammage", TheDammage , SendMessageOptions.DontRequireReceiver);
}

}
}}
