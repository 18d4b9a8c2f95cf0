/*
 * Rewards a player entering the trigger: coinSound plays, and 0.3 seconds later 5 money is
 * credited once and the chest is destroyed. OnTriggerExit gives the credit and clears showGUI, so
 * leaving early credits at once and the delayed step skips a repeat.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Chest : MonoBehaviour
{

    private PlayerStats playerstats;

    public string ChestName;
    public int Amount;

    private bool showGUI;

    public AudioClip coinSound;

    public virtual void Start()
    {
        // Stats come from the object named Health; if none exists, this throws.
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
        	 playerstats.money = playerstats.money + 5;

        }
    }
}
