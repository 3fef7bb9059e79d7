/*
 * Fires a hit-scan weapon from the main camera, switchable between a sniper and a shotgun. Update
 * checks the fire key against a per-weapon cooldown, plays that weapon's sound and calls
 * RaycastFire or ShotgunFire. Those methods cast through DRCS and spawn a blood or surface
 * particle effect at the hit point, chosen by the type of object hit. Hits of type SkinnedMesh are
 * also sent the damage message, and the swap key toggles between the two weapons.
 */
using UnityEngine;

public class SimpleWeapon : MonoBehaviour
{
    [Tooltip ("Sniper and Shotgun.")]
    [SerializeField]
    WeaponType weaponType;

    [Tooltip ("Particle system to be spawned when a hard surface is intersected.")]
    public GameObject surfaceHitPS;

    [Tooltip ("A blood particle system to be spawned when generic object is intersected.")]
    public GameObject bloodPS;

    [Tooltip ("If the function which applies damage to the enemy requires a value, simply put something greater than 0.")]
    public int damageValue;

    [Tooltip ("Shooting sound effect for sniper weapon.\nNOTE: leave the field empty if you dont want a sound to be played!")]
    public AudioClip sniperSFx;

    [Tooltip ("Shooting sound effect for shotgun weapon.\nNOTE: leave the field empty if you dont want a sound to be played!")]
    public AudioClip shotgunSFx;

    /// <summary>
    /// Time of the last shot, shared by both weapons, so switching weapons does not reset the
    /// cooldown.
    /// </summary>
    float shootTime;

    [Tooltip("Enable if you want the cursor to stay locked and invisible during play.")]
    public bool lockCursor = true;

    [Tooltip ("Choose a key to use for shooting.")]
    public KeyCode fireKey = KeyCode.Mouse0;

    [Tooltip("Use to swap between sniper and shotgun.")]
    public KeyCode swapWeaponsKey = KeyCode.F;
    

    [Range(0.05f, 1.0f)]
    [Tooltip ("Shooting rate for sniper and shotgun respectively.")]
    public float[] fireRates = new float[] { 0.1f, 0.5f };

    [Tooltip ("How long a bullet can reach.")]
    public float shootingDistance = 100.0f;

    [Range (1, 10)]
    [Tooltip ("How many rays to cast when shooting with Shotgun.")]
    public int shotgunRays = 5;

    [Range(0.005f, 0.05f)]
    [Tooltip ("How spread the shotgun rays to be when casted.")]
    public float shotgunRaysSpreadAngle = 0.025f;

    [Tooltip ("If you have some enemies which have a health script in which there is a function used to apply damage, enter the name of that function here and when an enemy is shot a message with that function will be sended to the enemy in order to apply damage.")]
    public string enemyDamageFunction = string.Empty;


    //---------------------------------------------

    // Update is called once per frame
    void Update()
    {
        if (lockCursor)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        // GetKey fires for as long as the key is held, limited by the cooldown. The swap key is
        // only read on frames when the fire key is up.
        if (Input.GetKey (fireKey))
        {
            if (weaponType == WeaponType.sniper)
            {
                // Example: with the default rate of 0.1, a shot at 3.0 allows the next one after
                // 3.1.
                if (Time.time > shootTime + fireRates [0])
                {
                    shootTime = Time.time;
                    if (sniperSFx)
                    {
                        // PlayClipAtPoint plays the clip at the weapon's position through a
                        // temporary audio source that Unity creates and removes.
                        AudioSource.PlayClipAtPoint (sniperSFx, transform.position);
                    }
                    RaycastFire ();
                }
            }
            else if (weaponType == WeaponType.shotgun)
            {
                if (Time.time > shootTime + fireRates [1])
                {
                    shootTime = Time.time;
                    if (shotgunSFx)
                    {
                        AudioSource.PlayClipAtPoint (shotgunSFx, transform.position);
                    }
                    ShotgunFire ();
                }
            }
            else
            {
                Debug.LogWarning ("Not Implemented");
            }
        }
        else 
        if (Input.GetKeyDown (swapWeaponsKey))
        {
            if (weaponType == WeaponType.sniper)
            {
                weaponType = WeaponType.shotgun;
            }
            else
            {
                weaponType = WeaponType.sniper;
            }
        }
    }

