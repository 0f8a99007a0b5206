namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Gravity any view can have.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// View is anchored to the top.
        /// </summary>
        TOP = 48,

        /// <summary>
        /// View is anchored to the bottom.
        /// </summary>
        BOTTOM = 80,

        /// <summary>
        /// View is anchored to the left.
        /// </summary>
        LEFT = 3,

        /// <summary>
        /// View is anchored to the right.
        /// </summary>
        RIGHT = 5,

        /// <summary>
        /// View is anchored to the center.
        /// </summary>
        CENTER_HORIZONTAL = 1
    }
}
