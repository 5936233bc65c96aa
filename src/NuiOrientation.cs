/*
 * Picks a slider's axis: Horizontal moves along x, Vertical along y.
 */
namespace Nui
{
    public enum Orientation
    {
        Horizontal,
        Vertical,
    }
}
