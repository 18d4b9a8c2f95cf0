/*
 * Plays the Sound clip once on this object's AudioSource at start.
 */
using UnityEngine;

[System.Serializable]
public class AudioPlay : MonoBehaviour
{
    public AudioClip Sound;

    public virtual void Start()
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.PlayOneShot(Sound);
    }
}
