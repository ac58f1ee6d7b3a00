import { test } from 'node:test';
import assert from 'node:assert/strict';
import * as adapter from '../../src/Substantive.Blazor.MediaPlayer/wwwroot/dist/js/JSInteropAdapter.bundle.js';

// Recording double in place of the global Plyr that the Plyr script defines.
globalThis.Plyr = class {
    calls = [];
    fullscreen = { toggle: () => this.calls.push('fullscreen.toggle') };
    constructor(element, config) { Object.assign(this, { element, config, currentTime: 0, ended: true }); }
    stop() { this.calls.push('stop'); }
    pause() { this.calls.push('pause'); }
    togglePlay() { this.calls.push('togglePlay'); }
    play() { this.calls.push('play'); }
    destroy() { this.calls.push('destroy'); }
};

const element = { querySelector: selector => selector === 'a[download]' ? { href: 'http://localhost/media/clip.webm' } : null };
const defaults = {
    autoPlay: false, download: false, playLarge: true, restart: true, rewind: true, play: true, fastForward: true,
    progress: true, currentTime: true, duration: true, mute: true, volume: true, settings: true, captions: true,
    quality: true, pip: true, airplay: true, fullscreen: true
};

test('initPlayer turns each true flag into the Plyr control of that name', () => {
    const player = adapter.initPlayer(element, defaults);
    assert.equal(player.element, element);
    assert.deepEqual(player.config.controls, ['play-large', 'restart', 'rewind', 'play', 'fast-forward', 'progress',
        'current-time', 'duration', 'mute', 'volume', 'captions', 'settings', 'pip', 'airplay', 'fullscreen']);
    assert.deepEqual(player.config.settings, ['captions', 'quality', 'speed']);
    assert.equal(player.config.autoplay, false);
    assert.equal(player.config.urls.download, 'http://localhost/media/clip.webm');

    const unskippable = adapter.initPlayer(element, { ...defaults, autoPlay: true, download: true, quality: false, fastForward: false, progress: false, pip: false, settings: false });
    assert.deepEqual(unskippable.config.controls, ['play-large', 'restart', 'rewind', 'play', 'current-time', 'duration',
        'mute', 'volume', 'captions', 'airplay', 'download', 'fullscreen']);
    assert.deepEqual(unskippable.config.settings, ['captions', 'speed']);
    assert.equal(unskippable.config.autoplay, true);
});

test('each control uses the Plyr instance', () => {
    const player = adapter.initPlayer(element, defaults);
    for (const name of ['playPlayer', 'pausePlayer', 'stopPlayer', 'togglePlay', 'toggleFullScreen', 'destroyPlayer']) {
        adapter[name](player);
    }
    assert.deepEqual(player.calls, ['play', 'pause', 'stop', 'togglePlay', 'fullscreen.toggle', 'destroy']);

    adapter.setPlaybackSpeed(player, 2);
    adapter.setCurrentTime(player, 3.5);
    assert.equal(player.speed, 2);
    assert.equal(adapter.getCurrentTime(player), 3.5);
    assert.equal(adapter.isEnded(player), true);
});
