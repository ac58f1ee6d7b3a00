using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Substantive.Blazor.JSInterop;

namespace Substantive.Blazor.MediaPlayer;

/// <summary>
///     Provides a Blazor wrapper around the Plyr.js media player.
/// </summary>
/// <param name="jsRuntime">JavaScript runtime for accessing browser APIs.</param>
/// <param name="domFileInjector">Service for injecting script and style resources into the document.</param>
public class PlyrJSRuntime(IJSRuntime jsRuntime, IDomFileInjector domFileInjector) : IMediaPlayer, IAsyncDisposable
{
    private const string ScriptSrc = "https://cdn.plyr.io/3.8.3/plyr.js";
    /// <summary>
    /// Each hash must change together with its URL, or the browser will refuse to run the fetched
    /// file.
    /// </summary>
    private const string ScriptSrcSri = "sha384-pktu65iUnml/7ByBggeT/l+RbwAasKUNTdEjXw4/frL3OJz6Eexy9g3qXZ4sHQGR";
    private const string CssSrc = "https://cdn.plyr.io/3.8.3/plyr.css";
    private const string CssSrcSri = "sha384-mWgx5KwsVShLoiXSRO82DWIn+f6hsOnRC3VbXlik2HTBIcBMYI+jAA0PJ7A7EfRL";

    private readonly IJSRuntime jsRuntime = jsRuntime;
    private readonly IDomFileInjector domFileInjector = domFileInjector;

    /// <summary>
    /// Lazy makes the module import run once; every later caller awaits the same task.
    /// </summary>
    private Lazy<Task<IJSObjectReference>> jsModuleTask;
    /// <summary>
    /// Stays true until DisposeAsync, so the script and stylesheet are injected once per instance
    /// lifetime.
    /// </summary>
    private bool loaderInitialized;
    /// <summary>
    /// JS handle returned by initPlayer; null until InitializePlayer completes, and passed as-is to
    /// every player call.
    /// </summary>
    private object mediaPlayerObject;

    /// <summary>
    ///     Initializes the JavaScript module and loads required scripts and styles.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    /// <returns>A task that completes when initialization is finished.</returns>
    private async Task InitializeJsModuleAsync(CancellationToken cancellationToken = default)
    {
        if (jsModuleTask is null)
        {
            // Static web assets of a Razor class library are served under _content/{assembly
            // name}, so renaming the assembly changes this path.
            string scriptPath = $"./_content/{GetType().Assembly.GetName().Name}";
            // The import only starts on the first read of Value, and it uses the cancellation
            // token of the call that created the Lazy.
            jsModuleTask = new Lazy<Task<IJSObjectReference>>(() => jsRuntime.InvokeAsync<IJSObjectReference>("import", cancellationToken, $"{scriptPath}/dist/js/JSInteropAdapter.bundle.js").AsTask());
        }

        if (!loaderInitialized)
        {
            // Async and defer are off, so the player script runs as an ordinary blocking script.
            await domFileInjector.LoadJavaScriptFileAsync(
                ScriptSrc,
                "text/javascript",
                async: false,
                defer: false,
                integrity: ScriptSrcSri,
                cancellationToken: cancellationToken).ConfigureAwait(false);

            await domFileInjector.LoadCSSFileAsync(
                CssSrc,
                integrity: CssSrcSri,
                cancellationToken: cancellationToken).ConfigureAwait(false);

            // Set only after both loads succeed; if either throws, the next call tries to inject
            // them again.
            loaderInitialized = true;
        }
    }

    /// <summary>
    ///     Initializes the Plyr player on the specified element. Uses lazy-loaded script and style injection.
    /// </summary>
    /// <param name="playerElementReference">Reference to the media element to attach the player to.</param>
    /// <param name="mediaPlayerOptions">Options used to initialize the player.</param>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    /// <returns>A task that completes when the player is initialized.</returns>
    public async ValueTask InitializePlayer(ElementReference playerElementReference, MediaPlayerOptions mediaPlayerOptions, CancellationToken cancellationToken = default)
    {
        // Every public method repeats this setup, so any of them can be called first. Before
        // InitializePlayer, though, they pass a null player handle.
        await InitializeJsModuleAsync(cancellationToken).ConfigureAwait(false);
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);

