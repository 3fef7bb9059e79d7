/*
 * The small types of the DRC system: what a query hits, the ray it casts, the per-frame cache
 * entries, the oriented box of the overlap queries, the enums of the demo weapons and the debug
 * marker helper.
 */
using UnityEngine;

public enum ObjectType { Collider, SkinnedMesh, RigidMesh }

public enum FireType { RayCast, RayCastAll, Shotgun, ShotgunAll, Projectile }

public enum ProjectileType { bullet, grenade }

public class DRCHitInfo
{
    public GameObject hitObject;
    public Renderer hitObjectRenderer;
    public Transform shapeTransform;
    public Vector3 hitPoint;
    public Vector3 hitNormal;
    public float hitDistance = float.MaxValue;
    public Vector3 barycentricCoordinate;
    public Vector2 textureCoordinates;
    public int triangleIndex = -1;
    public string drcTag;
    public ObjectType hitObjectType;
    public DRCM drcmObject;

    public DRCHitInfo CopyTo()
    {
        return (DRCHitInfo)MemberwiseClone();
    }

    public void Clear()
    {
        hitObject = null;
        hitObjectRenderer = null;
        shapeTransform = null;
        drcmObject = null;
        drcTag = null;
        hitDistance = float.MaxValue;
        triangleIndex = -1;
    }
}

public class DRCRay
{
    public Vector3 P0;
    public Vector3 P1;

    public DRCRay(Vector3 origin, Vector3 direction)
    {
        P0 = origin;
        P1 = direction;
    }

    public static DRCRay RayCastMainCam()
    {
        Transform cam = Camera.main.transform;
        return new DRCRay(cam.position, cam.forward);
    }

    public static DRCRay RayCastMouseClick()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        return new DRCRay(ray.origin, ray.direction);
    }

    public DRCRay CopyTo()
    {
        return new DRCRay(P0, P1);
    }

    public bool Equals(DRCRay other)
    {
        return !ReferenceEquals(other, null) && P0.Equals(other.P0) && P1.Equals(other.P1);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as DRCRay);
    }

    public override int GetHashCode()
    {
        return P0.GetHashCode() ^ P1.GetHashCode();
    }
}

public class CachedObjects
{
    public DRCRay ray;
    public float distance;
    public bool ignoreColliders;
    public DRCHitInfo[] hitInfos;
    public string[] groupdIDs;

    public CachedObjects(DRCRay ray, float distance, bool ignoreColliders, DRCHitInfo[] hitInfos, string[] groupIDs)
    {
        this.ray = ray;
        this.distance = distance;
        this.ignoreColliders = ignoreColliders;
        this.hitInfos = hitInfos;
        groupdIDs = groupIDs;
    }
}

// An oriented box: its centre, its three unit axes and its half sizes along them.
public struct OBB
{
    public Vector3 center;
    public Vector3[] axes;
    public Vector3 extents;

    public OBB(Vector3 center, Vector3 axisX, Vector3 axisY, Vector3 axisZ, Vector3 extents)
    {
        this.center = center;
        axes = new Vector3[] { axisX, axisY, axisZ };
        this.extents = extents;
    }

    public Vector3 ToLocal(Vector3 p)
    {
        Vector3 d = p - center;
        return new Vector3(Vector3.Dot(d, axes[0]), Vector3.Dot(d, axes[1]), Vector3.Dot(d, axes[2]));
    }

    public bool Contains(Vector3 p)
    {
        Vector3 l = ToLocal(p);
        return Mathf.Abs(l.x) <= extents.x && Mathf.Abs(l.y) <= extents.y && Mathf.Abs(l.z) <= extents.z;
    }

    // Separating axis test of a triangle against the box: the box axes, the triangle normal and
    // the nine cross products of box axes and triangle edges.
    public bool Intersects(Vector3 a, Vector3 b, Vector3 c)
    {
        Vector3[] v = { ToLocal(a), ToLocal(b), ToLocal(c) };
        Vector3[] e = { v[1] - v[0], v[2] - v[1], v[0] - v[2] };
        Vector3[] box = { Vector3.right, Vector3.up, Vector3.forward };
        if (Separates(Vector3.Cross(e[0], e[1]), v)) return false;
        foreach (Vector3 axis in box)
        {
            if (Separates(axis, v)) return false;
            foreach (Vector3 edge in e)
                if (Separates(Vector3.Cross(axis, edge), v)) return false;
        }
        return true;
    }

    bool Separates(Vector3 axis, Vector3[] v)
    {
        float r = extents.x * Mathf.Abs(axis.x) + extents.y * Mathf.Abs(axis.y) + extents.z * Mathf.Abs(axis.z);
        float p0 = Vector3.Dot(v[0], axis), p1 = Vector3.Dot(v[1], axis), p2 = Vector3.Dot(v[2], axis);
        return Mathf.Min(p0, Mathf.Min(p1, p2)) > r || Mathf.Max(p0, Mathf.Max(p1, p2)) < -r;
    }
}

public static class DRCD
{
    // A marker at a hit point: a blank object without a collider, so it never blocks a later ray.
    public static GameObject CreateSphere(Vector3 position, float size, string name)
    {
        GameObject sphere = new GameObject(name);
        sphere.transform.position = position;
        sphere.transform.localScale = Vector3.one * size;
        return sphere;
    }
}
