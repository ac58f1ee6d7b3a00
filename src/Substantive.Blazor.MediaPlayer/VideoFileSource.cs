namespace Substantive.Blazor.MediaPlayer;

/// <summary>
///     Represents a video file source that can be played by the media player.
/// </summary>
public record VideoFileSource : Source
{
    /// <summary>
    ///     Gets or sets a value indicating whether this source is the default/primary source.
    /// </summary>
    public bool IsDefault { get; set; }

    /// <summary>
    ///     Gets or sets an optional size hint for the source (e.g. bytes or bitrate).
    /// </summary>
    public int Size { get; set; }
}
