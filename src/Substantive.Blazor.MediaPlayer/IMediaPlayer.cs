using Microsoft.AspNetCore.Components;

namespace Substantive.Blazor.MediaPlayer;

/// <summary>
///     Drives one media player on the page.
/// </summary>
public interface IMediaPlayer
{
    /// <summary>
    ///     Sets the player up on the specified element.
    /// </summary>
    /// <param name="playerElementReference">Reference to the media element to attach the player to.</param>
    /// <param name="mediaPlayerOptions">Options used to initialize the player.</param>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask InitializePlayer(ElementReference playerElementReference, MediaPlayerOptions mediaPlayerOptions, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Stops playback of the currently loaded media.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask StopPlayer(CancellationToken cancellationToken = default);

    /// <summary>
    ///     Pauses playback on the player.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask PausePlayer(CancellationToken cancellationToken = default);

    /// <summary>
    ///     Toggles play/pause state on the player.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask TogglePlayPause(CancellationToken cancellationToken = default);

    /// <summary>
    ///     Toggles full-screen mode for the player.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask ToggleFullScreen(CancellationToken cancellationToken = default);

    /// <summary>
    ///     Starts playback of the player.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask PlayPlayer(CancellationToken cancellationToken = default);

    /// <summary>
    ///     Sets the playback speed multiplier for the current media.
    /// </summary>
    /// <param name="speed">Playback speed multiplier (e.g. 1.0 is normal speed).</param>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask SetPlaybackSpeed(double speed, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Seeks the media to the requested time.
    /// </summary>
    /// <param name="seekPositionSecond">Time position in seconds to seek to.</param>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask SetCurrentTime(float seekPositionSecond, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Gets the current playback time in seconds.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask<float> GetCurrentTime(CancellationToken cancellationToken = default);

    /// <summary>
    ///     Returns true if the playback has reached the end of the track.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask<bool> IsEnded(CancellationToken cancellationToken = default);

    /// <summary>
    ///     Destroys the player instance and releases associated resources.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for async operations.</param>
    ValueTask DestroyPlayer(CancellationToken cancellationToken = default);
}
