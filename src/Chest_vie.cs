using UnityEngine;
using System.Collections;

[System.Serializable]
public class Chest_vie : MonoBehaviour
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

    public virtual IEnumerator OnTriggerEnter( Collider hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            // Plays no sound; the 0.4 s wait delays removal.
            showGUI = true;
            yield return new WaitForSeconds(0.4f);
            // No exit comes from a destroyed trigger, so a player still inside gets it here.
            if (showGUI) OnTriggerExit(hit);
            Destroy(gameObject);
        }
    }

    public virtual void OnTriggerExit( Collider hit)
    {
        if (hit.gameObject.tag == "Player")
        {
					 showGUI=false;
					 Debug.Log("+100 money added");            
					 Debug.Log("Chest open");	
        	 // Adds 10 to healthbase on every exit.
        	 playerstats.healthbase = playerstats.healthbase + 10;
        	 GameObject.Find("Potion").GetComponent<Chest>().enabled = false;
        }
    }
}
