/*
 * The demo weapons' moving shots. A Projectile is a swept sphere: each frame it moves along its
 * forward direction (a grenade also falls) and sweeps its sphere through DRCS from where it was to
 * where it is; the first mesh it touches gets "ApplyDamage" with the hit. A DRCSticker is pinned
 * to a point of a skinned mesh's triangle and follows that point as the mesh deforms.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    private float radius;
    private Vector3 velocity;
    private bool destroyOnHit;
    private bool useGravity;
    private bool flying;

    public void Init(float radius, float speed, bool destroyOnHit, bool useGravity, ProjectileType type)
    {
        this.radius = radius;
        velocity = transform.forward * speed;
        this.destroyOnHit = destroyOnHit;
        this.useGravity = useGravity;
        flying = true;
        // One that hits nothing is removed after five seconds.
        Destroy(gameObject, 5f);
    }

    void Update()
    {
        if (!flying)
            return;

        if (useGravity)
            velocity += new Vector3(0f, -9.81f, 0f) * Time.deltaTime;

        Vector3 oldPos = transform.position;
        Vector3 curPos = oldPos + velocity * Time.deltaTime;
        DRCHitInfo[] hits = new DRCHitInfo[0];

        if (DRCS.SphereCast(radius, oldPos, curPos, ref hits))
        {
            transform.position = hits[0].hitPoint;
            hits[0].hitObject.SendMessage("ApplyDamage", hits[0], SendMessageOptions.DontRequireReceiver);
            flying = false;
            if (destroyOnHit)
                Destroy(gameObject);
        }
        else
        {
            transform.position = curPos;
        }
    }
}

public class DRCSticker : MonoBehaviour
{
    private DRCMesh mesh;
    private int triangleIndex;
    private Vector3 barycentricCoordinate;
    private Vector3 forward;

    public void Load(DRCMesh mesh, int triangleIndex, Vector3 barycentricCoordinate, Vector3 forward)
    {
        this.mesh = mesh;
        this.triangleIndex = triangleIndex;
        this.barycentricCoordinate = barycentricCoordinate;
        this.forward = forward;
        Follow();
    }

    void LateUpdate()
    {
        if (mesh)
            Follow();
    }

    // Faces into the surface, keeping the roll of the shot that placed it.
    void Follow()
    {
        Vector3 normal;
        transform.position = mesh.SurfacePoint(triangleIndex, barycentricCoordinate, out normal);
        transform.rotation = Quaternion.FromToRotation(forward, -normal) * Quaternion.LookRotation(forward);
    }
}
