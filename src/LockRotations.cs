/*
 * Zeroes the X rotation every frame, keeping only Y and Z.
 */
using UnityEngine;

[System.Serializable]
public class LockRotations : MonoBehaviour
{
    public virtual void Update()
    {
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z);
    }
}
