/*
 * Keeps a static registry of DRCM objects and answers ray, sphere-sweep, sphere-overlap and
 * box-overlap queries against every registered object, optionally limited to objects whose
 * DRCGroupID is in a given list. The first DRCS to wake becomes the shared instance whose mask,
 * cachingRays and useMT settings every static query reads, so queries must not run before some
 * DRCS Awake has completed. When UseMT is set, ray and sphere queries run in three passes: a
 * preprocess pass on the calling thread, then each object that still has ToProcess set goes to the
 * thread pool in batches of at most 32 while the caller blocks, then a postprocess pass gathers
 * the results. Ray queries also run one Physics.Raycast against ordinary colliders, both to cut
 * off mesh hits behind a blocking collider and to report that collider, and can store each result
 * in a per-frame cache that a coroutine empties at the end of every frame. Tag strings come from a
 * Resources text file, one per line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

/// <summary>
/// This is the core of the DRC System. This class contains a list with all DRCM objects in the scene and it is
/// implementing all major functionality. The methods of the component are exposing the raycasting queries, the
/// sphere casting queries, the overlap sphere queries and the overlap box queries. The component also stores some extra
/// informations which is present in all these cast queries.
/// </summary>
[System.Serializable]
public class DRCS : MonoBehaviour
{
    /// <summary>
    /// Becomes true in the first DRCS Awake and is never reset, so it only tells Add that a DRCS
    /// has woken at some point. A DRCM that registers before that gets a warning and is not added,
    /// which makes the script execution order between DRCS and DRCM matter.
    /// </summary>
    private static bool addedInTheScene;
    /// <summary>
    ///The static list which holds all DRCM objects at all time.
    /// </summary>
	public static List<DRCM> DRCSObjects = new List<DRCM>();

    /// <summary>
    /// Backing field of UseMT, always read through the shared instance, so only the first DRCS's
    /// value takes effect.
    /// </summary>
    [SerializeField]
    private bool useMT;
    /// <summary>
    /// Read only through instance, so the value on any later DRCS has no effect. Start reads it
    /// once to decide whether to launch ClearCache, and that coroutine is the only code that
    /// empties the cache.
    /// </summary>
    [Tooltip("If enabled, all the rays casted at runtime will be cached for the current frame. This is useful is " +
        "you have more that one system which is casting absolutely the same ray in the scene. This prevents the " +
        "system from testing all potential objects for intersection more than once. \nNOTE: DON'T CHANGE AT RUNTIME")]
    public bool cachingRays;

    /// <summary>
    /// Set in Awake to the first DRCS that finds no live instance. Every static query reads mask,
    /// cachingRays and useMT through it, so calling a query, LayerMask or UseMT while it is null
    /// throws a NullReferenceException.
    /// </summary>
    private static DRCS instance;
    /// <summary>
    /// Tag names in file order; GetTag maps an int id to the entry at that position. The list is
    /// static and never cleared, so every DRCS Awake appends the file's lines again after the
    /// entries already there.
    /// </summary>
    private static List<string> tags = new List<string>();
    /// <summary>
    /// A single yield instruction shared by every ClearCache iteration, so no new one is allocated
    /// each frame.
    /// </summary>
    private static WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    /// <summary>
    /// Results of ray queries made since the last end of frame. Lookups scan it linearly, so with
    /// caching on each query costs one comparison per ray already cast this frame. An entry with
    /// null hitInfos records a ray that hit nothing.
    /// </summary>
    private static List<CachedObjects> cachedRaysSD = new List<CachedObjects>();
    /// <summary>
    /// Passed as the layer mask to the Physics.Raycast that every ray query runs. Colliders on
    /// layers left out here can neither block mesh hits nor be reported as hits.
    /// </summary>
    [Tooltip("We need to check if there is some collider e.g. wall in front of the objects which we need to " +
        "check for intersection. That's why the system does a Physics Raycast internaly. If you plan the objects" +
        "(Enemies etc.) to have a single capsule collider to prevent penetration with the player's collider, the " +
        "Physics Raycast will detect them. We don't want this to happen. Best practice is to create a custom " +
        "layer for the objects (e.g. Enemies) and uncheck this layer in the mask. This way enemies " +
        "colliders will be ignored by the Physics.Raycast-ing.")]
    public LayerMask mask = new LayerMask();

    private void Awake()
    {
        // Uses Unity's overloaded bool test, which is false for a null or destroyed object. After
        // the owning scene unloads, a DRCS in a newly loaded scene can take over. While the first
        // instance is alive, the settings of later instances are ignored.
        if (!instance)
        {
            instance = this;
        }

        // Runs on every DRCS, not only on the one chosen as instance; each reloads the tags.
        InitTags();

        if (!addedInTheScene)
        {
            addedInTheScene = true;
        }
    }

    private void Start()
    {
        // Reads the shared instance's flag only here. The coroutine belongs to this component's
        // GameObject, and Unity stops it if that object is deactivated or destroyed. After that
        // nothing empties cachedRaysSD.
        if (instance.cachingRays)
        {
            // Started by name, so renaming ClearCache means changing this string as well; the
            // compiler does not check it.
            StartCoroutine("ClearCache");
        }
    }

    void InitTags()
    {
        // Loads the text asset named DRCSTagsTXT from any Resources folder. If it is absent, the
        // tag list stays as it was, and GetTag throws for any id past its end.
        TextAsset textAsset = Resources.Load("DRCSTagsTXT") as TextAsset;

        if (!textAsset)
        {
            Debug.Log("DRCS.EXCEPTION: \"tagsTXT\" file is missing!");
            return;
        }

        tags.Clear();
        char[] _txt = textAsset.text.ToCharArray();
        string temp = string.Empty;

        // Splits on '\n' only. A file saved with Windows line endings therefore leaves a trailing
        // '\r' on every tag except the last, and that character is part of the string GetTag
        // returns.
        foreach (char t in _txt)
        {
            if (t != '\n')
            {
                temp += t;
            }
            else
            {
                // Each newline closes the current tag, so two newlines in a row add an empty tag.
                tags.Add(temp);
                temp = string.Empty;
            }
        }

        // Adds whatever follows the last newline, so the final line is kept even without a
        // trailing newline, and a file ending in a newline gets an empty last tag. Example:
        // "Head\nBody\n" gives ["Head", "Body", ""], with ids 0, 1 and 2.
        tags.Add(temp);
    }

    /// <summary>
    /// Adds a specific DRCM to the "DRCSObjects" list. This replaces the manual process for adding DRCM
    /// object. The system handles all the work by itself. Usually called from the DRCM component.
    /// </summary>
    /// <param name="_object">The object which we want to add to the DRCSObjects list.</param>
    public static void Add(DRCM _object)
    {
        // Only the flag is checked and duplicates are not filtered, so adding an object twice
        // makes every query test it twice and report its hits twice.
        if (addedInTheScene)
            DRCSObjects.Add(_object);
        else
            Debug.Log("DRCS.WARNING: THE \"DRCS\" MANAGER IS NOT ADDED TO THE SCENE!");
    }
    /// <summary>
    /// Removes a specific DRCM from the "DRCSObjects". This replaces the manual process for removing DRCM
    /// object. The system handles all the work by itself. Usually called from the DRCM component.
    /// </summary>
    /// <param name="_object">The object which we want to remove from the "DRCSObjects" list.</param>
    public static void Remove(DRCM _object)
    {
        // Scans from the front and stops at the first match, removing one occurrence. An object
        // that is not registered is ignored without a message. RemoveAt shifts later entries down
        // by one, so it must not happen while a multithreaded query holds indices into the list.
        for (int i = 0; i < DRCSObjects.Count; i++)
        {
            if (DRCSObjects[i] == _object)
            {
                DRCSObjects.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// The layermask which the system is uses when executing Physics.Raycast
    /// </summary>
    public static LayerMask LayerMask
    {
        // Both accessors go through instance, so they throw a NullReferenceException before any
        // DRCS has woken. A new value applies to every later ray query, whichever DRCS or caller
        // set it.
        get { return instance.mask; }
        set { instance.mask = value; }
    }

    IEnumerator ClearCache()
    {
        // Loops until the component's coroutines stop. WaitForEndOfFrame resumes after the frame
        // is rendered, so a cached result lives from the query that stored it until the end of
        // that frame, and the same query in the next frame is computed again.
        while (true)
        {
            yield return waitForEndOfFrame;

            if (cachedRaysSD.Count > 0)
            {
                cachedRaysSD.Clear();
            }
        }
    }

    /// <summary>
    /// This is the method which you use when you need to check if the ray hits a skinned or rigid object and what is 
    /// the hit information. This is the same method as "RayCast" in the Physics static class. 
    /// </summary>
    /// <param name="ray">The ray which will be tested for intersection with all objects in the scene.</param>
    /// <param name="distance">The distance of the ray. Note that this is the max distance. This means that the hit
    /// object might be much closer than the current distance.</param>
    /// <param name="hitInfo">This is the information of all objects hit.</param>
    /// <param name="ignoreColliders">If Enabled, the system will cast the ray without testing for colliders in the 
    /// path of the ray. If disabled, if the ray hits a collider in the scene, the system abort the extended raycasting 
    /// because the collider is closer and there is no point in continuing the test.</param>
    /// <returns>True if hit some skinned or rigid object.</returns>
    public static bool RayCast(DRCRay ray, float distance, ref DRCHitInfo hitInfo, bool ignoreColliders)
    {
        // Only exactly zero is rejected; a negative distance is passed on to RayCastAll and then
        // to Physics.Raycast.
        if (distance == 0)
        {
            Debug.Log("DRCS.WARNING: USE DISTANCES GREATER THAN ZERO.");
            return false;
        }
        else
        {
            // Starts as an empty array so that the Length check below is false when RayCastAll
            // returns early or finds nothing and leaves the reference unchanged.
            DRCHitInfo[] hitInfos= new DRCHitInfo[0];
            RayCastAll(ray, distance, ref hitInfos, ignoreColliders);

            if (hitInfos.Length > 0)
            {
                // hitInfos[0] is the nearest tracked-mesh hit when there is one, because
                // RayCastAll sorts mesh hits and appends any collider entry after them. With
                // ignoreColliders true, this can be a mesh hit farther away than the collider.
                // When only a collider was hit, it is that collider entry. The result goes through
                // CopyTo rather than handing out the array element, which may also sit in the
                // frame cache.
                hitInfo = hitInfos[0].CopyTo();
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// This is the method which you use when you need to check if the ray hits a skinned or rigid object and what is 
    /// the hit information. This is the same method as "RayCast" in the Physics static class. 
    /// </summary>
    /// <param name="ray">The ray which will be tested for intersection with all objects in the scene.</param>
    /// <param name="distance">The distance of the ray. Note that this is the max distance. This means that the hit
    /// object might be much closer than the current distance.</param>
    /// <param name="hitInfo">This is the information of all objects hit.</param>
    /// <param name="ignoreColliders">If Enabled, the system will cast the ray without testing for colliders in the 
    /// path of the ray. If disabled, if the ray hits a collider in the scene, the system abort the extended raycasting 
    /// because the collider is closer and there is no point in continuing the test.</param>
    /// <param name="groups">The DRC groups which will get involved in the testing. The ray will be tested only for 
    /// the objects in the specific groups.</param>
    /// <returns>True if hit some skinned or rigid object.</returns>
    public static bool RayCast(DRCRay ray, float distance, ref DRCHitInfo hitInfo, bool ignoreColliders, string[] groups)
    {
        // Behaves like the ungrouped overload, except that only objects whose DRCGroupID is in
        // groups are tested, and cache entries are keyed on that list too.
        if (distance == 0)
        {
            Debug.Log("DRCS.WARNING: USE DISTANCES GREATER THAN ZERO.");
            return false;
        }
        else
        {
            DRCHitInfo[] hitInfos = new DRCHitInfo[0];
            RayCastAll(ray, distance, ref hitInfos, ignoreColliders, groups);

            if (hitInfos.Length > 0)
            {
                hitInfo = hitInfos[0].CopyTo();
                return true;
            }
            else
            {
                return false;
            }
        }
    }


    /// <summary>
    /// This is the method which you use when you need to check if the ray hits a skinned or rigid object and what is 
    /// the hit information. This is the same method as "RayCastAll" in the Physics static class. Note that this method 
    /// returns all the objects hit by the ray. If the ray hits several objects then the system will give you in the 
    /// hitInfos array all of the objects and the specific info which they share- hit point, texture coordinates, 
    /// barycentric coordinates etc. 
    /// </summary>
    /// <param name="ray">The ray which will be tested for intersection with all objects in the scene.</param>
    /// <param name="distance">The distance of the ray. Note that this is the max distance. This means that the hit
    /// object might be much closer than the current distance.</param>
    /// <param name="hitInfos">This is the information of all objects hit.</param>
    /// <param name="ignoreColliders">If Enabled, the system will cast the ray without testing for colliders in the 
    /// path of the ray. If disabled, if the ray hits a collider in the scene, the system abort the extended raycasting 
    /// because the collider is closer and there is no point in continuing the test.</param>
    /// <returns>True if hit some skinned or rigid object.</returns>
    public static bool RayCastAll(DRCRay ray, float distance, ref DRCHitInfo[] hitInfos, bool ignoreColliders)
    {
        // Uses the same zero-only check as RayCast. hitInfos is left untouched when the method
        // returns false here.
        if (distance == 0)
        {
            Debug.Log("DRCS.WARNING: USE DISTANCES GREATER THAN ZERO.");
            return false;
        }

        // A cached entry matches on DRCRay.Equals, the exact float distance and the
        // ignoreColliders flag, and only entries stored by ungrouped queries. On a match, the
        // Physics.Raycast and all mesh tests below are skipped, and the stored array itself is
        // assigned to hitInfos. All callers that repeat the ray within the frame therefore share
        // one array object.
        if (instance.cachingRays && cachedRaysSD.Count > 0)
        {
            foreach (CachedObjects ch in cachedRaysSD)
            {
                if (ch.ray.Equals(ray) && distance == ch.distance && ignoreColliders == ch.ignoreColliders && ch.groupdIDs == null)
                {
                    if (ch.hitInfos == null)
                    {
                        // A cached miss returns false without writing hitInfos, which is the same
                        // thing an uncached miss does to the caller's array.
                        return false;
                    }
                    else
                    {
                        hitInfos = ch.hitInfos;
                        return true;
                    }
                }
            }
        }

        RaycastHit pHit;
        // P0 is passed as the origin and P1 as the direction, limited to distance and filtered by
        // mask. The bool result is not used. A default RaycastHit has distance 0, so pHit.distance
        // > 0 serves as the hit test below, and a collider touched at exactly zero distance counts
        // as no hit.
        Physics.Raycast(ray.P0, ray.P1, out pHit, distance, instance.mask);

        // Captured before dispatch. The batch sizes and the postprocess loop use this count rather
        // than re-reading DRCSObjects.Count.
        int objectsCount = DRCSObjects.Count;
        // Reused for every object: each successful RayCast or PostProcessRCMT call leaves its
        // result in this variable, and that reference is what gets added to collectedInfo.
        DRCHitInfo hitInfo = null;
        List<DRCHitInfo> collectedInfo = new List<DRCHitInfo>();
       

        // SupportsMT always returns true, so UseMT alone picks the path. The three passes are
        // PreProcessRCMT on this thread, RayCastRCMT on pool threads, then PostProcessRCMT on this
        // thread. The dispatch and postprocess passes look at each object's ToProcess flag.
        if (UseMT && SupportsMT)
        {
            for (int i = 0; i < DRCSObjects.Count; i++)
            {
                try
                {
                    // Called for every registered object on the calling thread before any work is
                    // queued. Any exception, including one from a null entry, turns ToProcess off
                    // when the entry exists, so that object is skipped in both later passes.
                    DRCSObjects[i].PreProcessRCMT(ray, distance);
                }
                catch (System.Exception e)
                {
                    if (DRCSObjects[i] != null)
                    {
                        DRCSObjects[i].ToProcess = false;
                    }
                    Debug.LogError(e.Message);
                }
            }

            // Caps how many work items are queued before the calling thread waits.
            // WaitHandle.WaitAll accepts at most 64 handles, and each batch uses one handle per
            // object.
            const int maxThreads = 32;
            if (objectsCount <= maxThreads)
            {
                // One event per registry slot, indexed like DRCSObjects, so the worker for object
                // auxI signals slot auxI.
                ManualResetEvent[] resetEvents = new ManualResetEvent[objectsCount];
                for (int i = 0; i < objectsCount; i++)
                {
                    try
                    {
                        if (DRCSObjects[i].ToProcess)
                        {
                            // Resetting the reset event
                            resetEvents[i] = new ManualResetEvent(false);
                            // Copies the loop variable so the delegate reads this iteration's
                            // index. A captured for-loop variable would show its value after the
                            // loop had moved on.
                            int auxI = i;
                            // Start calculations in a thread
                            ThreadPool.QueueUserWorkItem(delegate (object obj)
                            {
                                // Runs on a pool thread. Each worker touches only its own object
                                // and its own event slot, and the calling thread stays blocked in
                                // WaitAll meanwhile.
                                DRCSObjects[auxI].RayCastRCMT(ray, distance);
                                // Telling the waiting thread we are done
                                resetEvents[auxI].Set();
                            });
                        }
                        else
                        {
                            // An object that will not run gets an already signalled event, so
                            // WaitAll does not wait for it. Every slot must hold an event because
                            // WaitAll rejects a null element.
                            resetEvents[i] = new ManualResetEvent(true);
                        }
                    }
                    catch (System.Exception e)
                    {
                        // An exception while queueing, such as one from a null entry, marks the
                        // slot as done and the object as not to be processed, which keeps the
                        // event array free of nulls.
                        resetEvents[i] = new ManualResetEvent(true);
                        if (DRCSObjects[i] != null)
                        {
                            DRCSObjects[i].ToProcess = false;
                        }
                        Debug.LogError(e.Message);
                    }
                }
                // Waiting for the result
                if (objectsCount > 0) WaitHandle.WaitAll(resetEvents);
                foreach (ManualResetEvent resetEvent in resetEvents) resetEvent.Close();
            }
            else
            {
                // The division is integer division, so this is the number of full batches of 32,
                // rounded down. Example: 70 objects give 70 / 32 = 2 full batches, covering slots
                // 0 to 31 and 32 to 63.
                int roundsCount = Mathf.RoundToInt(objectsCount / maxThreads);
                // True whenever objectsCount is not a multiple of 32, because the float quotient
                // modulo the whole batch count leaves only its fractional part. Example: 70 / 32f
                // = 2.1875 and 2.1875 % 2 = 0.1875, so a final batch of 70 - 64 = 6 objects runs.
                // With 64 objects, 2.0 % 2 = 0 and no final batch runs.
                bool doRest = !(objectsCount / (float)maxThreads % roundsCount == 0);
                // k is one-based here: batch k covers indices from (k - 1) * 32 up to, but not
                // including, 32 * k.
                int k = 1;
                for (int j = 0; j < roundsCount; j++)
                {
                    // A fresh array for each batch; g indexes it from zero while i walks the
                    // registry.
                    ManualResetEvent[] resetEvents = new ManualResetEvent[maxThreads];
                    int g = 0;
                    for (int i = (k - 1) * maxThreads; i < maxThreads * k; i++)
                    {
                        try
                        {
                            if (DRCSObjects[i].ToProcess)
                            {
                                // Resetting the reset event
                                resetEvents[g] = new ManualResetEvent(false);
                                int auxI = i;
                                // The batch slot is copied as well, because g keeps counting after
                                // this delegate is queued.
                                int auxG = g;
                                // Start calculations in a thread
                                ThreadPool.QueueUserWorkItem(delegate (object obj)
                                {
                                    DRCSObjects[auxI].RayCastRCMT(ray, distance);
                                    // Telling the waiting thread we are done
                                    resetEvents[auxG].Set();
                                });
                            }
                            else
                            {
                                resetEvents[g] = new ManualResetEvent(true);
                            }
                        }
                        catch (System.Exception e)
                        {
                            resetEvents[g] = new ManualResetEvent(true);
                            if (DRCSObjects[i] != null)
                            {
                                DRCSObjects[i].ToProcess = false;
                            }
                            Debug.Log(e.Message);
                        }
                        g++;
                    }
                    // Waiting for the result
                    WaitHandle.WaitAll(resetEvents);
                    foreach (ManualResetEvent resetEvent in resetEvents) resetEvent.Close();
                    ++k;
                }

                if (doRest)
                {
                    // Sized to the leftover objects using k after the loop, which is one past the
                    // last full batch. Example: 70 objects leave k = 3, so there are 70 - 2 * 32 =
                    // 6 slots for indices 64 to 69.
                    ManualResetEvent[] resetEvents = new ManualResetEvent[objectsCount - (k-1) * maxThreads];
                    int g = 0;
                    for (int i = (k - 1) * maxThreads; i < objectsCount; i++)
                    {
                        try
                        {
                            if (DRCSObjects[i].ToProcess)
                            {
                                // Resetting the reset event
                                resetEvents[g] = new ManualResetEvent(false);
                                int auxI = i;
                                int auxG = g;
                                // Start calculations in a thread
                                ThreadPool.QueueUserWorkItem(delegate (object obj)
                                {
                                    DRCSObjects[auxI].RayCastRCMT(ray, distance);
                                    // Telling the waiting thread we are done
                                    resetEvents[auxG].Set();
                                });
                            }
                            else
                            {
                                resetEvents[g] = new ManualResetEvent(true);
                            }
                        }
                        catch (System.Exception e)
                        {
                            resetEvents[g] = new ManualResetEvent(true);
                            if (DRCSObjects[i] != null)
                            {
                                DRCSObjects[i].ToProcess = false;
                            }
                            Debug.Log(e.Message);
                        }
                        g++;
                    }
                    // Waiting for the result
                    WaitHandle.WaitAll(resetEvents);
                    foreach (ManualResetEvent resetEvent in resetEvents) resetEvent.Close();
                }
            }

            // Runs only after every batch has signalled, so all workers have finished before any
            // result is read back on this thread.
            for (int i = 0; i < objectsCount; i++)
            {
                try
                {
                    // Skips every object with ToProcess off, including those turned off by the
                    // catches above.
                    if (!DRCSObjects[i].ToProcess)
                    {
                        continue;
                    }

                    if (DRCSObjects[i].PostProcessRCMT(ref hitInfo))
                    {
                        // Blocking rule: when colliders are respected and the physics ray hit
                        // something, a mesh hit is kept only if it is no farther than that
                        // collider and within distance. Example: with distance 10 and a wall at 5,
                        // a mesh hit at 3 is kept and one at 7 is dropped. With no wall, or with
                        // ignoreColliders, both are kept.
                        if (!ignoreColliders)
                        {
                            if (pHit.distance > 0)
                            {
                                if (hitInfo.hitDistance <= pHit.distance && hitInfo.hitDistance <= distance)
                                {
                                    collectedInfo.Add(hitInfo);
                                }
                            }
                            else
                            {
                                if (hitInfo.hitDistance <= distance)
                                {
                                    collectedInfo.Add(hitInfo);
                                }
                            }
                        }
                        else
                        {
                            if (hitInfo.hitDistance <= distance)
                            {
                                collectedInfo.Add(hitInfo);
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.Message);
                }
            }
        }
        else
        {
            // Single-thread path: each object is tested in registry order on the calling thread.
            // Objects that are inactive, or whose rootTransform is inactive, are skipped, and a
            // null entry is logged and skipped.
            for (int i = 0; i < objectsCount; i++)
            {
                if (DRCSObjects[i] != null)
                {
                    if (DRCSObjects[i].gameObject.activeInHierarchy && DRCSObjects[i].rootTransform.gameObject.activeInHierarchy)
                    {
                        // Each hit found here goes through the same blocking rule as in the
                        // multithreaded postprocess pass.
                        if (DRCSObjects[i].RayCast(ray, distance, ref hitInfo))
                        {
                            if (!ignoreColliders)
                            {
                                if (pHit.distance > 0)
                                {
                                    if (hitInfo.hitDistance <= pHit.distance && hitInfo.hitDistance <= distance)
                                    {
                                        collectedInfo.Add(hitInfo);
                                    }
                                }
                                else
                                {
                                    if (hitInfo.hitDistance <= distance)
                                    {
                                        collectedInfo.Add(hitInfo);
                                    }
                                }
                            }
                            else
                            {
                                if (hitInfo.hitDistance <= distance)
                                {
                                    collectedInfo.Add(hitInfo);
                                }
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("DRCS:EXCEPTION: There is null element in the list with DRCM objects. This is probably a bug!");
                }
            }
        }

        // Sorting happens before any collider entry is appended, so the array holds tracked-mesh
        // hits nearest first, followed by at most one collider entry. With ignoreColliders false,
        // that entry is never nearer than the kept mesh hits. With ignoreColliders true it may be
        // nearer than some of them, and the array is then not fully ordered by distance.
        if (collectedInfo.Count > 0)
        {
            collectedInfo = collectedInfo.OrderBy(x => x.hitDistance).ToList();

            if (pHit.distance > 0)
            {
                // Builds a hit record for the collider from the RaycastHit, typed
                // ObjectType.Collider so callers can tell it from mesh hits. drcTag here is the
                // Unity tag of the collider's transform, not an entry from the tags list. Unity
                // gives meaningful texture coordinates and triangle index only for a MeshCollider.
                DRCHitInfo hit = new DRCHitInfo();
                hit.hitObject = pHit.transform.gameObject;
                // Unity's bool test on the component yields null when the collider's object has no
                // Renderer.
                hit.hitObjectRenderer = pHit.transform.GetComponent<Renderer>() ? pHit.transform.GetComponent<Renderer>() : null;
                hit.shapeTransform = pHit.transform ? pHit.transform : null;
                hit.hitPoint = pHit.point;
                hit.hitNormal = pHit.normal;
                hit.hitDistance = pHit.distance;
                hit.barycentricCoordinate = pHit.barycentricCoordinate;
                hit.textureCoordinates = pHit.textureCoord;
                hit.triangleIndex = pHit.triangleIndex;
                hit.drcTag = pHit.transform.tag;
                hit.hitObjectType = ObjectType.Collider;
                hitInfos = new DRCHitInfo[] { hit };
                collectedInfo.Add(hit);
            }

            // The caller receives the sorted mesh hits followed by the collider entry, if there is
            // one.
            hitInfos = collectedInfo.ToArray();
            if (instance.cachingRays)
            {
                // The cache gets its own array built from the list, separate from the array handed
                // to the caller, though both hold the same DRCHitInfo objects.
                DRCHitInfo[] hitInf = new DRCHitInfo[collectedInfo.Count];
                collectedInfo.CopyTo(hitInf);
                // The ray is stored through ray.CopyTo() rather than as the caller's instance. The
                // null group list marks this as an ungrouped entry.
                cachedRaysSD.Add(new CachedObjects(ray.CopyTo(), distance, ignoreColliders, hitInf, null));
            }

            return true;
        }
        else
        {
            // No tracked mesh qualified, but a collider was hit. The method still returns true,
            // with a single entry describing that collider.
            if (pHit.distance > 0)
            {
                DRCHitInfo hit = new DRCHitInfo();
                hit.hitObject = pHit.transform.gameObject;
                hit.hitObjectRenderer = pHit.transform.GetComponent<Renderer>();
                hit.shapeTransform = pHit.transform;
                hit.hitPoint = pHit.point;
                hit.hitNormal = pHit.normal;
                hit.hitDistance = pHit.distance;
                hit.barycentricCoordinate = pHit.barycentricCoordinate;
                hit.textureCoordinates = pHit.textureCoord;
                hit.triangleIndex = pHit.triangleIndex;
                hit.drcTag = pHit.transform.tag;
                hit.hitObjectType = ObjectType.Collider;

                hitInfos = new DRCHitInfo[] { hit };
                if (instance.cachingRays)
                {
                    // Cached as its own one-element array, separate from the one given to the
                    // caller.
                    cachedRaysSD.Add(new CachedObjects(ray.CopyTo(), distance, ignoreColliders, new DRCHitInfo[] { hit }, null));
                }

                return true;
            }

            // Caches the miss with null hitInfos, which the lookup above turns straight into
            // false.
            if (instance.cachingRays)
            {
                cachedRaysSD.Add(new CachedObjects(ray.CopyTo(), distance, ignoreColliders, null, null));
            }

            return false;
        }
    }

    /// <summary>
    /// This is the method which you use when you need to check if the ray hits a skinned or rigid object and what is 
    /// the hit information. This is the same method as "RayCastAll" in the Physics static class. Note that this method 
    /// returns all the objects hit by the ray. If the ray hits several objects then the system will give you in the 
    /// hitInfos array all of the objects and the specific info which they share- hit point, texture coordinates, 
    /// barycentric coordinates etc.
    /// </summary>
    /// <param name="ray">The ray which will be tested for intersection with all objects in the scene.</param>
    /// <param name="distance">The distance of the ray. Note that this is the max distance. This means that the hit
    /// object might be much closer than the current distance.</param>
    /// <param name="hitInfos">This is the information of all objects hit.</param>
    /// <param name="ignoreColliders">If Enabled, the system will cast the ray without testing for colliders in the 
    /// path of the ray. If disabled, if the ray hits a collider in the scene, the system abort the extended raycasting 
    /// because the collider is closer and there is no point in continuing the test.</param>
    /// <param name="groupsIDs">The DRC groups which will get involved in the testing. The ray will be tested only for 
    /// the objects in the specific groups.</param>
    /// <returns>True if hit some skinned or rigid object.</returns>
    public static bool RayCastAll(DRCRay ray, float distance, ref DRCHitInfo[] hitInfos, bool ignoreColliders, string[] groupsIDs)
    {
        // Grouped variant of RayCastAll with the same flow, plus the group filter in both paths
        // and the group list as part of the cache key.
        if (distance == 0)
        {
            Debug.Log("DRCS.WARNING: USE DISTANCES GREATER THAN ZERO.");
            return false;
        }

        if (instance.cachingRays && cachedRaysSD.Count > 0)
        {
            foreach (CachedObjects ch in cachedRaysSD)
            {
                // Matches only when the stored group list holds the same entries in the same
                // order, compared with SequenceEqual. The same groups in a different order produce
                // a separate entry.
                if (ch.ray.Equals(ray) && ch.distance == distance && ch.ignoreColliders == ignoreColliders && ch.groupdIDs != null && ch.groupdIDs.SequenceEqual(groupsIDs))
                {
                    if (ch.hitInfos == null)
                    {
                        return false;
                    }
                    else
                    {
                        hitInfos = ch.hitInfos;
                        return true;
                    }
                }
            }
        }


        RaycastHit pHit;
        // Runs against all colliders on mask regardless of groups, so a collider can block or be
        // reported even when the groups exclude every tracked object.
        Physics.Raycast(ray.P0, ray.P1, out pHit, distance,instance.mask);

        int objectsCount = DRCSObjects.Count;
        DRCHitInfo hitInfo = null;
        List<DRCHitInfo> collectedInfo = new List<DRCHitInfo>();

        if (UseMT && SupportsMT)
        {
            for (int i = 0; i < DRCSObjects.Count; i++)
            {
                try
                {
                    // Objects outside the groups are switched off before preprocessing, so the
                    // dispatch and postprocess passes both skip them.
                    if (!groupsIDs.Contains(DRCSObjects[i].DRCGroupID))
                    {
                        DRCSObjects[i].ToProcess = false;
                        continue;
                    }

                    DRCSObjects[i].PreProcessRCMT(ray, distance);
                }
                catch (System.Exception e)
                {
                    if (DRCSObjects[i] != null)
                    {
                        DRCSObjects[i].ToProcess = false;
                    }
                    Debug.LogError(e.Message);
                }
            }

            const int maxThreads = 32;
            // Batching works as in the ungrouped overload. Objects outside the groups get
            // pre-signalled events, so they cost a slot but no work item.
            if (objectsCount <= maxThreads)
            {
                ManualResetEvent[] resetEvents = new ManualResetEvent[objectsCount];
                for (int i = 0; i < objectsCount; i++)
                {
                    try
                    {
                        if (DRCSObjects[i].ToProcess)
                        {
                            // Resetting the reset event
                            resetEvents[i] = new ManualResetEvent(false);
                            int auxI = i;
                            // Start calculations in a thread
                            ThreadPool.QueueUserWorkItem(delegate (object obj)
                            {
                                DRCSObjects[auxI].RayCastRCMT(ray, distance);
                                // Telling the waiting thread we are done
                                resetEvents[auxI].Set();
                            });
                        }
                        else
                        {
                            resetEvents[i] = new ManualResetEvent(true);
                        }
                    }
                    catch (System.Exception e)
                    {
                        resetEvents[i] = new ManualResetEvent(true);
                        if (DRCSObjects[i] != null)
                        {
                            DRCSObjects[i].ToProcess = false;
                        }
                        Debug.LogError(e.Message);
                    }
                }
                // Waiting for the result
                if (objectsCount > 0) WaitHandle.WaitAll(resetEvents);
                foreach (ManualResetEvent resetEvent in resetEvents) resetEvent.Close();
            }
            else
            {
                // Number of full batches of 32, rounded down by integer division. Example: 40
                // objects give one full batch, and since 1.25 % 1 = 0.25, a final batch of 8
                // follows.
                int roundsCount = Mathf.RoundToInt(objectsCount / maxThreads);
                bool doRest = !(objectsCount / (float)maxThreads % roundsCount == 0);
                int k = 1;
                for (int j = 0; j < roundsCount; j++)
                {
                    ManualResetEvent[] resetEvents = new ManualResetEvent[maxThreads];
                    int g = 0;
                    for (int i = (k - 1) * maxThreads; i < maxThreads * k; i++)
                    {
                        try
                        {
                            if (DRCSObjects[i].ToProcess)
                            {
                                // Resetting the reset event
                                resetEvents[g] = new ManualResetEvent(false);
                                int auxI = i;
                                int auxG = g;
                                // Start calculations in a thread
                                ThreadPool.QueueUserWorkItem(delegate (object obj)
                                {
                                    DRCSObjects[auxI].RayCastRCMT(ray, distance);
                                    // Telling the waiting thread we are done
                                    resetEvents[auxG].Set();
                                });
                            }
                            else
                            {
                                resetEvents[g] = new ManualResetEvent(true);
                            }
                        }
                        catch (System.Exception e)
                        {
                            resetEvents[g] = new ManualResetEvent(true);
                            if (DRCSObjects[i] != null)
                            {
                                DRCSObjects[i].ToProcess = false;
                            }
                            Debug.Log(e.Message);
                        }
                        g++;
                    }
                    // Waiting for the result
                    WaitHandle.WaitAll(resetEvents);
                    foreach (ManualResetEvent resetEvent in resetEvents) resetEvent.Close();
                    ++k;
                }

                if (doRest)
                {
                    ManualResetEvent[] resetEvents = new ManualResetEvent[objectsCount - (k - 1) * maxThreads];
                    int g = 0;
                    for (int i = (k - 1) * maxThreads; i < objectsCount; i++)
                    {
                        try
                        {
                            if (DRCSObjects[i].ToProcess)
                            {
                                // Resetting the reset event
                                resetEvents[g] = new ManualResetEvent(false);
                                int auxI = i;
                                int auxG = g;
                                // Start calculations in a thread
                                ThreadPool.QueueUserWorkItem(delegate (object obj)
                                {
                                    DRCSObjects[auxI].RayCastRCMT(ray, distance);
                                    // Telling the waiting thread we are done
                                    resetEvents[auxG].Set();
                                });
                            }
                            else
                            {
                                resetEvents[g] = new ManualResetEvent(true);
                            }
                        }
                        catch (System.Exception e)
                        {
                            resetEvents[g] = new ManualResetEvent(true);
                            if (DRCSObjects[i] != null)
                            {
                                DRCSObjects[i].ToProcess = false;
                            }
                            Debug.Log(e.Message);
                        }
                        g++;
                    }
                    // Waiting for the result
                    WaitHandle.WaitAll(resetEvents);
                    foreach (ManualResetEvent resetEvent in resetEvents) resetEvent.Close();
                }
            }

            for (int i = 0; i < objectsCount; i++)
            {
                try
                {
                    // Objects outside the groups were switched off before dispatch, so this check
                    // drops them as well.
                    if (!DRCSObjects[i].ToProcess)
                    {
                        continue;
                    }

                    

                    if (DRCSObjects[i].PostProcessRCMT(ref hitInfo))
                    {
                        if (!ignoreColliders)
                        {
                            if (pHit.distance > 0)
                            {
                                if (hitInfo.hitDistance <= pHit.distance && hitInfo.hitDistance <= distance)
                                {
                                    collectedInfo.Add(hitInfo);
                                }
                            }
                            else
                            {
                                if (hitInfo.hitDistance <= distance)
                                {
                                    collectedInfo.Add(hitInfo);
                                }
                            }
                        }
                        else
                        {
                            if (hitInfo.hitDistance <= distance)
                            {
                                collectedInfo.Add(hitInfo);
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e.Message);
                }
            }
        }
        else
        {
            // Single-thread grouped path. Only the group test filters objects here; there is no
            // null or activeInHierarchy check of its own. A null entry throws inside the try, is
            // logged, and the loop moves on to the next object.
            for (int i = 0; i < objectsCount; i++)
            {
                try
                {
                    if (!groupsIDs.Contains(DRCSObjects[i].DRCGroupID))
                    {
                        DRCSObjects[i].ToProcess = false;
                        continue;
                    }

                    if (DRCSObjects[i].RayCast(ray, distance, ref hitInfo))
                    {
                        if (!ignoreColliders)
                        {
                            if (pHit.distance > 0)
                            {
                                if (hitInfo.hitDistance <= pHit.distance && hitInfo.hitDistance <= distance)
                                {
                                    collectedInfo.Add(hitInfo);
                                }
                            }
                            else
                            {
                                if (hitInfo.hitDistance <= distance)
                                {
                                    collectedInfo.Add(hitInfo);
                                }
                            }
                        }
                        else
                        {
                            if (hitInfo.hitDistance <= distance)
                            {
                                collectedInfo.Add(hitInfo);
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e.Message);
                }
            }
        }

        // Result assembly matches the ungrouped overload, except that cache entries carry
        // groupsIDs, so only a query with the same group list finds them.
        if (collectedInfo.Count > 0)
        {
            collectedInfo = collectedInfo.OrderBy(x => x.hitDistance).ToList();

            if (pHit.distance > 0)
            {
                DRCHitInfo hit = new DRCHitInfo();
                hit.hitObject = pHit.transform.gameObject;
                hit.hitObjectRenderer = pHit.transform.GetComponent<Renderer>() ? pHit.transform.GetComponent<Renderer>() : null;
                hit.shapeTransform = pHit.transform ? pHit.transform : null;
                hit.hitPoint = pHit.point;
                hit.hitNormal = pHit.normal;
                hit.hitDistance = pHit.distance;
                hit.barycentricCoordinate = pHit.barycentricCoordinate;
                hit.textureCoordinates = pHit.textureCoord;
                hit.triangleIndex = pHit.triangleIndex;
                hit.drcTag = pHit.transform.tag;
                hit.hitObjectType = ObjectType.Collider;

                hitInfos = new DRCHitInfo[] { hit };
                collectedInfo.Add(hit);
            }

            hitInfos = collectedInfo.ToArray();

            if (instance.cachingRays)
            {
                DRCHitInfo[] hitInf = new DRCHitInfo[hitInfos.Length];
                collectedInfo.CopyTo(hitInf);
                // The caller's groupsIDs array is stored by reference, so changing its contents
                // later in the frame changes what this entry matches.
                cachedRaysSD.Add(new CachedObjects(ray.CopyTo(), distance, ignoreColliders, hitInf, groupsIDs));
            }

            return true;
        }
        else
        {
            if (pHit.distance > 0)
            {
                DRCHitInfo hit = new DRCHitInfo();
                hit.hitObject = pHit.transform.gameObject;
                hit.hitObjectRenderer = pHit.transform.GetComponent<Renderer>();
                hit.shapeTransform = pHit.transform;
                hit.hitPoint = pHit.point;
                hit.hitNormal = pHit.normal;
                hit.hitDistance = pHit.distance;
                hit.barycentricCoordinate = pHit.barycentricCoordinate;
                hit.textureCoordinates = pHit.textureCoord;
                hit.triangleIndex = pHit.triangleIndex;
                hit.drcTag = pHit.transform.tag;
                hit.hitObjectType = ObjectType.Collider;

                hitInfos = new DRCHitInfo[] { hit };

                if (instance.cachingRays)
                {
                    cachedRaysSD.Add(new CachedObjects(ray.CopyTo(), distance, ignoreColliders, new DRCHitInfo[] { hit }, groupsIDs));
                }
                
                return true;
            }

            if (instance.cachingRays)
            {
                cachedRaysSD.Add(new CachedObjects(ray.CopyTo(), distance, ignoreColliders, null, groupsIDs));
            }

            return false;
        }
    }

    /// <summary>
    /// This is the method which you use when you need to check for SphereCast intersection with skinned or rigid objects and 
    /// collision information. This is the same method as "SphereCastAll" in the Physics static class. Note that this method 
    /// returns all the objects hit by the ray. If the ray hits several objects then the system will give you in the 
    /// hitInfo array all of the objects and the specific info which they share- hit point, texture coordinates, 
    /// barycentric coordinates etc. Also note that "currOrigin" - "prevOrigin" is the ray's direction and distance.
    /// /// </summary>
    /// <param name="radius">The radius of the SphereCast.</param>
    /// <param name="oldPosition">The old position or current origin of the SphereCast.</param>
    /// <param name="currentPosition">The current position or the destination of the SphereCast.</param>
    /// <param name="hitInfo">The system will save all the information from the test in this array.</param>
    /// <returns>True if the SphereCast has hit some object.</returns>
    public static bool SphereCast(float radius, Vector3 oldPosition, Vector3 currentPosition,ref DRCHitInfo[] hitInfo)
    {
        // Passes radius, oldPosition and currentPosition unchanged to each object and collects one
        // DRCHitInfo per object that reports a hit. Unlike the ray queries, there is no distance
        // check, no Physics.Raycast, no blocking by colliders and no caching.
        List<DRCHitInfo> collectedInfo = new List<DRCHitInfo>();

        int objectsCount = DRCSObjects.Count;

        if (UseMT && SupportsMT)
        {
            for (int i = 0; i < DRCSObjects.Count; i++)
            {
                try
                {
                    // Uses the same three passes as the ray queries: PreProcessSCMT here,
                    // SphereCastMT on pool threads, then PostProcessSCMT back on this thread.
                    DRCSObjects[i].PreProcessSCMT(radius, oldPosition, currentPosition);
                }
                catch (System.Exception e)
                {
                    if (DRCSObjects[i] != null)
                    {
                        DRCSObjects[i].ToProcess = false;
                    }
                    Debug.Log(e.Message);
                }
            }

            const int maxThreads = 32;
            if (objectsCount <= maxThreads)
            {
                ManualResetEvent[] resetEvents = new ManualResetEvent[objectsCount];
                for (int i = 0; i < objectsCount; i++)
                {
                    try
                    {
                        if (DRCSObjects[i].ToProcess)
                        {
                            // Resetting the reset event
                            resetEvents[i] = new ManualResetEvent(false);
                            int auxI = i;
                            // Start calculations in a thread
                            ThreadPool.QueueUserWorkItem(delegate (object obj)
                            {
                                DRCSObjects[auxI].SphereCastMT(radius, oldPosition, currentPosition);
                                // Telling the waiting thread we are done
                                resetEvents[auxI].Set();
                            });
                        }
                        else
                        {
                            resetEvents[i] = new ManualResetEvent(true);
                        }
                    }
                    catch (System.Exception e)
                    {
                        resetEvents[i] = new ManualResetEvent(true);
                        if (DRCSObjects[i] != null)
                        {
                            DRCSObjects[i].ToProcess = false;
                        }
                        Debug.LogError(e.Message);
                    }
                }
                // Waiting for the result
                if (objectsCount > 0) WaitHandle.WaitAll(resetEvents);
                foreach (ManualResetEvent resetEvent in resetEvents) resetEvent.Close();
            }
            else
            {
                // k starts at 0 in this method, so batch k covers k * 32 up to (k + 1) * 32; the
                // ranges are the same as in the ray queries. Example: 100 objects run batches
                // 0-31, 32-63 and 64-95, then a final batch of 4, since 3.125 % 3 = 0.125.
                int roundsCount = Mathf.RoundToInt(objectsCount / maxThreads);
                bool doRest = !(objectsCount / (float)maxThreads % roundsCount == 0);
                int k = 0;

                for (int j = 0; j < roundsCount; j++)
                {
                    ManualResetEvent[] resetEvents = new ManualResetEvent[maxThreads];
                    int g = 0;

                    int from = k * maxThreads;
                    int to = (k + 1) * maxThreads;
                    for (int i = from; i < to; i++)
                    {
                        try
                        {
                            if (DRCSObjects[i].ToProcess)
                            {
                                // Resetting the reset event
                                resetEvents[g] = new ManualResetEvent(false);
                                int auxI = i;
                                int auxG = g;
                                // Start calculations in a thread
                                ThreadPool.QueueUserWorkItem(delegate (object obj)
                                {
                                    DRCSObjects[auxI].SphereCastMT(radius, oldPosition, currentPosition);
                                    // Telling the waiting thread we are done
                                    resetEvents[auxG].Set();
                                });
                            }
                            else
                            {
                                resetEvents[g] = new ManualResetEvent(true);
                            }
                        }
                        catch (System.Exception e)
                        {
                            resetEvents[g] = new ManualResetEvent(true);
                            if (DRCSObjects[i] != null)
                            {
                                DRCSObjects[i].ToProcess = false;
                            }
                            Debug.Log(e.Data);
                        }
                        g++;
                    }
                    // Waiting for the result
                    WaitHandle.WaitAll(resetEvents);
                    foreach (ManualResetEvent resetEvent in resetEvents) resetEvent.Close();
                    k++;
                }
                if (doRest)
                {
                    int g = 0;
                    int from = k * maxThreads;
                    int to = objectsCount;
                    // After the full batches k equals roundsCount, so from is the first index not
                    // yet covered.
                    ManualResetEvent[] resetEvents = new ManualResetEvent[to - from];
                    for (int i = from; i < to; i++)
                    {
                        try
                        {
                            if (DRCSObjects[i].ToProcess)
                            {
                                // Resetting the reset event
                                resetEvents[g] = new ManualResetEvent(false);
                                int auxI = i;
                                int auxG = g;
                                // Start calculations in a thread
                                ThreadPool.QueueUserWorkItem(delegate (object obj)
                                {
                                    DRCSObjects[auxI].SphereCastMT(radius, oldPosition, currentPosition);
                                    // Telling the waiting thread we are done
                                    resetEvents[auxG].Set();
                                });
                            }
                            else
                            {
                                resetEvents[g] = new ManualResetEvent(true);
                            }
                        }
                        catch (System.Exception e)
                        {
                            resetEvents[g] = new ManualResetEvent(true);
                            if (DRCSObjects[i] != null)
                            {
                                DRCSObjects[i].ToProcess = false;
                            }
                            Debug.Log(e.Message);
                        }
                        g++;
                    }
                    // Waiting for the result
                    WaitHandle.WaitAll(resetEvents);
                    foreach (ManualResetEvent resetEvent in resetEvents) resetEvent.Close();
                }
            }

            for (int i = 0; i < DRCSObjects.Count; i++)
            {
                try
                {
                    if (!DRCSObjects[i].ToProcess)
                        continue;

                    // A new DRCHitInfo per object, so every collected entry is a distinct object.
                    // PostProcessSCMT fills it and reports whether the object was hit.
                    DRCHitInfo info = new DRCHitInfo();
                    if (DRCSObjects[i].PostProcessSCMT(ref info))
                    {
                        collectedInfo.Add(info);
                    }
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.Message);
                }
            }
        }
        else
        {
            // Single-thread path with the same null and active checks as the ungrouped ray query.
            // There is no try/catch here, so an exception from one object ends the whole query and
            // reaches the caller.
            for (int i = 0; i < DRCSObjects.Count; i++)
            {
                if (DRCSObjects[i] != null)
                {
                    if (DRCSObjects[i].gameObject.activeInHierarchy && DRCSObjects[i].rootTransform.gameObject.activeInHierarchy)
                    {
                        DRCHitInfo info = new DRCHitInfo();
                        if (DRCSObjects[i].SphereCast(radius, oldPosition, currentPosition, ref info))
                        {
                            collectedInfo.Add(info);
                        }
                    }
                }
            }
        }

        if (collectedInfo.Count > 0)
        {
            // Sorted nearest first by hitDistance. With no hits, the caller's array is left as it
            // was and false is returned.
            collectedInfo = collectedInfo.OrderBy(x => x.hitDistance).ToList();
            hitInfo = collectedInfo.ToArray();
            return true;
        }

        return false;
       
    }

    /// <summary>
    /// This is the method which you use when you need to check for SphereCast intersection with skinned or rigid objects and 
    /// collision information. This is the same method as "SphereCastAll" in the Physics static class. Note that this method 
    /// returns all the objects hit by the ray. If the ray hits several objects then the system will give you in the 
    /// hitInfo array all of the objects and the specific info which they share- hit point, texture coordinates, 
    /// barycentric coordinates etc. Also note that "currOrigin" - "prevOrigin" is the ray's direction and distance.
    /// </summary>
    /// <param name="radius">The radius of the SphereCast.</param>
    /// <param name="oldPosition">The old position or current origin of the SphereCast.</param>
    /// <param name="currentPosition">The current position or the destination of the SphereCast.</param>
    /// <param name="hitInfo">The system will save all the information from the test in this array.</param>
    /// <param name="groupIDs">The DRC groups which will get involved in the testing. The SphereCast test will run only for 
    /// the objects in the specific groups.</param>
    /// <returns></returns>
    public static bool SphereCast(float radius, Vector3 oldPosition, Vector3 currentPosition, ref DRCHitInfo[] hitInfo, string[] groupIDs)
    {
        // Grouped variant of SphereCast: objects whose DRCGroupID is not in groupIDs skip
        // preprocessing, and on the single-thread path they are not tested at all.
        List<DRCHitInfo> collectedInfo = new List<DRCHitInfo>();

        int objectsCount = DRCSObjects.Count;

        if (UseMT && SupportsMT)
        {
            for (int i = 0; i < DRCSObjects.Count; i++)
            {
                try
                {
                    // Objects outside the groups skip PreProcessSCMT and are switched off.
                    if (!groupIDs.Contains(DRCSObjects[i].DRCGroupID))
                    {
                        DRCSObjects[i].ToProcess = false;
                        continue;
                    }

                    DRCSObjects[i].PreProcessSCMT(radius, oldPosition, currentPosition);
                }
                catch (System.Exception e)
                {
                    if (DRCSObjects[i] != null)
                    {
                        DRCSObjects[i].ToProcess = false;
                    }
                    Debug.Log(e.Message);
                }
            }

            const int maxThreads = 32;
            if (objectsCount <= maxThreads)
            {
                ManualResetEvent[] resetEvents = new ManualResetEvent[objectsCount];
                for (int i = 0; i < objectsCount; i++)
                {
                    try
                    {
                        if (DRCSObjects[i].ToProcess)
                        {
                            // Resetting the reset event
                            resetEvents[i] = new ManualResetEvent(false);
                            int auxI = i;
                            // Start calculations in a thread
                            ThreadPool.QueueUserWorkItem(delegate (object obj)
                            {
                                DRCSObjects[auxI].SphereCastMT(radius, oldPosition, currentPosition);
                                // Telling the waiting thread we are done
                                resetEvents[auxI].Set();
                            });
                        }
                        else
                        {
                            resetEvents[i] = new ManualResetEvent(true);
                        }
                    }
                    catch (System.Exception e)
                    {
                        resetEvents[i] = new ManualResetEvent(true);
                        if (DRCSObjects[i] != null)
                        {
                            DRCSObjects[i].ToProcess = false;
                        }
                        Debug.LogError(e.Message);
                    }
                }
                // Waiting for the result
                if (objectsCount > 0) WaitHandle.WaitAll(resetEvents);
                foreach (ManualResetEvent resetEvent in resetEvents) resetEvent.Close();
            }
            else
            {
                // Full batches of 32, rounded down, with a final partial batch whenever the count
                // is not a multiple of 32, as in the ungrouped overload.
                int roundsCount = Mathf.RoundToInt(objectsCount / maxThreads);
                bool doRest = !(objectsCount / (float)maxThreads % roundsCount == 0);
                int k = 0;

                for (int j = 0; j < roundsCount; j++)
                {
                    ManualResetEvent[] resetEvents = new ManualResetEvent[maxThreads];
                    int g = 0;

                    int from = k * maxThreads;
                    int to = (k + 1) * maxThreads;
                    for (int i = from; i < to; i++)
                    {
                        try
                        {
                            if (DRCSObjects[i].ToProcess)
                            {
                                // Resetting the reset event
                                resetEvents[g] = new ManualResetEvent(false);
                                int auxI = i;
                                int auxG = g;
                                // Start calculations in a thread
                                ThreadPool.QueueUserWorkItem(delegate (object obj)
                                {
                                    DRCSObjects[auxI].SphereCastMT(radius, oldPosition, currentPosition);
                                    // Telling the waiting thread we are done
                                    resetEvents[auxG].Set();
                                });
                            }
                            else
                            {
                                resetEvents[g] = new ManualResetEvent(true);
                            }
                        }
                        catch (System.Exception e)
                        {
                            resetEvents[g] = new ManualResetEvent(true);
                            if (DRCSObjects[i] != null)
                            {
                                DRCSObjects[i].ToProcess = false;
                            }
                            Debug.Log(e.Data);
                        }
                        g++;
                    }
                    // Waiting for the result
                    WaitHandle.WaitAll(resetEvents);
                    foreach (ManualResetEvent resetEvent in resetEvents) resetEvent.Close();
                    k++;
                }
                if (doRest)
                {
                    int g = 0;
                    int from = k * maxThreads;
                    int to = objectsCount;
                    ManualResetEvent[] resetEvents = new ManualResetEvent[to - from];
                    for (int i = from; i < to; i++)
                    {
                        try
                        {
                            if (DRCSObjects[i].ToProcess)
                            {
                                // Resetting the reset event
                                resetEvents[g] = new ManualResetEvent(false);
                                int auxI = i;
                                int auxG = g;
                                // Start calculations in a thread
                                ThreadPool.QueueUserWorkItem(delegate (object obj)
                                {
                                    DRCSObjects[auxI].SphereCastMT(radius, oldPosition, currentPosition);
                                    // Telling the waiting thread we are done
                                    resetEvents[auxG].Set();
                                });
                            }
                            else
                            {
                                resetEvents[g] = new ManualResetEvent(true);
                            }
                        }
                        catch (System.Exception e)
                        {
                            resetEvents[g] = new ManualResetEvent(true);
                            if (DRCSObjects[i] != null)
                            {
                                DRCSObjects[i].ToProcess = false;
                            }
                            Debug.Log(e.Message);
                        }
                        g++;
                    }
                    // Waiting for the result
                    WaitHandle.WaitAll(resetEvents);
                    foreach (ManualResetEvent resetEvent in resetEvents) resetEvent.Close();
                }
            }

            for (int i = 0; i < DRCSObjects.Count; i++)
            {
                try
                {
                    if (!DRCSObjects[i].ToProcess)
                        continue;

                    DRCHitInfo info = new DRCHitInfo();
                    if (DRCSObjects[i].PostProcessSCMT(ref info))
                    {
                        collectedInfo.Add(info);
                    }
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.Message);
                }
            }
        }
        else
        {
            // This loop checks only the group, with no null or activeInHierarchy test. Each object
            // is wrapped in try/catch, so one failure is logged and the remaining objects still
            // run.
            for (int i = 0; i < DRCSObjects.Count; i++)
            {
                try
                {
                    if (!groupIDs.Contains(DRCSObjects[i].DRCGroupID))
                    {
                        continue;
                    }

                    DRCHitInfo info = new DRCHitInfo();
                    if (DRCSObjects[i].SphereCast(radius, oldPosition, currentPosition, ref info))
                    {
                        collectedInfo.Add(info);
                    }
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.Message);
                }
            }
        }

        if (collectedInfo.Count > 0)
        {
            collectedInfo = collectedInfo.OrderBy(x => x.hitDistance).ToList();
            // Assigned only when there are hits, in ascending hitDistance order.
            hitInfo = collectedInfo.ToArray();
            return true;
        }

        return false;
    }


    /// <summary>
    /// This is the method which you use when you need to check for all the skinned or/and rigid objects which are overlapped with the 
    /// specific sphere. This is the same method as "OverlapSphere" in the Physics static class. Note that this method you can also 
    /// test against all the objects which toggled for inclusion via the editor. Sometimes doing the test again all the triangles of 
    /// the object may be overkill. This is why the method contains a bool parameter in case you want to specifically test vertex by 
    /// vertex or run a full blown test with the triangles. This method checks for rigid objects with triangles and not only simple 
    /// shapes (e.g sphere, cylinder, cube, etc.).
    /// </summary>
    /// <param name="center">The center of the sphere.</param>
    /// <param name="radius">The radius of the sphere.</param>
    /// <param name="overlappedObjects">List with all the overlapped objects.</param>
    /// <param name="includeExcludedObjects">It is Use to check all the objects disabled for inclusion via the editor.</param>
    /// <param name="testTriangleMesh">If true the test will check the actual triangles of the object and not only its vertices.</param>
    /// <returns></returns>
    public static bool OverlapSphere(Vector3 center, float radius, ref DRCM[] overlappedObjects, bool includeExcludedObjects, bool testTriangleMesh)
    {
        // Each DRCM appends whatever it finds to the shared collectedInfo list passed by ref. The
        // final order follows registry order, not distance.
        List<DRCM> collectedInfo = new List<DRCM>();

        for (int i = 0; i < DRCSObjects.Count; i++)
        {
            try
            {
                // IsActiveAndEnabled gates the test. A null entry throws here and is logged by the
                // catch, and the loop goes on.
                if (!DRCSObjects[i].IsActiveAndEnabled)
                    continue;

                // includeExcludedObjects and testTriangleMesh are forwarded unchanged; their
                // effect is decided inside DRCM.OverlapSphere.
                DRCSObjects[i].OverlapSphere(center, radius, ref collectedInfo, includeExcludedObjects, testTriangleMesh);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
        }

        // overlappedObjects is assigned only when at least one object was collected. Otherwise the
        // caller's array is left unchanged and false is returned.
        if (collectedInfo.Count > 0)
        {
            overlappedObjects = collectedInfo.ToArray();
            return true;
        }

        return false;
    }

    /// <summary>
    /// This is the method which you use when you need to check for all the skinned or/and rigid objects which are overlapped with the 
    /// specific sphere. This is the same method as "OverlapSphere" in the Physics static class. Note that this method you can also 
    /// test against all the objects which toggled for inclusion via the editor. Sometimes doing the test again all the triangles of 
    /// the object may be overkill. This is why the method contains a bool parameter in case you want to specifically test vertex by 
    /// vertex or run a full blown test with the triangles. This method checks for rigid objects with triangles and not only simple 
    /// shapes (e.g sphere, cylinder, cube, etc.).
    /// </summary>
    /// <param name="center">The center of the sphere.</param>
    /// <param name="radius">The radius of the sphere.</param>
    /// <param name="overlappedObjects">List with all the overlapped objects.</param>
    /// <param name="includeExcludedObjects">It is Use to check all the objects disabled for inclusion via the editor.</param>
    /// <param name="testTriangleMesh">If true the test will check the actual triangles of the object and not only its vertices.</param>
    /// /// <param name="groupIDs">The DRC groups which will get involved in the testing. The OverlapSphere test will run only for 
    /// the objects in the specific groups.</param>
    /// <returns></returns>
    public static bool OverlapSphere(Vector3 center, float radius, ref DRCM[] overlappedObjects, bool includeExcludedObjects, bool testTriangleMesh, string[] groupIDs)
    {
        // Same as the ungrouped OverlapSphere, with a group check after the active check.
        List<DRCM> collectedInfo = new List<DRCM>();

        for (int i = 0; i < DRCSObjects.Count; i++)
        {
            try
            {
                if (!DRCSObjects[i].IsActiveAndEnabled)
                    continue;

                // Contains is LINQ's Enumerable.Contains on the string array, so group IDs are
                // compared with ordinary case-sensitive string equality.
                if (!groupIDs.Contains(DRCSObjects[i].DRCGroupID))
                {
                    continue;
                }

                DRCSObjects[i].OverlapSphere(center, radius, ref collectedInfo, includeExcludedObjects, testTriangleMesh);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
        }

        if (collectedInfo.Count > 0)
        {
            overlappedObjects = collectedInfo.ToArray();
            return true;
        }

        return false;
    }

    /// <summary>
    /// This is the method which you use when you need to check for all the skinned or/and rigid objects which are overlapped with the 
    /// specific box. This is the same method as "OverlapBox" in the Physics static class. Note that this method you can also 
    /// test against all the objects which toggled for inclusion via the editor. Sometimes doing the test again all the triangles of 
    /// the object may be overkill. This is why the method contains a bool parameter in case you want to specifically test vertex by 
    /// vertex or run a full blown test with the triangles. This method checks for rigid objects with triangles and not only simple 
    /// shapes (e.g sphere, cylinder, cube, etc.).
    /// </summary>
    /// <param name="center">The center of the box.</param>
    /// <param name="extents">Extents / sizes of the box.</param>
    /// <param name="boxOrientation">Orientation of the box.</param>
    /// <param name="overlappedObjects">List with all the overlapped objects.</param>
    /// <param name="includeExcludedObjects">It is Use to check all the objects disabled for inclusion via the editor.</param>
    /// <param name="testTriangleMesh">If true the test will check the actual triangles of the object and not only its vertices.</param>
    /// <returns></returns>
    public static bool OverlapBox(Vector3 center, Vector3 extents, Quaternion boxOrientation, ref DRCM[] overlappedObjects, bool includeExcludedObjects, bool testTriangleMesh)
    {
        // Works like OverlapSphere, but against one oriented box built once and shared by every
        // object.
        List<DRCM> collectedInfo = new List<DRCM>();

        // The box axes are world right, up and forward rotated by boxOrientation, and extents are
        // passed through as given. Example: Quaternion.Euler(0, 90, 0) turns right into (0, 0, -1)
        // and forward into (1, 0, 0).
        OBB _obb = new OBB(center, boxOrientation * Vector3.right, boxOrientation * Vector3.up, boxOrientation * Vector3.forward, extents);

        for (int i = 0; i < DRCSObjects.Count; i++)
        {
            try
            {
                if (!DRCSObjects[i].IsActiveAndEnabled)
                    continue;
                // The box is passed by ref together with the orientation, and each object appends
                // its overlaps to collectedInfo.
                DRCSObjects[i].OverlapBox(ref _obb,boxOrientation, ref collectedInfo, includeExcludedObjects, testTriangleMesh);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
        }

        if (collectedInfo.Count > 0)
        {
            overlappedObjects = collectedInfo.ToArray();
            return true;
        }

        return false;
    }

    /// <summary>
    /// This is the method which you use when you need to check for all the skinned or/and rigid objects which are overlapped with the 
    /// specific box. This is the same method as "OverlapBox" in the Physics static class. Note that this method you can also 
    /// test against all the objects which toggled for inclusion via the editor. Sometimes doing the test again all the triangles of 
    /// the object may be overkill. This is why the method contains a bool parameter in case you want to specifically test vertex by 
    /// vertex or run a full blown test with the triangles. This method checks for rigid objects with triangles and not only simple 
    /// shapes (e.g sphere, cylinder, cube, etc.).
    /// </summary>
    /// <param name="center">The center of the box.</param>
    /// <param name="extents">Extents / sizes of the box.</param>
    /// <param name="boxOrientation">Orientation of the box.</param>
    /// <param name="overlappedObjects">List with all the overlapped objects.</param>
    /// <param name="includeExcludedObjects">It is Use to check all the objects disabled for inclusion via the editor.</param>
    /// <param name="testTriangleMesh">If true the test will check the actual triangles of the object and not only its vertices.</param>
    /// /// <param name="groupIDs">The DRC groups which will get involved in the testing. The OverlapBox test will run only for 
    /// the objects in the specific groups.</param>
    /// <returns></returns>
    public static bool OverlapBox(Vector3 center, Vector3 extents, Quaternion boxOrientation, ref DRCM[] overlappedObjects, bool includeExcludedObjects, bool testTriangleMesh, string[] groupIDs)
    {
        List<DRCM> collectedInfo = new List<DRCM>();

        // Same box construction as the ungrouped overload; only the group filter differs.
        OBB _obb = new OBB(center, boxOrientation * Vector3.right, boxOrientation * Vector3.up, boxOrientation * Vector3.forward, extents);

        for (int i = 0; i < DRCSObjects.Count; i++)
        {
            try
            {
                if (!DRCSObjects[i].IsActiveAndEnabled)
                    continue;
                // Checked after IsActiveAndEnabled, so an inactive object is skipped whatever its
                // group.
                if (!groupIDs.Contains(DRCSObjects[i].DRCGroupID))
                {
                    continue;
                }
                DRCSObjects[i].OverlapBox(ref _obb, boxOrientation, ref collectedInfo, includeExcludedObjects, testTriangleMesh);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
        }

        if (collectedInfo.Count > 0)
        {
            overlappedObjects = collectedInfo.ToArray();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Simply gets the state of the boolean.
    /// </summary>
    public static bool SupportsMT
    {
        get
        {
            // Always true, so UseMT alone decides whether queries take the thread-pool path.
            return true;
        }
    }

    /// <summary>
    /// Activates/deactivates the use of multithreading in the raycasting queries.
    /// </summary>
    public static bool UseMT
    {
        get
        {
            // Reads and writes the shared instance's serialized field, so a change affects all
            // later queries. It throws a NullReferenceException if no DRCS has woken yet.
            return instance.useMT;
        }
        set
        {
            instance.useMT = value;
        }
    }

    /// <summary>
    /// Return all the DRCM objects in the scene.
    /// </summary>
    /// <returns>All the DRCM components in the scene.</returns>
    public static List<DRCM> GetObjects()
    {
        // Returns the live registry, not a copy, so adding or removing through it changes what
        // every query tests.
        return DRCSObjects;
    }

    /// <summary>
    /// Return all the skinned DRCM objects in the scene.
    /// </summary>
    /// <returns>All the skinned DRCM components in the scene.</returns>
    public static List<DRCM> GetSkinnedObjects()
    {
        // Builds a new list on each call and skips null entries silently, unlike the count
        // methods, which log them.
        List<DRCM> result = new List<DRCM>();
        foreach (DRCM d in DRCSObjects)
        {
            if (d != null)
            {
                if (d.objectType == ObjectType.SkinnedMesh)
                {
                    result.Add(d);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Return all the rigid DRCM objects in the scene.
    /// </summary>
    /// <returns>All the rigid DRCM components in the scene.</returns>
    public static List<DRCM> GetRigidObjects()
    {
        List<DRCM> result = new List<DRCM>();
        foreach (DRCM d in DRCSObjects)
        {
            if (d != null)
            {
                if (d.objectType == ObjectType.RigidMesh)
                {
                    result.Add(d);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the count of all the skinned DRCM objects in the scene.
    /// </summary>
    /// <returns></returns>
    public static int GetSkinnedObjectsCount()
    {
        // Counts in one pass without allocating; a null entry is logged and not counted.
        int count = 0;
        for (int i = 0; i < DRCSObjects.Count; i++)
        {
            if (DRCSObjects[i] != null)
            {
                if (DRCSObjects[i].objectType == ObjectType.SkinnedMesh)
                {
                    count++;
                }
            }
            else
            {
                Debug.LogError("DRCS:EXCEPTION: There is null element in the list with DRCM objects. This is probably a bug!");
            }
        }

        return count;
    }

    /// <summary>
    /// Returns the count of all the rigid DRCM objects in the scene.
    /// </summary>
    /// <returns></returns>
    public static int GetRigidObjectsCount()
    {
        int count = 0;
        for (int i = 0; i < DRCSObjects.Count; i++)
        {
            if (DRCSObjects[i] != null)
            {
                if (DRCSObjects[i].objectType == ObjectType.RigidMesh)
                {
                    count++;
                }
            }
            else
            {
                Debug.LogError("DRCS:EXCEPTION: There is null element in the list with DRCM objects. This is probably a bug!");
            }
        }

        return count;
    }

    /// <summary>
    /// Returns the count of all the DRCM objects in the scene.
    /// </summary>
    /// <returns></returns>
    public static int GetObjectsCount()
    {
        // Counts only non-null entries, so the result is below DRCSObjects.Count when the registry
        // holds nulls.
        int count = 0;
        for (int i = 0; i < DRCSObjects.Count; i++)
        {
            if (DRCSObjects[i] != null)
            {
                count++;
            }
            else
            {
                Debug.LogError("DRCS:EXCEPTION: There is null element in the list with DRCM objects. This is probably a bug!");
            }
        }

        return count;
    }


    /// <summary>
    /// Gets the string tag which the object holds by its int equivalent in the system.
    /// </summary>
    /// <param name="id">THe current int.</param>
    /// <returns>The string representation for tag which is part of this component.</returns>
    public static string GetTag(int id)
    {
        // Indexes the list directly, so an id below zero or at or beyond TagsCount throws
        // ArgumentOutOfRangeException. With the file "Head\nBody", GetTag(1) returns "Body".
        return tags[id];
    }

    /// <summary>
    /// Returns all the tags from the DRCM components.
    /// </summary>
    public static List<string> Tags
    {
        get
        {
            // Returns a copy, so callers can change it without touching the internal list.
            return new List<string>(tags);
        }
    }

    /// <summary>
    /// Returns the count of all tags
    /// </summary>
    public static int TagsCount
    {
        get
        {
            // Counts every loaded line, including an empty last one.
            return tags.Count;
        }
    }

    
}
