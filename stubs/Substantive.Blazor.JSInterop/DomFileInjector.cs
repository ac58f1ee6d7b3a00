// Stand-in for the maker's Substantive.Blazor.JSInterop package, which is not used here: does the work in the page
// through wwwroot/DomFileInjector.js.
using Microsoft.JSInterop;

namespace Substantive.Blazor.JSInterop;

/// <summary>
///     Adds script and style files to the page through JavaScript interop.
/// </summary>
/// <param name="jsRuntime">JavaScript runtime for accessing browser APIs.</param>
public class DomFileInjector(IJSRuntime jsRuntime) : IDomFileInjector
{
    private readonly Lazy<Task<IJSObjectReference>> jsModuleTask = new(() =>
        jsRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/Substantive.Blazor.JSInterop/DomFileInjector.js").AsTask());

    /// <inheritdoc />
    public async ValueTask LoadJavaScriptFileAsync(string src, string type, bool async, bool defer, string integrity, CancellationToken cancellationToken = default)
    {
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        await jsModule.InvokeVoidAsync("loadScript", cancellationToken, src, type, async, defer, integrity).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async ValueTask LoadCSSFileAsync(string src, string integrity, CancellationToken cancellationToken = default)
    {
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        await jsModule.InvokeVoidAsync("loadStyle", cancellationToken, src, integrity).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async ValueTask UnloadJavaScriptFileAsync(string src)
    {
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        await jsModule.InvokeVoidAsync("unloadScript", src).ConfigureAwait(false);
    }
}
