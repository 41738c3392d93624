/// <summary>
/// Four block facings stored as byte values 0 through 3.
/// </summary>
public enum BlockDirection : byte
{
    FORWARD,
    RIGHT,
    BACKWARD,
    LEFT
}
