namespace System.Windows
{
    /// <summary>
    /// The primary screen size; a client without a screen reports 0 x 0.
    /// </summary>
    public static class SystemParameters
    {
        public static double PrimaryScreenWidth { get; set; }
        public static double PrimaryScreenHeight { get; set; }
    }
}
