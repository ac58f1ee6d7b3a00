// The module that PlyrJSRuntime imports: sets Plyr up on an element and drives it through Plyr's own API.
// Uses the global Plyr that the Plyr script loaded.
const controlNames = ['play-large', 'restart', 'rewind', 'play', 'fast-forward', 'progress', 'current-time', 'duration',
    'mute', 'volume', 'captions', 'settings', 'pip', 'airplay', 'download', 'fullscreen'];

// The MediaPlayerOptions flag of a control, e.g. fast-forward -> fastForward.
const flagOf = name => name.replace(/-(\w)/g, (_, letter) => letter.toUpperCase());

export function initPlayer(element, options) {
    return new Plyr(element, {
        controls: controlNames.filter(name => options[flagOf(name)]),
        settings: ['captions', 'quality', 'speed'].filter(item => item !== 'quality' || options.quality),
        autoplay: options.autoPlay,
        urls: { download: element.querySelector('a[download]')?.href }
    });
}

export function stopPlayer(player) {
    player.stop();
}

export function pausePlayer(player) {
    player.pause();
}

export function togglePlay(player) {
    player.togglePlay();
}

export function toggleFullScreen(player) {
    player.fullscreen.toggle();
}

export function playPlayer(player) {
    player.play();
}

export function setPlaybackSpeed(player, speed) {
    player.speed = speed;
}

export function setCurrentTime(player, seconds) {
    player.currentTime = seconds;
}

export function getCurrentTime(player) {
    return player.currentTime;
}

export function isEnded(player) {
    return player.ended;
}

export function destroyPlayer(player) {
    player.destroy();
}
