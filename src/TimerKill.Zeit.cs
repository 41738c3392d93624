/// <summary>
/// The rest of TimerKill: the seconds to wait before the object is destroyed.
/// </summary>
public partial class TimerKill {
	public int Zeit;
}
