/*
 * Rewards a player entering the trigger with 10 money: coinSound plays, and 0.3 seconds later the
 * credit is given once and the object is destroyed. OnTriggerExit gives the credit and clears
 * showGUI, so an early exit credits then and the delayed check skips a repeat.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Chest_kora : MonoBehaviour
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
        if (hit.CompareTag("Player"))
        {
            GetComponent<AudioSource>().PlayOneShot(coinSound);
            showGUI = true;
            yield return new WaitForSeconds(0.3f);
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
        	 playerstats.money = playerstats.money + 10;
        	 // Runs after the credit, so a missing ChestName object throws only once money is
        	 // added.
        	 GameObject.Find(ChestName).GetComponent<Chest>().enabled = false;
        }
    }
}
