using System.Text.RegularExpressions;

namespace Substantive.Blazor.MediaPlayer;

/// <summary>
///     Represents an embedded video content source. E.g. YouTube, Vimeo
/// </summary>
public partial record EmbedVideoContent : Source
{
    /// <summary>
    ///     Gets or sets the embed video provider.
    /// </summary>
    public EmbedPlayerProvider Provider { get; set; }

    /// <summary>
    ///     Gets the video ID extracted from the provider URL.
    /// </summary>
    public string EmbedId { get; private set; }

    /// <summary>
    ///     Gets or sets the URI for the video source. Setting this value will automatically
    ///     parse the video ID and determine the provider.
    /// </summary>
    public override string Src
    {
        get => base.Src;
        set
        {
            // Blank input clears EmbedId and Provider and returns before the base setter, so it
            // does not throw here, and the previous Src is kept.
            if (string.IsNullOrWhiteSpace(value))
            {
                EmbedId = string.Empty;
                Provider = EmbedPlayerProvider.Unknown;

                return;
            }

            // Both patterns run with a 100 ms timeout; a match that exceeds it throws
            // RegexMatchTimeoutException out of this setter.
            Match youtubeMatch = ValidateYoutubeUrl().Match(value);
            Match vimeoMatch = ValidateVimeoUrl().Match(value);

            // YouTube is checked first, so a value matching both patterns is treated as YouTube.
            if (youtubeMatch.Success)
            {
                // Group 1 is the 11-character ID, e.g. "youtu.be/abcdefghijk?t=5" gives
                // "abcdefghijk".
                EmbedId = youtubeMatch.Groups[1].Value;
                Provider = EmbedPlayerProvider.Youtube;
            }
            else if (vimeoMatch.Success)
            {
                // Group 1 is the run of digits after the host, e.g. "vimeo.com/12345/extra" gives
                // "12345".
                EmbedId = vimeoMatch.Groups[1].Value;
                Provider = EmbedPlayerProvider.Vimeo;
            }
            else
            {
                EmbedId = string.Empty;
                Provider = EmbedPlayerProvider.Unknown;
            }

            // Unrecognised URLs are still stored, with Provider set to Unknown.
            base.Src = value;
        }
    }

    /// <summary>
    ///     Validates and extracts the video ID from a YouTube URL.
    /// </summary>
    /// <returns>A regex that matches YouTube URLs and captures the video ID.</returns>
    [GeneratedRegex(@"(?:https?:\/\/)?(?:www\.)?(?:youtube\.com\/(?:[^\/\n\s]+\/\S+\/|(?:v|e(?:mbed)?)\/|.*[?&]v=)|youtu\.be\/)([a-zA-Z0-9_-]{11})", RegexOptions.Compiled, 100)]
    private static partial Regex ValidateYoutubeUrl();

    /// <summary>
    ///     Validates and extracts the video ID from a Vimeo URL.
    /// </summary>
    /// <returns>A regex that matches Vimeo URLs and captures the video ID.</returns>
    [GeneratedRegex(@"(?:https?:\/\/)?(?:www\.)?vimeo\.com\/(\d+)", RegexOptions.Compiled, 100)]
    private static partial Regex ValidateVimeoUrl();
}
