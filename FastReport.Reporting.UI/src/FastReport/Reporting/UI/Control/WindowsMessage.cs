namespace FastReport.Reporting.UI.Control
{
    /// <summary>
    /// Win32 window messages, as their numbers.
    /// </summary>
    public static class WindowsMessage
    {
        public enum WM
        {
            KEYFIRST = 0x0100,
            KEYUP = 0x0101,
            LBUTTONDOWN = 0x0201,
            LBUTTONDBLCLK = 0x0203,
        }
    }
}
