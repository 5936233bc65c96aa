namespace Nui
{
    // Which edge of a control sits on its position.
    public enum HorizontalAnchor
    {
        Left,
        Centre,
        Right,
    }
}
