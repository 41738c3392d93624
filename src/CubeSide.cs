/// <summary>
/// Enables us to track which side of a cube a certain part of a mesh is located on, for UV mapping purposes.
/// </summary>
public enum CubeSide
{
    /// <summary>
    /// Front = -y
    /// Back = +y
    /// Right = +x
    /// Left = -x
    /// Top = +z
    /// Bottom = -z
    /// </summary>
    Front = 0,
    /// <summary>
    /// Values 0 to 5 follow the axis mapping given above, where Front is -y and Top is +z.
    /// </summary>
    Back = 1,
    Right = 2,
    Left = 3,
    Top = 4,
    Bottom = 5,
}
