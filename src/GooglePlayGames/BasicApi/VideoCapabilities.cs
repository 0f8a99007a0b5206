namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Mode the video can be recorded to.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Video Capture Mode is Unknown.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Video will be recorded to a file.
        /// </summary>
        File = 0,

        /// <summary>
        /// Video will be recorded to a stream.
        /// </summary>
        Stream = 1
    }

    /// <summary>
    /// Overlay State of Video.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// State is unknown.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Overlay is shown.
        /// </summary>
        Shown = 1,

        /// <summary>
        /// Recording has started.
        /// </summary>
        Started = 2,

        /// <summary>
        /// Recording has stopped.
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// Overlay was dismissed.
        /// </summary>
        Dismissed = 4
    }

    /// <summary>
    /// Quality level for the video.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Quality level is unknown.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Quality level is SD.
        /// </summary>
        SD = 0,

        /// <summary>
        /// Quality level is HD.
        /// </summary>
        HD = 1,

        /// <summary>
        /// Quality level is XHD.
        /// </summary>
        XHD = 2,

        /// <summary>
        /// Quality level is Full HD.
        /// </summary>
        FullHD = 3,
    }
}
