/*
 * Three scanner kinds: Camera 0, Laser 1 and TerminalPro 2.
 */
namespace Shared
{
    public enum ScannerType
    {
        Camera,
        Laser,
        TerminalPro
    }
}
