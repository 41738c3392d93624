// Replacement for the voxel world library (outside code that can't be had here): sun and glow light maps.
using System;

// Sun light per column: a cell above the column's highest solid block is under open sky, in the ray and lit 15; others 0.
public class SunLightmap
{
    public static SunLightmap instance;
    public readonly SunRayMap raymap;

    public SunLightmap(int sizeX, int sizeZ)
    {
        raymap = new SunRayMap(sizeX, sizeZ);
    }

    public int GetLight(Vector3i p) => raymap.IsRay(p) ? 15 : 0;

    public void UpdateColumn(Map map, int x, int z)
    {
        int y = map.sizeY - 1;
        while (y >= 0)
        {
            Block b = map.GetBlock(new Vector3i(x, y, z)).block;
            if (b != null && b.IsSolid()) break;
            y--;
        }
        raymap.SetHeight(x, z, y + 1);
    }
}

// Per column the lowest y open to the sky; outside the map's columns everything is.
public class SunRayMap
{
    readonly int sizeX, sizeZ;
    readonly int[] heights;

    public SunRayMap(int sizeX, int sizeZ)
    {
        this.sizeX = sizeX; this.sizeZ = sizeZ;
        heights = new int[sizeX * sizeZ];
    }

    bool Inside(int x, int z) => x >= 0 && z >= 0 && x < sizeX && z < sizeZ;

    public void SetHeight(int x, int z, int h)
    {
        if (Inside(x, z)) heights[x * sizeZ + z] = h;
    }

    public bool IsRay(Vector3i p) => !Inside(p.x, p.z) || p.y >= heights[p.x * sizeZ + p.z];
}

// Light of glowing blocks; none exist in the block set, so every stored value stays 0.
public class GlowLightmap
{
    public static GlowLightmap instance;
    readonly int sizeX, sizeY, sizeZ;
    readonly byte[] light;

    public GlowLightmap(int sizeX, int sizeY, int sizeZ)
    {
        this.sizeX = sizeX; this.sizeY = sizeY; this.sizeZ = sizeZ;
        light = new byte[sizeX * sizeY * sizeZ];
    }

    public int GetLight(Vector3i p)
    {
        if (p.x < 0 || p.y < 0 || p.z < 0 || p.x >= sizeX || p.y >= sizeY || p.z >= sizeZ) return 0;
        return light[(p.x * sizeY + p.y) * sizeZ + p.z];
    }
}

public static class MapLightComputer
{
    public static void ComputeSunLight(SunLightmap light, Map map)
    {
        for (int x = 0; x < map.sizeX; x++)
            for (int z = 0; z < map.sizeZ; z++)
                light.UpdateColumn(map, x, z);
    }
}
