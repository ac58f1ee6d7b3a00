// Stand-in for the maker's Substantive.Blazor.JSInterop package, which is not used here: adds script and
// stylesheet elements to the document's head, once for each src.
const files = new Map();

function load(src, integrity, createElement) {
    if (!files.has(src)) {
        const element = createElement();
        if (integrity) {
            element.integrity = integrity;
            element.crossOrigin = 'anonymous';
        }
        const loaded = new Promise((resolve, reject) => {
            element.onload = () => resolve();
            element.onerror = () => reject(new Error(`Could not load ${src}`));
        });
        document.head.appendChild(element);
        files.set(src, { element, loaded });
    }
    return files.get(src).loaded;
}

export function loadScript(src, type, async, defer, integrity) {
    return load(src, integrity, () => Object.assign(document.createElement('script'), { src, type, async, defer }));
}

export function loadStyle(src, integrity) {
    return load(src, integrity, () => Object.assign(document.createElement('link'), { rel: 'stylesheet', href: src }));
}

export function unloadScript(src) {
    files.get(src)?.element.remove();
    files.delete(src);
}
