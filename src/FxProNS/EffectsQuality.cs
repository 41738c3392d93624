/*
 * Four effects quality levels, valued 0 (High) through 3 (Fastest).
 */
namespace FxProNS
{
    public enum EffectsQuality
    {
        High,
        Normal,
        Fast,
        Fastest
    }
}
