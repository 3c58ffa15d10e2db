namespace Lanvarel
{
    /// <summary>
    /// Window message numbers, as in the Win32 headers.
    /// </summary>
    public enum WM
    {
        MOVE = 0x0003,
        SETFOCUS = 0x0007,
        ENABLE = 0x000A,
        PAINT = 0x000F,
        NCMOUSEMOVE = 0x00A0,
        NCLBUTTONDOWN = 0x00A1,
        NCLBUTTONUP = 0x00A2,
        SYSCOMMAND = 0x0112,
        TIMER = 0x0113,
        SYSTIMER = 0x0118,
        MOUSEFIRST = 0x0200,
        MOUSEHOVER = 0x02A1,
        NCMOUSELEAVE = 0x02A2,
        MOUSELEAVE = 0x02A3,
        USER = 0x0400
    }
}