    /// <summary>
    /// Builds a spread ray: random x and y within the spread value and a z of 1 in main camera
    /// space, turned into a world direction.
    /// </summary>
    DRCRay ShotGunRay ()
    {
        var randDirRight = Random.Range (-shotgunRaysSpreadAngle, shotgunRaysSpreadAngle);
        var randDirUp = Random.Range (-shotgunRaysSpreadAngle, shotgunRaysSpreadAngle);

        return new DRCRay (Camera.main.transform.position, Camera.main.transform.TransformDirection (new Vector3 (randDirRight, randDirUp, 1.0f)));
    }
    

    /// <summary>
    /// Casts once along the main camera ray without passing walls, then picks the effect by hit
    /// type in this order. SkinnedMesh gets blood and the damage message; RigidMesh gets a logged name
    /// and the surface effect; any other object with a MeshRenderer gets the same; only after that
    /// does a Collider hit get the surface effect.
    /// </summary>
    void RaycastFire ()
    {
        DRCHitInfo hitOut = new DRCHitInfo ();

        if (DRCS.RayCast (DRCRay.RayCastMainCam (), shootingDistance, ref hitOut, false))
        {
            if (hitOut.hitObject != null)
            {
                if (hitOut.hitObjectType == ObjectType.SkinnedMesh)
                {
                    if (bloodPS)
                    {
                        // Effects spawn with the prefab's own rotation, not aligned to the hit
                        // normal.
                        Instantiate (bloodPS, hitOut.hitPoint, bloodPS.transform.rotation);
                    }

                    // A positive damageValue is sent as the argument; otherwise the message is
                    // sent without one, for receivers that take no parameter.
                    if (damageValue > 0)
                    {
                        hitOut.hitObject.SendMessage (enemyDamageFunction, damageValue, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        hitOut.hitObject.SendMessage (enemyDamageFunction, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if (hitOut.hitObjectType == ObjectType.RigidMesh)
                {
                    Debug.Log (hitOut.hitObject.name);

                    if (surfaceHitPS)
                    {
                        Instantiate (surfaceHitPS, hitOut.hitPoint, surfaceHitPS.transform.rotation);
                    }
                }
                else if(hitOut.hitObject.GetComponent<MeshRenderer>())
                {
                    Debug.Log(hitOut.hitObject.name);

                    if(surfaceHitPS)
                    {
                        Instantiate(surfaceHitPS, hitOut.hitPoint, surfaceHitPS.transform.rotation);
                    }
                }
                else if(hitOut.hitObjectType == ObjectType.Collider)
                {
                    if (surfaceHitPS)
                    {
                        Instantiate(surfaceHitPS, hitOut.hitPoint, surfaceHitPS.transform.rotation);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Casts shotgunRays spread rays and handles each hit through the SkinnedMesh, RigidMesh and
    /// Collider branches; a hit of any other type gets no effect.
    /// </summary>
    void ShotgunFire ()
    {
        DRCHitInfo hitOut = new DRCHitInfo ();

        for (int i = 0; i < shotgunRays; i++)
        {
            // The hit record is reused, so it is cleared before each ray.
            hitOut.Clear ();
            if(DRCS.RayCast (ShotGunRay (), shootingDistance, ref hitOut, false))
            {
                if (hitOut.hitObjectType == ObjectType.SkinnedMesh)
                {
                    if (bloodPS)
                    {
                        Instantiate (bloodPS, hitOut.hitPoint, bloodPS.transform.rotation);
                    }

                    if (damageValue > 0)
                    {
                        hitOut.hitObject.SendMessage (enemyDamageFunction, damageValue, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        hitOut.hitObject.SendMessage (enemyDamageFunction, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if (hitOut.hitObjectType == ObjectType.RigidMesh)
                {
                    if (surfaceHitPS)
                    {
                        Instantiate (surfaceHitPS, hitOut.hitPoint, surfaceHitPS.transform.rotation);
                    }
                }
                else if(hitOut.hitObjectType == ObjectType.Collider)
                {
                    if (surfaceHitPS)
                    {
                        Instantiate(surfaceHitPS, hitOut.hitPoint, surfaceHitPS.transform.rotation);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only two values, so the swap key simply alternates between them.
    /// </summary>
    enum WeaponType
    {
        sniper,
        shotgun
    }
}
