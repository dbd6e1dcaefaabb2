namespace MLModule
{
    /// <summary>State of the LED control shared with the UI.</summary>
    public static class CCLED
    {
        /// <summary>The mobile (EM) control mode, 0, 1 or 2; the UI's mobile watcher switches on it.</summary>
        public static int RegEMControl = 0;
    }
}
