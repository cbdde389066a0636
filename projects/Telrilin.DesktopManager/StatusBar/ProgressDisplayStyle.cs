namespace StatusBar
{
    /// <summary>
    /// Represents the direction and style of progress.
    /// </summary>
    public enum ProgressDisplayStyle
    {
        /// <summary>
        /// A marquee progress bar.  
        /// </summary>
        Infinite,

        /// <summary>
        /// A block fills the bar from left to right
        /// </summary>
        LeftToRight,

        /// <summary>
        /// A block fills the bar from right to left
        /// </summary>
        RightToLeft,

        /// <summary>
        /// A block fills the bar from bottom to top
        /// </summary>
        BottomToTop,

        /// <summary>
        /// A block fills the bar from top to bottom
        /// </summary>
        TopToBottom
    };
}
