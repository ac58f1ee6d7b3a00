namespace Substantive.Blazor.MediaPlayer;

/// <summary>
///     Represents a video caption source with language-specific information.
/// </summary>
public record VideoCaptionSource : Source
{
    /// <summary>
    ///     Gets or sets the source language code of the caption file (e.g. en, nl).
    /// </summary>
    public string SrcLang { get; set; }

    /// <summary>
    ///     Gets or sets the language label to display to the end-user in the HTML.
    /// </summary>
    public string LanguageLabel { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the caption is the default when the track element loads. Only one track
    ///     element can have this attribute specified.
    /// </summary>
    public bool IsDefault { get; set; }
}
