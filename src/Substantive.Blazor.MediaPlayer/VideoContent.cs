namespace Substantive.Blazor.MediaPlayer;

/// <summary>
///     Container for video sources and associated captions.
/// </summary>
public record VideoContent
{
    /// <summary>
    ///     Gets or sets the collection of video files.
    /// </summary>
    public ICollection<VideoFileSource> VideoFiles { get; set; } = new List<VideoFileSource>();

    /// <summary>
    ///     Gets or sets the collection of video caption files.
    /// </summary>
    public ICollection<VideoCaptionSource> VideoCaptionFiles { get; set; } = new List<VideoCaptionSource>();
}
