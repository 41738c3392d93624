// Replacement for the voxel world library (outside code that can't be had here): integer cell coordinates.
using System;
using UnityEngine;

[Serializable]
public struct Vector3i : IEquatable<Vector3i>
{
    public int x, y, z;

    public Vector3i(int x, int y, int z)
    {
        this.x = x; this.y = y; this.z = z;
    }

    public static Vector3i operator +(Vector3i a, Vector3i b) => new Vector3i(a.x + b.x, a.y + b.y, a.z + b.z);
    // Implicit (so also usable as a cast): Builder passes cells straight to Vector3.Distance.
    public static implicit operator Vector3(Vector3i v) => new Vector3(v.x, v.y, v.z);
    public static bool operator ==(Vector3i a, Vector3i b) => a.x == b.x && a.y == b.y && a.z == b.z;
    public static bool operator !=(Vector3i a, Vector3i b) => !(a == b);
    public bool Equals(Vector3i o) => this == o;
    public override bool Equals(object o) => o is Vector3i v && this == v;
    public override int GetHashCode() => HashCode.Combine(x, y, z);
    public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
}
