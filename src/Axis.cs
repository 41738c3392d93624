/// <summary>
///     Indicates a coordinate axis.
/// </summary>
internal enum Axis
{
	/// <summary>
    ///     The X axis (horizontal).
    /// </summary>
    X,

	/// <summary>
    ///     The Y axis (vertical).
    /// </summary>
    Y,

    /// <summary>
    /// Both X and Y axes.
    /// </summary>
    X_AND_Y
}
