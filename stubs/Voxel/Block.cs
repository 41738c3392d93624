// Replacement for the voxel world library (outside code that can't be had here): blocks, the block set and map cells.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Blocks { }

[Serializable]
public class Block
{
    public string name;
    public float _power;    // break time in seconds at weapon power 1
    public int _type;       // break-sound index
    public int blockID;     // item id of the block's pickup

    public virtual bool IsSolid() => name != "Water";
}

// Plants: drawn as crossed quads, walked through.
[Serializable]
public class CrossBlock : Block
{
    public override bool IsSolid() => false;
}

// The block list set as in the inspector; entry 0 is air and is left null (map byte 0 is always air).
public class BlockSet : MonoBehaviour
{
    public static BlockSet instance;
    public List<Block> blocks = new List<Block>();

    void Awake()
    {
        instance = this;
    }

    public List<Block> GetBlocks() => blocks;
}

public struct DataBlock
{
    public Block block;     // null when the cell is empty
    public BlockDirection direction;

    public DataBlock(Block block, BlockDirection direction)
    {
        this.block = block; this.direction = direction;
    }

    public override string ToString() => block != null ? block.name : "";
}
