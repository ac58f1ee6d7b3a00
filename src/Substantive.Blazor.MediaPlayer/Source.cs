using System.Diagnostics;
using System.IO;

namespace Substantive.Blazor.MediaPlayer;

/// <summary>
///     Base record type for media sources.
/// </summary>
[DebuggerDisplay("SourceUri:{sourceUri}, FileName:{FileName}, MimeType:{MimeType}")]
public abstract record Source
{
    /// <summary>
    /// Null until Src is first assigned; reading Src, IsLink, FileName or MimeType before that
    /// fails.
    /// </summary>
    private Uri sourceUri;

    /// <summary>
    ///     Gets or sets the source URI as a string.
    /// </summary>
    public virtual string Src
    {
        get => sourceUri.OriginalString;
        set
        {
            // Null, empty and whitespace-only values are rejected; derived types that override Src
            // must call this setter to store a value.
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException("Source URI cannot be null or whitespace.", nameof(value));
            }

            // RelativeOrAbsolute lets paths such as "media/clip.mp4" pass. OriginalString returns
            // the text exactly as given.
            sourceUri = new Uri(value, UriKind.RelativeOrAbsolute);
        }
    }

    /// <summary>
    ///     Gets a value indicating whether the source is a link (remote file).
    /// </summary>
    public bool IsLink => sourceUri.IsAbsoluteUri && !sourceUri.IsFile;

    /// <summary>
    ///     Gets the file name extracted from the source URI.
    /// </summary>
    public string FileName => Path.GetFileName(Src.Split('?', '#')[0]);

    /// <summary>
    ///     Gets the MIME type of the file based on its extension.
    /// </summary>
    public string MimeType => HeyRed.Mime.MimeTypesMap.GetMimeType(FileName);
}