        // A second call overwrites the stored handle with the new player.
        mediaPlayerObject = await jsModule.InvokeAsync<IJSObjectReference>("initPlayer", cancellationToken, playerElementReference, mediaPlayerOptions).ConfigureAwait(false);
    }

    /// <summary>
    ///     Stops playback of the currently loaded media.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    /// <returns>A task that completes when playback has stopped.</returns>
    public async ValueTask StopPlayer(CancellationToken cancellationToken = default)
    {
        await InitializeJsModuleAsync(cancellationToken).ConfigureAwait(false);
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        await jsModule.InvokeVoidAsync("stopPlayer", cancellationToken, mediaPlayerObject).ConfigureAwait(false);
    }

    /// <summary>
    ///     Pauses playback on the player.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    /// <returns>A task that completes when playback has paused.</returns>
    public async ValueTask PausePlayer(CancellationToken cancellationToken = default)
    {
        await InitializeJsModuleAsync(cancellationToken).ConfigureAwait(false);
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        await jsModule.InvokeVoidAsync("pausePlayer", cancellationToken, mediaPlayerObject).ConfigureAwait(false);
    }

    /// <summary>
    ///     Toggles play/pause state on the player.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    /// <returns>A task that completes when the toggle finishes.</returns>
    public async ValueTask TogglePlayPause(CancellationToken cancellationToken = default)
    {
        await InitializeJsModuleAsync(cancellationToken).ConfigureAwait(false);
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        await jsModule.InvokeVoidAsync("togglePlay", cancellationToken, mediaPlayerObject).ConfigureAwait(false);
    }

    /// <summary>
    ///     Toggles full-screen mode for the player.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    /// <returns>A task that completes when the toggle finishes.</returns>
    public async ValueTask ToggleFullScreen(CancellationToken cancellationToken = default)
    {
        await InitializeJsModuleAsync(cancellationToken).ConfigureAwait(false);
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        await jsModule.InvokeVoidAsync("toggleFullScreen", cancellationToken, mediaPlayerObject).ConfigureAwait(false);
    }

    /// <summary>
    ///     Starts playback of the player.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    /// <returns>A task that completes when playback has started.</returns>
    public async ValueTask PlayPlayer(CancellationToken cancellationToken = default)
    {
        await InitializeJsModuleAsync(cancellationToken).ConfigureAwait(false);
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        await jsModule.InvokeVoidAsync("playPlayer", cancellationToken, mediaPlayerObject).ConfigureAwait(false);
    }

    /// <summary>
    ///     Sets the playback speed multiplier for the current media.
    /// </summary>
    /// <param name="speed">Playback speed multiplier (e.g. 1.0 is normal speed).</param>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    /// <returns>A task that completes when the operation finishes.</returns>
    public async ValueTask SetPlaybackSpeed(double speed, CancellationToken cancellationToken = default)
    {
        await InitializeJsModuleAsync(cancellationToken).ConfigureAwait(false);
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        // The multiplier is passed through unchanged, e.g. 1.5 plays at one and a half times
        // normal speed.
        await jsModule.InvokeVoidAsync("setPlaybackSpeed", cancellationToken, mediaPlayerObject, speed).ConfigureAwait(false);
    }

    /// <summary>
    ///     Seeks the media to the requested time.
    /// </summary>
    /// <param name="seekPositionSecond">Time position in seconds to seek to.</param>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    /// <returns>A task that completes when the seek is complete.</returns>
    public async ValueTask SetCurrentTime(float seekPositionSecond, CancellationToken cancellationToken = default)
    {
        await InitializeJsModuleAsync(cancellationToken).ConfigureAwait(false);
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        // Position is in seconds, e.g. 90.5 seeks to 1 min 30.5 s.
        await jsModule.InvokeVoidAsync("setCurrentTime", cancellationToken, mediaPlayerObject, seekPositionSecond).ConfigureAwait(false);
    }

    /// <summary>
    ///     Gets the current playback time in seconds.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    /// <returns>
    ///     A task whose result is the current playback time in seconds.
    /// </returns>
    public async ValueTask<float> GetCurrentTime(CancellationToken cancellationToken = default)
    {
        await InitializeJsModuleAsync(cancellationToken).ConfigureAwait(false);
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        float currentTime = await jsModule.InvokeAsync<float>("getCurrentTime", cancellationToken, mediaPlayerObject).ConfigureAwait(false);

        return currentTime;
    }

    /// <summary>
    ///     Returns true if the playback has reached the end of the track.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    public async ValueTask<bool> IsEnded(CancellationToken cancellationToken = default)
    {
        await InitializeJsModuleAsync(cancellationToken).ConfigureAwait(false);
        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        bool isFinished = await jsModule.InvokeAsync<bool>("isEnded", cancellationToken, mediaPlayerObject).ConfigureAwait(false);

        return isFinished;
    }

    /// <summary>
    ///     Destroys the player instance and releases associated resources.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    /// <returns>A task that completes when the player has been destroyed.</returns>
    public async ValueTask DestroyPlayer(CancellationToken cancellationToken = default)
    {
        // Returns without touching Value so that destroying never triggers the module import; it
        // also skips when no player was created.
        if (jsModuleTask is not { IsValueCreated: true } || mediaPlayerObject is null)
        {
            return;
        }

        IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
        await jsModule.InvokeVoidAsync("destroyPlayer", cancellationToken, mediaPlayerObject).ConfigureAwait(false);
    }

    /// <summary>
    ///     Asynchronously disposes the underlying JavaScript module and unloads injected assets.
    /// </summary>
    /// <returns>A task that completes when disposal is finished.</returns>
    public async ValueTask DisposeAsync()
    {
        // Only disposes the module if the import was started; reading Value otherwise would start
        // it.
        if (jsModuleTask is { IsValueCreated: true })
        {
            IJSObjectReference jsModule = await jsModuleTask.Value.ConfigureAwait(false);
            await jsModule.DisposeAsync().ConfigureAwait(false);

            await domFileInjector.UnloadJavaScriptFileAsync(ScriptSrc).ConfigureAwait(false);
        }

        // Resetting both fields lets the instance be used again: the next call re-imports the
        // module and re-injects the assets.
        loaderInitialized = false;
        jsModuleTask = null;

        GC.SuppressFinalize(this);
    }
}
