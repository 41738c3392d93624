// Replacement for the voxel world library (outside code that can't be had here): the block map and its collider.
using UnityEngine;

// Cell (x, y, z) is the unit box from (x, y, z) to (x + 1, y + 1, z + 1); the map sits at the world origin.
public class Map : MonoBehaviour
{
    public static Map instance;
    public int sizeX, sizeY, sizeZ;
    DataBlock[] cells = new DataBlock[0];

    void Awake()
    {
        instance = this;
    }

    public void SetSize(int x, int y, int z)
    {
        sizeX = x; sizeY = y; sizeZ = z;
        cells = new DataBlock[x * y * z];
    }

    public bool IsInside(Vector3i p) =>
        p.x >= 0 && p.y >= 0 && p.z >= 0 && p.x < sizeX && p.y < sizeY && p.z < sizeZ;

    public DataBlock GetBlock(Vector3i p) => IsInside(p) ? cells[(p.x * sizeY + p.y) * sizeZ + p.z] : new DataBlock();

    public void SetBlock(Vector3i p, DataBlock data)
    {
        if (IsInside(p)) cells[(p.x * sizeY + p.y) * sizeZ + p.z] = data;
    }
}

// On the map's object (layer 2, so Physics.Raycast passes it); CharacterController.Move stops on solid blocks through it.
public class MapCollider : Collider
{
    Map map;

    Map Map => map != null ? map : (map = GetComponent<Map>());

    public override Bounds bounds
    {
        get
        {
            Map m = Map;
            Vector3 size = m != null ? new Vector3(m.sizeX, m.sizeY, m.sizeZ) : Vector3.zero;
            return new Bounds(size * 0.5f, size);
        }
    }

    public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit();
        Vector3i cell, before, normal;
        float t;
        if (!MapRayIntersection.Walk(Map, ray, maxDistance, true, out cell, out before, out normal, out t)) return false;
        hitInfo.point = ray.origin + ray.direction.normalized * t;
        hitInfo.distance = t;
        hitInfo.normal = normal;
        hitInfo.collider = this;
        return true;
    }
}

// Added to the map after loading; building the meshes is the renderer's work, not rebuilt here.
public class RuntimeBuilder : MonoBehaviour { }
