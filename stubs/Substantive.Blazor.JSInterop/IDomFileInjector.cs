// Stand-in for the maker's Substantive.Blazor.JSInterop package, which is not used here: only the members that
// Substantive.Blazor.MediaPlayer calls.
namespace Substantive.Blazor.JSInterop;

/// <summary>
///     Adds script and style files to the page and removes them again.
/// </summary>
public interface IDomFileInjector
{
    /// <summary>
    ///     Adds a script element for <paramref name="src" /> to the document's head once, and completes when it has loaded.
    /// </summary>
    /// <param name="src">Address of the script.</param>
    /// <param name="type">Type of the script, e.g. text/javascript.</param>
    /// <param name="async">Whether the script runs asynchronously.</param>
    /// <param name="defer">Whether the script is deferred.</param>
    /// <param name="integrity">Subresource integrity hash of the script, if any.</param>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask LoadJavaScriptFileAsync(string src, string type, bool async, bool defer, string integrity, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Adds a stylesheet link for <paramref name="src" /> to the document's head once, and completes when it has loaded.
    /// </summary>
    /// <param name="src">Address of the stylesheet.</param>
    /// <param name="integrity">Subresource integrity hash of the stylesheet, if any.</param>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask LoadCSSFileAsync(string src, string integrity, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Removes the script element for <paramref name="src" /> from the document.
    /// </summary>
    /// <param name="src">Address of the script.</param>
    ValueTask UnloadJavaScriptFileAsync(string src);
}
