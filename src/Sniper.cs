/*
 * Turns mouse and keyboard input into shots against meshes and keeps the demo's side panel up to
 * date. Each frame, Update reads the animator state and the input. Holding the left button calls
 * Fire each time the "Fire" animation has played past the fraction set in fireRates, so the
 * animation clip also sets the fire rate. Fire casts one or several rays through the DRCS
 * hit-detection calls. Each hit is then damaged, recolored, marked or given a sticker, and
 * reported to UIManager, with a nearest-bone lookup for skinned meshes. Keys switch the fire type,
 * wall piercing, range and threading, and each one refreshes a text label found by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Sniper : MonoBehaviour
{
    #region Debug
    /// <summary>
    /// Debug toggles read inside Fire for every handled hit: a marker sphere, a red normal ray
    /// shown for five seconds in the Scene view, a sticker on stickable skinned meshes, and blood
    /// particles, which only single and piercing rays spawn on skinned meshes.
    /// </summary>
    [Header("--> Debug Variables. Enable in order to see where is the hit point and the nromal <--")]
    public bool createDebugSphere;
    public bool drawHitNormal;
    public bool createStickObject;
    public bool spawnBloodParticles;
    /// <summary>
    /// When set, every DRCS query gets groupsIDs as an extra argument; otherwise the array is never
    /// read.
    /// </summary>
    public bool useGroupsIDs;
    /// <summary>
    /// Applied again every frame in Update, so the cursor stays locked and hidden; clearing the
    /// flag at runtime does not unlock it.
    /// </summary>
    public bool lockCursor;
    #endregion

    /// <summary>
    /// Gives the hit object's material a random color on every mesh hit in all ray modes;
    /// Renderer.material works on a per-object material instance, so other objects sharing the
    /// asset keep their color.
    /// </summary>
    public bool changeObjectsColor = true;

    [Header("---------------------------------------------------------------------------------")]

    [Tooltip("To understand how to use groupIDs, select some of the DRCM objects and move mouse over the DRCGroupID to read about it. \nNOTE: This list with IDs is used only if the \"useGroupsIDs\" option above is enabled!")]
    public string[] groupsIDs;

    /// <summary>
    /// Maximum range passed to every ray query; R and T change it in steps of 10, with a floor of
    /// 10.
    /// </summary>
    public float shootDistance = 100f;
    /// <summary>
    /// Number of pellets cast per shotgun shot, each with its own random spread.
    /// </summary>
    public int shotgunBulletsCount = 5;
    /// <summary>
    /// Half-width of the shotgun spread, given as a sideways offset against a forward length of 1
    /// in camera space rather than in degrees; 0.025 allows at most about 1.4 degrees off-axis on
    /// each axis.
    /// </summary>
    [Range(0f, 0.05f)]
    public float coneAngle = 0.025f;

    /// <summary>
    /// Mode used by the left button; F cycles it, and Update uses it to choose which fireRates
    /// entry gates firing.
    /// </summary>
    public FireType fireType;
    /// <summary>
    /// Passed to each DRCS query as its wall-piercing switch; C flips it.
    /// </summary>
    public bool passTroughWalls;

    /// <summary>
    /// Index 0 gates single, piercing and projectile fire, and index 1 gates both shotgun modes,
    /// each as a normalizedTime fraction of the current animator state. Index 2 is the grenade
    /// cooldown in seconds. The array must hold at least three entries, and Range limits each
    /// element to between 0 and 1.
    /// </summary>
    [Range(0f, 1f)]
    public float[] fireRates;

    //Projectiles
    public Transform bulletPos;
    /// <summary>
    /// Bullet prefab spawned at bulletPos in Projectile mode and set up with bulletRadius and
    /// bulletSpeed.
    /// </summary>
    public Projectile bulletProjectile;
    public float bulletRadius;
    public float bulletSpeed;
    public Transform grenadePos;
    /// <summary>
    /// Grenade prefab spawned at grenadePos on a middle click, whatever fireType is.
    /// </summary>
    public Projectile grenadeProjectile;
    public float grenadeRadius;
    public float grenadeSpeed;

    //Audio
    public AudioSource autogunSource;
    /// <summary>
    /// shotgunSource restarts on every shotgun shot; autogunSource keeps playing while the left
    /// button is held and stops on release.
    /// </summary>
    public AudioSource shotgunSource;

    //Stickers
    public List<DRCSticker> stickObjects = new List<DRCSticker>();

    //Particles
    public GameObject hitPS;
    /// <summary>
    /// hitPS spawns where a ray meets a plain collider; bloodPS spawns where a single or piercing
    /// ray meets a skinned mesh. Both keep their prefab rotation rather than following the surface
    /// normal.
    /// </summary>
    public GameObject bloodPS;

    private Camera cam;
    /// <summary>
    /// Layer 0 of this Animator both paces firing and receives the "speed" parameter.
    /// </summary>
    private Animator anim;
    /// <summary>
    /// Flipped only when a ZOOM coroutine finishes its loop.
    /// </summary>
    private bool zoomed;
    private AnimatorStateInfo animStateInfo;
    /// <summary>
    /// Time.time of the last projectile or grenade shot; a grenade waits fireRates[2] seconds after
    /// either one.
    /// </summary>
    private float shootTime;

    //Cache
    private GameObject settingMenu;
    /// <summary>
    /// Scene objects looked up once by name in Awake; each may be missing, and settingMenu, dbgTime
    /// and crosshair are checked for null before use.
    /// </summary>
    private GameObject dbgTime;
    private GameObject crosshair;
    private UIManager uiManager;

    /// <summary>
    /// Caches components and scene objects before the first Update; shotgun rays start from this
    /// child camera, not from this object's own transform.
    /// </summary>
    void Awake()
    {
        cam = GetComponentInChildren<Camera>();
        anim = GetComponent<Animator>();
        settingMenu = GameObject.Find("PanelSideMenu");
        crosshair = GameObject.Find("Crosshair");
        dbgTime = GameObject.Find("DebugTimeConsole");
        uiManager = FindObjectOfType<UIManager>();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (lockCursor)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        // Read before the input checks so that both fire-rate tests below use this frame's state.
        animStateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // The speed parameter is fed only while an enabled CharacterController is present, using
        // the magnitude of its velocity.
        if (GetComponent<CharacterController>() && GetComponent<CharacterController>().enabled == true)
        {
            anim.SetFloat("speed", GetComponent<CharacterController>().velocity.magnitude);
        }

        // A zero-length CrossFade restarts "Fire", so normalizedTime starts again from 0 and the
        // next shot waits until the clip passes the fireRates fraction. For example, with
        // fireRates[0] at 0.3, a held trigger fires again once 30 percent of the clip has played.
        if (Input.GetMouseButton(0))
        {
            if (fireType == FireType.Shotgun || fireType == FireType.ShotgunAll)
            {
                if (animStateInfo.normalizedTime >= fireRates[1])
                {
                    anim.CrossFade("Fire", 0f);
                    shotgunSource.Play();
                    Fire();
                }
            }
            else if (animStateInfo.normalizedTime >= fireRates[0])
            {
                anim.CrossFade("Fire", 0f);
                // Started only when it is not already playing, so a held trigger gives one
                // continuous sound instead of restarting it every shot.
                if (!autogunSource.isPlaying)
                    autogunSource.Play();

                Fire();
            }
        }


        else if (Input.GetMouseButtonDown(1))
        {
            // Right and middle clicks sit in the same else-if chain as the held left button, so
            // they are ignored while firing.
            StartCoroutine("ZOOM");
        }

        else if (Input.GetMouseButtonDown(2))
        {
            // The cooldown compares Time.time with shootTime, which Projectile mode also sets, so
            // a projectile shot also delays the next grenade.
            if (Time.time > shootTime + fireRates[2])
            {
                anim.CrossFade("Fire", 0f);
                shootTime = Time.time;
                Projectile projectileInstance = Instantiate(grenadeProjectile, grenadePos.position, grenadePos.rotation);
                projectileInstance.Init(grenadeRadius, grenadeSpeed, true, true, ProjectileType.grenade);
            }
        }

        // Releasing the button ends the autogun sound; the shotgun sound plays once per shot and
        // is left alone.
        if (Input.GetMouseButtonUp(0))
        {
            if (autogunSource.isPlaying)
                autogunSource.Stop();
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            SwitchFireType();
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            TogglePassTroughWalls();
        }

        // R lengthens the range by 10 and T shortens it by 10.
        if (Input.GetKeyDown(KeyCode.R))
        {
            ChangeShootingDistane(10);
        }
        else if (Input.GetKeyDown(KeyCode.T))
        {
            ChangeShootingDistane(-10);
        }

        // Toggles the side menu by reading the "visible" bool on its Animator and writing back the
        // opposite.
        if (Input.GetKeyDown(KeyCode.M) && settingMenu)
            settingMenu.GetComponent<Animator>().SetBool("visible", !settingMenu.GetComponent<Animator>().GetBool("visible"));

        // Flips the static DRCS.UseMT setting and refreshes its badge; this key needs a UIManager
        // in the scene.
        if (Input.GetKeyDown(KeyCode.P))
        {
            DRCS.UseMT = !DRCS.UseMT;
            uiManager.PrintMT();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Application.Quit has no effect inside the Editor.
            Application.Quit();
        }

    }

    /// <summary>
    /// Casts a plain Unity physics ray and logs data for the first collider within shootDistance.
    /// P0 is the origin and P1 is passed as the Ray direction; DRCS is not involved.
    /// </summary>
    private void PhysicsRayCast()
    {
        RaycastHit hit;
        DRCRay drcRay = DRCRay.RayCastMainCam();
        Ray ray = new Ray(drcRay.P0, drcRay.P1);
        if (Physics.Raycast(ray, out hit, shootDistance))
        {
            Debug.Log("Name: " + hit.collider.name);
            Debug.Log("Hit Pnt: " + hit.point);
            Debug.Log("Normal: " + hit.normal);
            Debug.Log("Distance: " + hit.distance);
            Debug.Log("BaryCoors: " + hit.barycentricCoordinate);
            Debug.Log("Texture Coord: " + hit.textureCoord);
            Debug.Log("Tr index: " + hit.triangleIndex);
        }

    }

    /// <summary>
    /// Builds one pellet ray from random x and y offsets in [-coneAngle, coneAngle] with forward 1,
    /// turned into world space by the camera. With draws of 0.02 and -0.01, the local direction
    /// (0.02, -0.01, 1) points about 1.1 degrees right and 0.6 degrees down.
    /// </summary>
    private DRCRay ShotGunRay()
    {
        float randDirRight = Random.Range(-coneAngle, coneAngle);
        float randDirUp = Random.Range(-coneAngle, coneAngle);

        return new DRCRay(
          cam.transform.position,
          cam.transform.TransformDirection(new Vector3(randDirRight, randDirUp, 1.0f)));
    }

    /// <summary>
    /// Runs one shot for the current fireType. Every ray mode treats its hits the same way:
    /// collider hits get an impact effect, mesh hits get debug marks and color, and skinned hits
    /// also get stickers and a bone lookup. The modes differ in how many rays they cast and how the
    /// panel is filled.
    /// </summary>
    private void Fire()
    {
        // MuzzleShow goes to this object and all its children; DontRequireReceiver keeps it silent
        // when none handles it.
        BroadcastMessage("MuzzleShow", SendMessageOptions.DontRequireReceiver);

        switch (fireType)
        {
            // Raycast option returns at most one hit point
            case FireType.RayCast:                
                // Real time is used instead of game time, so the measured query cost does not
                // depend on timeScale.
                float time = Time.realtimeSinceStartup;

                // A fresh record is filled by RayCast through ref; a miss is detected below by
                // hitObject still being null.
                DRCHitInfo hitInfo = new DRCHitInfo();

                if (useGroupsIDs)
                    DRCS.RayCast(DRCRay.RayCastMainCam(), shootDistance, ref hitInfo, passTroughWalls, groupsIDs);
                else
                    DRCS.RayCast(DRCRay.RayCastMainCam(), shootDistance, ref hitInfo, passTroughWalls);                    

                if (hitInfo.hitObject != null)
                {
                    // Collider hits only get the impact particle; mesh hits are split into skinned
                    // and rigid.
                    if (hitInfo.hitObjectType != ObjectType.Collider)
                    {
                        if (hitInfo.hitObjectType == ObjectType.SkinnedMesh)
                        {
                            // Damage the hitted object
                            if (hitInfo.hitObject)
                                hitInfo.hitObject.SendMessage("ApplyDamage", hitInfo, SendMessageOptions.DontRequireReceiver);

                            // A hit whose drcTag is "head" gets "Kill" in addition to
                            // "ApplyDamage".
                            if (hitInfo.drcTag == "head")
                                hitInfo.hitObject.SendMessage("Kill", SendMessageOptions.DontRequireReceiver);

                            if (spawnBloodParticles)
                            {
                                if (bloodPS)
                                {
                                    Instantiate(bloodPS, hitInfo.hitPoint, bloodPS.transform.rotation);
                                }
                            }

                            if (createDebugSphere)
                            {
                                DRCD.CreateSphere(hitInfo.hitPoint, 0.05f, "HitPoint");
                            }

                            if (drawHitNormal)
                            {
                                Debug.DrawRay(hitInfo.hitPoint, hitInfo.hitNormal, Color.red, 5.0f);
                            }

                            if (changeObjectsColor && hitInfo.hitObjectRenderer)
                            {
                                hitInfo.hitObjectRenderer.material.color = new Color(Random.value, Random.value, Random.value);
                            }


                            // The object hit has a DRCMesh script attached
                            if (createStickObject && (hitInfo.drcmObject as DRCMesh).CanStickObjectToMesh())
                            {
                                // Integer Random.Range excludes its upper bound, so the index
                                // stays inside stickObjects, but the list must not be empty when
                                // createStickObject is on.
                                DRCSticker stickObjectInstance = Instantiate(stickObjects[Random.Range(0, stickObjects.Count)], hitInfo.hitPoint, Quaternion.Euler(hitInfo.hitNormal));
                                // Binds the sticker to the hit triangle by index and barycentric
                                // weights, together with the camera's forward vector.
                                stickObjectInstance.Load(hitInfo.drcmObject as DRCMesh, hitInfo.triangleIndex, hitInfo.barycentricCoordinate, cam.transform.forward);
                            }
                            // Bone lookup uses the DRCMesh component on the hit object;
                            // GetClosestBone does nothing when that component is absent.
                            GetClosestBone(hitInfo.hitObject.GetComponent<DRCMesh>(), hitInfo.triangleIndex, hitInfo.barycentricCoordinate);

                        }
                        else if (hitInfo.hitObjectType == ObjectType.RigidMesh)
                        {
                            // Damage the hitted object
                            if (hitInfo.hitObject)
                                hitInfo.hitObject.SendMessage("ApplyDamage", hitInfo, SendMessageOptions.DontRequireReceiver);

                            if (createDebugSphere)
                            {
                                DRCD.CreateSphere(hitInfo.hitPoint, 0.05f, "HitPoint");
                            }

                            if (drawHitNormal)
                            {
                                Debug.DrawRay(hitInfo.hitPoint, hitInfo.hitNormal, Color.red, 5.0f);
                            }

                            if (changeObjectsColor && hitInfo.hitObjectRenderer)
                            {
                                hitInfo.hitObjectRenderer.material.color = new Color(Random.value, Random.value, Random.value);
                            }


                        }
                    }
                    else
                    {
                        if (hitPS)
                        {
                            Instantiate(hitPS, hitInfo.hitPoint, hitPS.transform.rotation);
                        }

                    }

                    // The panel shows this hit's fields; the miss branch below clears them
                    // instead.
                    if (uiManager)
                    {
                        uiManager.PrintHitsInformation(hitInfo);
                    }
                }
                else
                {
                    if (uiManager)
                    {
                        uiManager.ResetConsole();
                    }
                }

                // Shows the real seconds spent on the query and on all the hit handling above.
                if (dbgTime)
                    dbgTime.GetComponent<Text>().text = (Time.realtimeSinceStartup - time).ToString();
                break;

            case FireType.RayCastAll:
                time = Time.realtimeSinceStartup;

                // Starts empty so that a query with no hits leaves Length at 0 and reaches the
                // reset branch.
                DRCHitInfo[] hits = new DRCHitInfo[0];

                if (useGroupsIDs)
                    DRCS.RayCastAll(DRCRay.RayCastMainCam(), shootDistance, ref hits, passTroughWalls, groupsIDs);
                else
                    DRCS.RayCastAll(DRCRay.RayCastMainCam(), shootDistance, ref hits, passTroughWalls);

                if (hits.Length > 0)
                {
                    // Hits are handled in the order DRCS returns them, each with the same per-type
                    // handling as the single ray.
                    foreach (DRCHitInfo hit in hits)
                    {
                        if (hit.hitObjectType != ObjectType.Collider)
                        {
                            if (hit.hitObjectType == ObjectType.SkinnedMesh)
                            {
                                // Damage the hitted object
                                if (hit.hitObject != null)
                                    hit.hitObject.SendMessage("ApplyDamage", hit, SendMessageOptions.DontRequireReceiver);

                                if (hit.drcTag == "head")
                                    hit.hitObject.SendMessage("Kill", SendMessageOptions.DontRequireReceiver);

                                if (spawnBloodParticles)
                                {
                                    if (bloodPS)
                                    {
                                        Instantiate(bloodPS, hit.hitPoint, bloodPS.transform.rotation);
                                    }
                                }

                                if (createDebugSphere)
                                {
                                    DRCD.CreateSphere(hit.hitPoint, 0.05f, "HitPoint");
                                }

                                if (drawHitNormal)
                                {
                                    Debug.DrawRay(hit.hitPoint, hit.hitNormal, Color.red, 5.0f);
                                }

                                if (changeObjectsColor && hit.hitObjectRenderer)
                                {
                                    hit.hitObjectRenderer.material.color = new Color(Random.value, Random.value, Random.value);
                                }


                                // The object hit has a DRCMesh script attached
                                if (createStickObject && (hit.drcmObject as DRCMesh).CanStickObjectToMesh())
                                {
                                    DRCSticker stickObjectInstance = Instantiate(stickObjects[Random.Range(0, stickObjects.Count)], hit.hitPoint, Quaternion.Euler(hit.hitNormal));
                                    stickObjectInstance.Load(hit.drcmObject as DRCMesh, hit.triangleIndex, hit.barycentricCoordinate, cam.transform.forward);

                                }
                                GetClosestBone(hit.hitObject.GetComponent<DRCMesh>(), hit.triangleIndex, hit.barycentricCoordinate);
                            }
                            else if (hit.hitObjectType == ObjectType.RigidMesh)
                            {
                                // Damage the hitted object
                                if (hit.hitObject)
                                    hit.hitObject.SendMessage("ApplyDamage", hit, SendMessageOptions.DontRequireReceiver);

                                if (createDebugSphere)
                                {
                                    DRCD.CreateSphere(hit.hitPoint, 0.05f, "HitPoint");
                                }

                                if (drawHitNormal)
                                {
                                    Debug.DrawRay(hit.hitPoint, hit.hitNormal, Color.red, 5.0f);
                                }

                                if (changeObjectsColor && hit.hitObjectRenderer)
                                {
                                    hit.hitObjectRenderer.material.color = new Color(Random.value, Random.value, Random.value);
                                }


                            }
                        }
                        else
                        {
                            if (hitPS)
                            {
                                Instantiate(hitPS, hit.hitPoint, hitPS.transform.rotation);
                            }

                        }
                    }

                    // The whole array goes to the panel, which shows full details for the first
                    // hit and a list of up to ten names.
                    if (uiManager)
                        uiManager.PrintHitsInformation(hits);

                }

                else
                {
                    if (uiManager)
                        uiManager.ResetConsole();
                }
                if (dbgTime)
                    dbgTime.GetComponent<Text>().text = (Time.realtimeSinceStartup - time).ToString();
                break;


            case FireType.Shotgun:
                time = Time.realtimeSinceStartup;

                // The name list is cleared once per shot, so the pellet hits appended below build
                // a fresh list.
                if (uiManager)
                {
                    uiManager.ResetHitsList();
                }
                

                // One record is reused for all pellets; clearing it before each cast stops a
                // missing pellet from reporting the previous pellet's hit.
                DRCHitInfo info = new DRCHitInfo();

                for (int i = 0; i < shotgunBulletsCount; ++i)
                {
                    info.Clear();

                    if (useGroupsIDs)
                        DRCS.RayCast(ShotGunRay(), shootDistance, ref info, passTroughWalls, groupsIDs);
                    else
                        DRCS.RayCast(ShotGunRay(), shootDistance, ref info, passTroughWalls);

                    // A pellet counts as a hit only when hitDistance is below float.MaxValue.
                    if (info.hitDistance < float.MaxValue)
                    {
                        if (info.hitObjectType != ObjectType.Collider)
                        {
                            if (info.hitObjectType == ObjectType.SkinnedMesh)
                            {

                                if (createDebugSphere)
                                {
                                    DRCD.CreateSphere(info.hitPoint, 0.05f, "HitPoint");
                                }

                                if (drawHitNormal)
                                {
                                    Debug.DrawRay(info.hitPoint, info.hitNormal, Color.red, 5.0f);
                                }

                                if (changeObjectsColor && info.hitObjectRenderer)
                                {
                                    info.hitObjectRenderer.material.color = new Color(Random.value, Random.value, Random.value);
                                }

                                // The object hit has a DRCMesh script attached
                                if (createStickObject && (info.drcmObject as DRCMesh).CanStickObjectToMesh())
                                {
                                    DRCSticker stickObjectInstance = Instantiate(stickObjects[Random.Range(0, stickObjects.Count)], info.hitPoint, Quaternion.Euler(info.hitNormal));
                                    stickObjectInstance.Load(info.drcmObject as DRCMesh, info.triangleIndex, info.barycentricCoordinate, cam.transform.forward);
                                }
                                GetClosestBone(info.hitObject.GetComponent<DRCMesh>(), info.triangleIndex, info.barycentricCoordinate);

                            }
                            else if (info.hitObjectType == ObjectType.RigidMesh)
                            {
                                // Damage the hitted object
                                if (info.hitObject)
                                    info.hitObject.SendMessage("ApplyDamage", info, SendMessageOptions.DontRequireReceiver);

                                if (createDebugSphere)
                                {
                                    DRCD.CreateSphere(info.hitPoint, 0.05f, "HitPoint");
                                }

                                if (drawHitNormal)
                                {
                                    Debug.DrawRay(info.hitPoint, info.hitNormal, Color.red, 5.0f);
                                }

                                if (changeObjectsColor && info.hitObjectRenderer)
                                {
                                    info.hitObjectRenderer.material.color = new Color(Random.value, Random.value, Random.value);
                                }


                            }
                        }
                        else
                        {
                            if (hitPS)
                            {
                                Instantiate(hitPS, info.hitPoint, hitPS.transform.rotation);
                            }

                        }
                        // Each pellet hit adds one line, so a five-pellet shot that hits three
                        // times lists three names.
                        if (uiManager)
                        {
                            uiManager.UpdateHitList(info);
                        }
                    }
                    

                }

                // ResetConsole clears the detail labels and the bone name but not the name list,
                // so after a shotgun shot the panel keeps only the list built above.
                if (uiManager)
                    uiManager.ResetConsole();
                if (dbgTime)
                    dbgTime.GetComponent<Text>().text = (Time.realtimeSinceStartup - time).ToString();
                break;

            case FireType.ShotgunAll:
                time = Time.realtimeSinceStartup;

                if (uiManager)
                {
                    uiManager.ResetHitsList();
                }

                for (int i = 0; i < shotgunBulletsCount; ++i)
                {


                    // A new empty array for each pellet, filled by RayCastAll with every object
                    // that pellet passes through.
                    DRCHitInfo[] pelletHits = new DRCHitInfo[0];

                    if (useGroupsIDs)
                        DRCS.RayCastAll(ShotGunRay(), shootDistance, ref pelletHits, passTroughWalls, groupsIDs);
                    else
                        DRCS.RayCastAll(ShotGunRay(), shootDistance, ref pelletHits, passTroughWalls);

                    {
                        // Every hit from every pellet is handled and listed; five pellets that
                        // each pierce two objects add ten lines.
                        foreach (DRCHitInfo shotInfo in pelletHits)
                        {
                            if (shotInfo.hitDistance < float.MaxValue)
                            {
                                if (shotInfo.hitObjectType != ObjectType.Collider)
                                {
                                    if (shotInfo.hitObjectType == ObjectType.SkinnedMesh)
                                    {
                                        if (createDebugSphere)
                                        {
                                            DRCD.CreateSphere(shotInfo.hitPoint, 0.05f, "HitPoint");
                                        }

                                        if (drawHitNormal)
                                        {
                                            Debug.DrawRay(shotInfo.hitPoint, shotInfo.hitNormal, Color.red, 5.0f);
                                        }

                                        if (changeObjectsColor && shotInfo.hitObjectRenderer)
                                        {
                                            shotInfo.hitObjectRenderer.material.color = new Color(Random.value, Random.value, Random.value);
                                        }

                                        // The object hit has a DRCMesh script attached
                                        if (createStickObject && (shotInfo.drcmObject as DRCMesh).CanStickObjectToMesh())
                                        {
                                            DRCSticker stickObjectInstance = Instantiate(stickObjects[Random.Range(0, stickObjects.Count)], shotInfo.hitPoint, Quaternion.Euler(shotInfo.hitNormal));
                                            stickObjectInstance.Load(shotInfo.drcmObject as DRCMesh, shotInfo.triangleIndex, shotInfo.barycentricCoordinate, cam.transform.forward);
                                        }

                                        GetClosestBone(shotInfo.hitObject.GetComponent<DRCMesh>(), shotInfo.triangleIndex, shotInfo.barycentricCoordinate);
                                    }
                                    else if (shotInfo.hitObjectType == ObjectType.RigidMesh)
                                    {
                                        // Damage the hitted object
                                        if (shotInfo.hitObject)
                                            shotInfo.hitObject.SendMessage("ApplyDamage", shotInfo, SendMessageOptions.DontRequireReceiver);

                                        if (createDebugSphere)
                                        {
                                            DRCD.CreateSphere(shotInfo.hitPoint, 0.05f, "HitPoint");
                                        }

                                        if (drawHitNormal)
                                        {
                                            Debug.DrawRay(shotInfo.hitPoint, shotInfo.hitNormal, Color.red, 5.0f);
                                        }

                                        if (changeObjectsColor && shotInfo.hitObjectRenderer)
                                        {
                                            shotInfo.hitObjectRenderer.material.color = new Color(Random.value, Random.value, Random.value);
                                        }


                                    }
                                }
                                else
                                {
                                    if (hitPS)
                                    {
                                        Instantiate(hitPS, shotInfo.hitPoint, hitPS.transform.rotation);
                                    }

                                }
                                if (uiManager)
                                {
                                    uiManager.UpdateHitList(shotInfo);
                                }
                            }

                        }

                    }
                }

                if (uiManager)
                    uiManager.ResetConsole();
                if (dbgTime)
                    dbgTime.GetComponent<Text>().text = (Time.realtimeSinceStartup - time).ToString();
                break;

            case FireType.Projectile:
                // Spawns a moving bullet instead of casting a ray, and stamps shootTime so the
                // grenade cooldown also counts from this shot.
                shootTime = Time.time;
                Projectile projectileInstance = Instantiate(bulletProjectile, bulletPos.position, bulletPos.rotation);
                // Set up like the grenade on middle click, except for the fourth argument and the
                // projectile type.
                projectileInstance.Init(bulletRadius, bulletSpeed, true, false, ProjectileType.bullet);
                break;

        }
    }

    /// <summary>
    /// Moves the field of view by 100 degrees per second toward 30 when not zoomed, or toward 60
    /// when zoomed. Going from 60 to 30 takes about 0.3 seconds, and the last step can end slightly
    /// past the target, since the loop only stops once the limit is crossed.
    /// </summary>
    private IEnumerator ZOOM()
    {
        if (!zoomed)
        {
            while (cam.fieldOfView > 30)
            {
                cam.fieldOfView -= 100 * Time.deltaTime;
                // Yields once per frame, so each step uses that frame's deltaTime.
                yield return true;
            }
            zoomed = true;
        }
        else
        {
            while (cam.fieldOfView < 60)
            {
                cam.fieldOfView += 100 * Time.deltaTime;
                yield return true;
            }
            zoomed = false;
        }
    }

    /// <summary>
    /// Cycles RayCast, RayCastAll, Shotgun, ShotgunAll, Projectile and back to RayCast; the
    /// crosshair is hidden only in Projectile mode.
    /// </summary>
    private void SwitchFireType()
    {
        if (fireType == FireType.RayCast)
        {
            fireType = FireType.RayCastAll;
            if (crosshair)
                crosshair.SetActive(true);
        }
        else if (fireType == FireType.RayCastAll)
        {
            fireType = FireType.Shotgun;
            if (crosshair)
                crosshair.SetActive(true);
        }
        else if (fireType == FireType.Shotgun)
        {
            fireType = FireType.ShotgunAll;
            if (crosshair)
                crosshair.SetActive(true);
        }
        else if (fireType == FireType.ShotgunAll)
        {
            fireType = FireType.Projectile;
            if (crosshair)
                crosshair.SetActive(false);
        }
        else if (fireType == FireType.Projectile)
        {
            fireType = FireType.RayCast;
            if (crosshair)
                crosshair.SetActive(true);
        }

        // The label is looked up by name on every switch and shows the enum member's name.
        GameObject fireTypeTextObj = GameObject.Find("FireType");
        if (fireTypeTextObj)
            fireTypeTextObj.GetComponent<Text>().text = fireType.ToString();
    }

    /// <summary>
    /// Flips piercing for all later queries and shows "Yes" or "No" on the PassingWalls label if it
    /// exists.
    /// </summary>
    private void TogglePassTroughWalls()
    {
        passTroughWalls = !passTroughWalls;

        GameObject passingWallsTextObj = GameObject.Find("PassingWalls");
        if (passingWallsTextObj)
            passingWallsTextObj.GetComponent<Text>().text = passTroughWalls ? "Yes" : "No";
    }

    /// <summary>
    /// Adds t and clamps the result to at least 10: 15 with -10 gives 5, which becomes 10, and 10
    /// with +10 gives 20. A value already below 10 stays unchanged, though the label is still
    /// refreshed.
    /// </summary>
    private void ChangeShootingDistane(int t)
    {
        if (shootDistance >= 10)
        {
            shootDistance += t;
            if (shootDistance < 10)
                shootDistance = 10;
        }

        GameObject raycastDistanceTextObj = GameObject.Find("RaycastDistance");
        if (raycastDistanceTextObj)
            raycastDistanceTextObj.GetComponent<Text>().text = shootDistance.ToString();
    }

    /// <summary>
    /// Reports the bone nearest a skinned hit on the panel; skinnedObject is null when the hit
    /// object has no DRCMesh, and then nothing happens.
    /// </summary>
    public void GetClosestBone(DRCMesh skinnedObject, int triangleIndex, Vector3 barycentricCoordinate)
    {
        if (skinnedObject)
        {
            Transform bone;
            // bone is used only when the call returns true.
            if (skinnedObject.GetClosestBone(triangleIndex, barycentricCoordinate, out bone))
            {
                if (uiManager)
                {
                    uiManager.PrintClosestBoneName(bone.name);
                }

            }
            else
            {
                // A failed lookup is only logged; the panel keeps its previous bone text.
                Debug.Log("The bones are not available. Could not get it's name.");
            }

        }
    }
}
