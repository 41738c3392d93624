// Replacement for the voxel world library (outside code that can't be had here): rays through the block map.
using System;
using UnityEngine;

public static class MapRayIntersection
{
    // True when a non-empty block is hit within distance; distance becomes the hit's.
    public static bool Raycast(Map map, Ray ray, ref float distance)
    {
        Vector3i hit, before, normal;
        float t;
        if (!Walk(map, ray, distance, false, out hit, out before, out normal, out t)) return false;
        distance = t;
        return true;
    }

    // hit: the first non-empty cell within max; before: the cell crossed just before it (hit itself when the ray starts there).
    public static bool Raycast(Map map, Ray ray, float max, out Vector3i hit, out Vector3i before)
    {
        Vector3i normal;
        float t;
        return Walk(map, ray, max, false, out hit, out before, out normal, out t);
    }

    // Amanatides-Woo walk from the origin's cell, clipped to the map's box; normal is the entered face's (zero in the origin cell).
    // solidOnly (the collider): only solid blocks stop the ray, and, as with any box collider, not the one it starts inside.
    internal static bool Walk(Map map, Ray ray, float max, bool solidOnly, out Vector3i hit, out Vector3i before, out Vector3i normal, out float distance)
    {
        hit = before = normal = default;
        distance = 0;
        if (map == null) return false;
        Vector3 o = ray.origin, d = ray.direction.normalized;
        Span<float> org = stackalloc float[] { o.x, o.y, o.z }, dir = stackalloc float[] { d.x, d.y, d.z };
        Span<float> tMax = stackalloc float[3], tDelta = stackalloc float[3];
        Span<int> size = stackalloc int[] { map.sizeX, map.sizeY, map.sizeZ }, cell = stackalloc int[3], step = stackalloc int[3];
        float exit = max;
        for (int a = 0; a < 3; a++)
        {
            cell[a] = (int)Math.Floor(org[a]);
            step[a] = Math.Sign(dir[a]);
            if (dir[a] == 0)
            {
                if (org[a] < 0 || org[a] > size[a]) return false;
                tMax[a] = tDelta[a] = float.PositiveInfinity;
                continue;
            }
            float t0 = -org[a] / dir[a], t1 = (size[a] - org[a]) / dir[a];
            if (t1 < t0) (t0, t1) = (t1, t0);
            if (t0 > exit || t1 < 0) return false;
            exit = Math.Min(exit, t1);
            tDelta[a] = 1f / Math.Abs(dir[a]);
            tMax[a] = (dir[a] > 0 ? cell[a] + 1 - org[a] : org[a] - cell[a]) * tDelta[a];
        }
        if (step[0] == 0 && step[1] == 0 && step[2] == 0) exit = 0;
        float t = 0;
        var prev = new Vector3i(cell[0], cell[1], cell[2]);
        var face = new Vector3i(0, 0, 0);
        while (t <= exit)
        {
            var cur = new Vector3i(cell[0], cell[1], cell[2]);
            Block b = map.GetBlock(cur).block;
            if (b != null && (!solidOnly || (b.IsSolid() && cur != prev)))
            {
                hit = cur; before = prev; normal = face; distance = t;
                return true;
            }
            prev = cur;
            int axis = tMax[0] <= tMax[1] ? (tMax[0] <= tMax[2] ? 0 : 2) : (tMax[1] <= tMax[2] ? 1 : 2);
            t = tMax[axis];
            cell[axis] += step[axis];
            tMax[axis] += tDelta[axis];
            face = new Vector3i(axis == 0 ? -step[0] : 0, axis == 1 ? -step[1] : 0, axis == 2 ? -step[2] : 0);
        }
        return false;
    }
}
