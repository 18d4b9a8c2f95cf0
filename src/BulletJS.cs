/*
 * Destroys its own object after maxLifetime seconds or on entering any trigger; Init stores the
 * gun and restarts the lifetime count.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("ControlFreak-Demos-JS/BulletJS")]
public class BulletJS : MonoBehaviour
{
    public BulletJS() 
    {
        maxLifetime = 5.0f;
    }

    private GunJS gun;

    public virtual void Init( GunJS gun)
    {
        this.gun = gun;
        lifetime = 0;
    }

    public float maxLifetime;
    private float lifetime;

    public virtual void FixedUpdate()
    {
        // Inside FixedUpdate, deltaTime is the fixed step, so this sums physics time.
        lifetime += Time.deltaTime;
        if (lifetime > maxLifetime)
            Destroy(gameObject);
    }

    public virtual void OnTriggerEnter(Collider objectHit)
    {
        if (gun != null)
        {
        }
        Destroy(gameObject);
    }
}
