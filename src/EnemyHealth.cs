/*
 * Holds an enemy's hit points, 20 by default; at zero or below, the AI on the object named
 * EnemyName stops, the die clip plays, and the object is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class EnemyHealth : MonoBehaviour
{
    public EnemyHealth() 
    {
        Health = 20;
    }

    public virtual void ApplyDammage( int TheDammage)
    {
        Health -= TheDammage;
			
        if (Health <= 0) {
            GameObject.Find(EnemyName).GetComponent<AdvancedAI>().enabled = false;
            GetComponent<Animation>().Play("die");
            GetComponent<Animation>()["die"].speed = 1;
            Dead();	
        }

    }

    public virtual void Dead()
    {
        // Waits the die clip's length, so removal follows the animation.
        Destroy(gameObject, GetComponent<Animation>()["die"].length);
    }

    public int Health;

    public string EnemyName;
}
