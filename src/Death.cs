/*
 * Hurts the player on leaving the trigger: entering plays coinSound, and each exit takes 5 from
 * healthbase and disables the Chest component on the object named Potion. Nothing destroys this
 * object, so every pass through costs another 5.
 */
using UnityEngine;

[System.Serializable]
public class Death : MonoBehaviour
{

    private PlayerStats playerstats;

    public string ChestName;
    public int Amount;

    private bool showGUI;

    public AudioClip coinSound;

    public virtual void Start()
    {
        playerstats = GameObject.Find("Health").GetComponent<PlayerStats>();
    }

    public virtual void OnTriggerEnter( Collider hit)
    {
        if (hit.CompareTag("Player"))
        {
            GetComponent<AudioSource>().PlayOneShot(coinSound);
            showGUI = true;
        }
    }

    public virtual void OnTriggerExit( Collider hit)
    {
        if (hit.gameObject.tag == "Player")
        {
					 showGUI=false;
					 Debug.Log("+100 money added");            
					 Debug.Log("Chest open");	
        	 playerstats.healthbase = playerstats.healthbase - 5;
        	 GameObject.Find("Potion").GetComponent<Chest>().enabled = false;
        }
    }
}
