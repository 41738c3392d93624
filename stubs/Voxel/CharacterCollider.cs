// Replacement for the voxel world library (outside code that can't be had here): a character's box against block cells.
using UnityEngine;

public class CharacterCollider : MonoBehaviour
{
    public Vector3 pos;     // centre of the character's box
    public Vector3 size = new Vector3(0.6f, 1.8f, 0.6f);
}

public static class BoxCollision
{
    // Null when the cell's unit box and the character's box do not strictly overlap; otherwise the shortest push out of the cell.
    public static Vector3? GetContactBoxCharacter(Vector3i cell, CharacterCollider character)
    {
        Vector3 c = character.pos, h = character.size * 0.5f;
        float px = Push(c.x, h.x, cell.x), py = Push(c.y, h.y, cell.y), pz = Push(c.z, h.z, cell.z);
        if (px == 0 || py == 0 || pz == 0) return null;
        float ax = System.Math.Abs(px), ay = System.Math.Abs(py), az = System.Math.Abs(pz);
        if (ax <= ay && ax <= az) return new Vector3(px, 0, 0);
        return ay <= az ? new Vector3(0, py, 0) : new Vector3(0, 0, pz);
    }

    // Depth of the overlap on one axis, signed away from the cell's middle; 0 when apart or only touching.
    static float Push(float centre, float half, int cell)
    {
        float depth = System.Math.Min(centre + half, cell + 1) - System.Math.Max(centre - half, cell);
        if (depth <= 0) return 0;
        return centre >= cell + 0.5f ? depth : -depth;
    }
}
