namespace Nui
{
    // How the lines of a flowing text sit within its width.
    public enum Alignment
    {
        Centred,
        FlushLeft,
    }
}
