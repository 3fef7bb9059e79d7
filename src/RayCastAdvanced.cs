/*
 * Drives a first-person test weapon: each frame Update reads the mouse and keys, checks a shared
 * cooldown, and hands the shot to Fire. Fire casts through DRCS along the camera's forward ray or
 * along a randomly spread shotgun ray, or it spawns a projectile. Right click runs the ZOOM
 * coroutine on the camera's field of view, and middle click spawns a grenade. The F, C, R and T
 * keys change the fire mode, wall passing and range, and each change is written into an on-screen
 * Text object found by name. Nothing runs while cam is unset.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class RayCastAdvanced : MonoBehaviour
{
    [Header ("--> Debug Variables. Enable to be able to see where is the hit point and the nromal <--")]
    public bool createStickObject;
    public bool lockCursor;
    /// <summary>
    /// When set, every cast in Fire also passes groupsIDs to DRCS.
    /// </summary>
    public bool useGroupsIDs;
    [Tooltip ("To understand how to use groupIDs, select some of the DRCM objects and move mouse over the DRCGroupID to read about it. \nNOTE: This list with IDs is used only if the \"useGroupsIDs\" option above is enabled!")]
    public string[] groupsIDs;


    [Header ("---------------------------------------------------------------------------------")]
    [Tooltip ("Choose a camera transform. Its position and forward direction will be used for RayCasting.")]
    public Camera cam;

    [Tooltip ("Choose the type of shooting.")]
    public FireType fireType;


    [Tooltip ("Should a bullet ignore Unity's colliders.")]
    public bool passTroughWalls;

    [Tooltip("Choose a transform from the scene from whose position the bullet projectiles will be shooted.")]
    public Transform bulletPos;

    [Tooltip("The bullet projectile prefab to be instantiated.")]
    public Projectile bulletProjectile;

    [Tooltip("The bullet is actually a swept sphere (capsule) which has a radius. Specify it using this option.")]
    public float bulletRadius;

    [Tooltip("The speed a which the bulet bullet projectile will fly.")]
    public float bulletSpeed;


    [Tooltip("Specify a transform from the scen at whose position grenades will be spawn.")]
    public Transform grenadePos;

    [Tooltip("The grenage prafab to be instantiated.")]
    public Projectile grenadeProjectile;

    [Tooltip("The grenades are using the same functionality as the bullet projectiles so they have radius too. Specify it here.")]
    public float grenadeRadius;

    [Tooltip("The flying speed of the grenade.")]
    public float grenadeSpeed;


    [Tooltip("Particle system to be spawned when a hard surface is intersected.")]
    public GameObject hitPS;

    [Tooltip("A blood particle system to be spawned when generic object is intersecte.")]
    public GameObject bloodPS;

    [Tooltip("How long a bullet can reach.")]
    public float shootDistance = 100.0f;

    [Tooltip("Wehn in shotgun mode, how many bullets can the gun shot at once.\n NOTE: MANY BULLETS AT ONCE WILL LEAD TO HICCUPS.")]
    public int shotgunBulletsCount = 5;

    [Range(0.0f, 0.05f)]
    [Tooltip("The cone angle at which the shotgun bullets should be spread.")]
    public float coneAngle = 0.025f;

    [Range (0, 1.0f)]
    [Tooltip ("The rate of shooting for RayCast, Shotgun and Grenade modes.")]
    public float[] fireRates;


    bool zoomed;
    /// <summary>
    /// Time of the last shot or grenade. One value is shared by every mode, so a grenade also
    /// delays the next bullet, and the reverse.
    /// </summary>
    float shootTime;

    public List<DRCSticker> stickObjects = new List<DRCSticker>();

    void Start()
    {
        if (!cam)
        {
            Debug.LogError("You have to specify a camera in the field", transform);
        }
    }

    private void Update()
    {
        if (!cam)
        {
            return;
        }

        // Reapplied every frame while set, so the cursor stays locked even if something else
        // releases it.
        if (lockCursor)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        // Holding the left button fires repeatedly. The zoom and grenade branches are only reached
        // on frames when the left button is up.
        if (Input.GetMouseButton (0))
        {
            if (fireType != FireType.Shotgun && fireType != FireType.ShotgunAll)
            {
                // A shot is allowed once more than the rate has passed: with the last shot at 2.0
                // and a rate of 0.2, the next one is allowed after 2.2.
                if (Time.time > shootTime + fireRates [0])
                {
                    shootTime = Time.time;
                    Fire ();
                }
            }
            else
            {
                if (Time.time > shootTime + fireRates [1])
                {
                    shootTime = Time.time;
                    Fire ();
                }
            }
        }
        else
        if (Input.GetMouseButtonDown (1))
        {
            StartCoroutine ("ZOOM");
        }
        else
	    if (Input.GetMouseButtonDown (2))
        {
            if (Time.time > shootTime + fireRates[2])
            {
                shootTime = Time.time;
                var projectileInstance = Instantiate(grenadeProjectile, grenadePos.position, grenadePos.rotation);
                projectileInstance.Init(grenadeRadius, grenadeSpeed, true, true, ProjectileType.grenade);
            }
        }

        if (Input.GetKeyDown (KeyCode.F))
        {
            SwitchFireType();
        }

        if (Input.GetKeyDown (KeyCode.C))
        {
            TogglePassTroughWalls();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            ChangeShootingDistane(10);
        }
        else if (Input.GetKeyDown(KeyCode.T))
        {
            ChangeShootingDistane(-10);
        }

    }

    /// <summary>
    /// Builds a pellet ray from the camera. Two independent random values in the range plus or
    /// minus coneAngle become the x and y of a local direction whose z is 1, and TransformDirection
    /// turns it into world space, so pellets scatter in a small square cone around the view
    /// direction.
    /// </summary>
    DRCRay ShotGunRay ()
    {
        var randDirRight = UnityEngine.Random.Range (-coneAngle, coneAngle);
        var randDirUp = UnityEngine.Random.Range (-coneAngle, coneAngle);
		
		return new DRCRay(cam.transform.position, cam.transform.TransformDirection(new Vector3(randDirRight, randDirUp, 1.0f)));
    }

    void Fire()
    {
        // Sent to this object and its children before any cast. DontRequireReceiver keeps it
        // silent when no component handles it.
        BroadcastMessage("MuzzleShow", SendMessageOptions.DontRequireReceiver);
        switch (fireType)
        {
            case FireType.RayCast:

                //Calling the function
                DRCHitInfo hit = new DRCHitInfo();

                if (useGroupsIDs)
                {
                    // DRCS fills the hit record by reference, and passTroughWalls is forwarded so
                    // the cast can ignore Unity colliders.
                    DRCS.RayCast(DRCRay.RayCastMainCam(), shootDistance, ref hit, passTroughWalls, groupsIDs);
                }
                else
                {
                    DRCS.RayCast(DRCRay.RayCastMainCam(), shootDistance, ref hit, passTroughWalls);
                }

                break;
            case FireType.RayCastAll:

                //Calling the function
                DRCHitInfo[] hitInfos = new DRCHitInfo[0];

                if (useGroupsIDs)
                {
                    DRCS.RayCastAll(DRCRay.RayCastMainCam(), shootDistance, ref hitInfos, passTroughWalls, groupsIDs);
                }
                else
                {
                    DRCS.RayCastAll(DRCRay.RayCastMainCam(), shootDistance, ref hitInfos, passTroughWalls);
                }

                break;
            case FireType.Shotgun:

                DRCHitInfo pelletHit = new DRCHitInfo();

                // One hit record is reused for all pellets, so it is cleared before each cast to
                // keep one pellet's result from carrying into the next.
                for (int i = 0; i < shotgunBulletsCount; i++)
                {
                    pelletHit.Clear();
                    if (useGroupsIDs)
                    {
                        DRCS.RayCast(ShotGunRay(), shootDistance, ref pelletHit, passTroughWalls, groupsIDs);
                    }
                    else
                    {
                        DRCS.RayCast(ShotGunRay(), shootDistance, ref pelletHit, passTroughWalls);
                    }
                }

                break;

            case FireType.ShotgunAll:

                for (int i = 0; i < shotgunBulletsCount; i++)
                {
                    //Calling the function
                    DRCHitInfo[] hits = new DRCHitInfo[0];
                    if (useGroupsIDs)
                    {
                        DRCS.RayCastAll(ShotGunRay(), shootDistance, ref hits, passTroughWalls, groupsIDs);
                    }
                    else
                    {
                        DRCS.RayCastAll(ShotGunRay(), shootDistance, ref hits, passTroughWalls);
                    }
                }

                break;

            case FireType.Projectile:

                // Skipped when no prefab is set; bulletPos must be set whenever bulletProjectile
                // is.
                if (bulletProjectile)
                {
                    shootTime = Time.time;
                    var projectileInstance = Instantiate(bulletProjectile, bulletPos.position, bulletPos.rotation);
                    projectileInstance.Init(bulletRadius, bulletSpeed, true, false, ProjectileType.bullet);
                }

                break;
        }
    }

    /// <summary>
    /// Changes the field of view by 100 degrees per second, one step per frame. Zooming in from 60
    /// takes about 0.3 seconds and stops at 30 or slightly below; zooming out runs until 60 or
    /// slightly above. The zoomed flag flips only when the loop ends.
    /// </summary>
    IEnumerator ZOOM()
    {
        if (!zoomed)
        {
            while (cam.fieldOfView > 30.0f)
            {
                cam.fieldOfView -= 100 * Time.deltaTime;
                yield return true;
            }

            zoomed = true;
        }
        else
        {
            while (cam.fieldOfView < 60.0f)
            {
                cam.fieldOfView += 100 * Time.deltaTime;
                yield return true;
            }

            zoomed = false;
        }
    }

    /// <summary>
    /// Cycles RayCast, RayCastAll, Shotgun, ShotgunAll, Projectile and back to RayCast. It then
    /// writes the mode name into the Text on the object named FireType, if one exists in the scene.
    /// </summary>
    void SwitchFireType()
    {
        if (fireType == FireType.RayCast)
        {
            fireType = FireType.RayCastAll;
        }
        else if (fireType == FireType.RayCastAll)
        {
            fireType = FireType.Shotgun;
        }
        else if (fireType == FireType.Shotgun)
        {
            fireType = FireType.ShotgunAll;
        }
        else if (fireType == FireType.ShotgunAll)
        {
            fireType = FireType.Projectile;
        }
        else if (fireType == FireType.Projectile)
        {
            fireType = FireType.RayCast;
        }

    var fireTypeTextObj = GameObject.Find("FireType");
		if(fireTypeTextObj)
		{
			fireTypeTextObj.GetComponent<Text>().text = fireType.ToString();
		}
    }

    /// <summary>
    /// Flips the flag used by every ray mode and shows Yes or No on the object named PassingWalls.
    /// </summary>
    void TogglePassTroughWalls()
    {
        passTroughWalls = !passTroughWalls;

        var passingWallsTextObj = GameObject.Find("PassingWalls");
        if (passingWallsTextObj)
        {
            passingWallsTextObj.GetComponent<Text>().text = passTroughWalls ? "Yes" : "No";
        }
    }

    /// <summary>
    /// Adds t to the range with a floor of 10: a range of 15 with t of -10 becomes 10, not 5. A
    /// range already below 10 is left unchanged, and the RaycastDistance label is refreshed either
    /// way.
    /// </summary>
    void ChangeShootingDistane (int t)
    {
        if (shootDistance >= 10)
        {
            shootDistance += t;

            if (shootDistance < 10)
            {
                shootDistance = 10;
            }
        }

        var raycastDistanceTextObj = GameObject.Find("RaycastDistance");
        if (raycastDistanceTextObj)
        {
            raycastDistanceTextObj.GetComponent<Text>().text = shootDistance.ToString () ;
        }
    }

    /// <summary>
    /// Looks up the bone nearest a hit point on a DRCMesh from the triangle index and barycentric
    /// coordinate. It logs a message when the mesh reports that bones are unavailable, and does
    /// nothing when no mesh is given.
    /// </summary>
    public void GetClosestBone(DRCMesh skinnedObject, int triangleIndex, Vector3 barycentricCoordinate)
    {
        Transform bone;
        if (skinnedObject)
        {
            if (!skinnedObject.GetClosestBone(triangleIndex, barycentricCoordinate, out bone))
            {
                Debug.Log("The bones are not available. Could not get it's name.");
            }
        }
    }
}
