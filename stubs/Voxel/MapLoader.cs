// Replacement for the voxel world library (outside code that can't be had here): loading maps and changing blocks.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MapLoader
{
    // Format: three size bytes X, Y, Z, then one byte a cell indexing BlockSet.instance's list (0 = air), index (x * Y + y) * Z + z.
    public static void Import(byte[] data, string path)
    {
        if (data == null || data.Length < 3) throw new ArgumentException("map data too short: " + path);
        int sx = data[0], sy = data[1], sz = data[2];
        if (data.Length < 3 + sx * sy * sz) throw new ArgumentException("map data cut short: " + path);
        Map map = Map.instance;
        if (map == null)
        {
            var go = new GameObject("Map");
            go.layer = 2;
            map = go.AddComponent<Map>();
            Map.instance = map;
        }
        if (map.GetComponent<MapCollider>() == null) map.gameObject.AddComponent<MapCollider>();
        List<Block> blocks = BlockSet.instance != null ? BlockSet.instance.GetBlocks() : new List<Block>();
        map.SetSize(sx, sy, sz);
        int i = 3;
        for (int x = 0; x < sx; x++)
            for (int y = 0; y < sy; y++)
                for (int z = 0; z < sz; z++, i++)
                {
                    int id = data[i];
                    Block b = id > 0 && id < blocks.Count ? blocks[id] : null;
                    if (b != null) map.SetBlock(new Vector3i(x, y, z), new DataBlock(b, BlockDirection.FORWARD));
                }
        SunLightmap.instance = new SunLightmap(sx, sz);
        GlowLightmap.instance = new GlowLightmap(sx, sy, sz);
    }
}

public static class MapBuilder
{
    public static void SetBlockAndRebuild(Map map, Vector3i pos, DataBlock data)
    {
        if (map == null || !map.IsInside(pos)) return;
        map.SetBlock(pos, data);
        if (SunLightmap.instance != null) SunLightmap.instance.UpdateColumn(map, pos.x, pos.z);
    }
}
