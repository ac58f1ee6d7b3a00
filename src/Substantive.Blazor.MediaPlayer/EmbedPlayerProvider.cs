namespace Substantive.Blazor.MediaPlayer;

/// <summary>
///     The provider that hosts an embedded video.
/// </summary>
public enum EmbedPlayerProvider
{
    /// <summary>
    ///     The address belongs to no known provider.
    /// </summary>
    Unknown,

    /// <summary>
    ///     A YouTube video.
    /// </summary>
    Youtube,

    /// <summary>
    ///     A Vimeo video.
    /// </summary>
    Vimeo
}
