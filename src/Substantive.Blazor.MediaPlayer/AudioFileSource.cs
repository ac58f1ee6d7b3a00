namespace Substantive.Blazor.MediaPlayer;

/// <summary>
///     Represents an audio file source that can be played by the media player.
/// </summary>
public record AudioFileSource : Source;
