import { test } from 'node:test';
import assert from 'node:assert/strict';

// Recording double in place of the page's document.
const head = [];
globalThis.document = {
    head: { appendChild: element => head.push(element) },
    createElement: tagName => ({ tagName, remove() { head.splice(head.indexOf(this), 1); } })
};
const injector = await import('../../stubs/Substantive.Blazor.JSInterop/wwwroot/DomFileInjector.js');

test('a file is added once with its integrity, loads, and the script is removed on unload', async () => {
    let loaded = false;
    const first = injector.loadScript('https://cdn/plyr.js', 'text/javascript', false, false, 'sha384-x').then(() => loaded = true);
    const second = injector.loadScript('https://cdn/plyr.js', 'text/javascript', false, false, 'sha384-x');
    injector.loadStyle('https://cdn/plyr.css', null);

    assert.equal(head.length, 2);
    const [script, link] = head;
    assert.deepEqual([script.tagName, script.src, script.type, script.async, script.defer, script.integrity, script.crossOrigin],
        ['script', 'https://cdn/plyr.js', 'text/javascript', false, false, 'sha384-x', 'anonymous']);
    assert.deepEqual([link.rel, link.href, link.integrity], ['stylesheet', 'https://cdn/plyr.css', undefined]);

    await Promise.resolve();
    assert.equal(loaded, false);
    script.onload();
    await Promise.all([first, second]);
    assert.equal(loaded, true);

    injector.unloadScript('https://cdn/plyr.js');
    assert.deepEqual(head, [link]);
});

test('a file that cannot load fails', async () => {
    const loading = injector.loadStyle('https://cdn/missing.css', null);
    head.at(-1).onerror();
    await assert.rejects(loading, /Could not load https:\/\/cdn\/missing.css/);
});
