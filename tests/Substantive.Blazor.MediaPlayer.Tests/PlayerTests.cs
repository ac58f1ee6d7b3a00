/*
 * Renders the player components with bUnit against a loosely faked JavaScript runtime, then checks
 * their markup and the JavaScript calls they make. The real media player and file injector are
 * registered, so every interop call they issue is recorded in JSInterop.Invocations and checked by
 * identifier, order and arguments.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Substantive.Blazor.JSInterop;
using Xunit;

namespace Substantive.Blazor.MediaPlayer.Tests;

public class PlayerTests : BunitContext, IAsyncLifetime
{
    private const string PlyrScript = "https://cdn.plyr.io/3.8.3/plyr.js";

    public PlayerTests()
    {
        // Loose mode answers unplanned calls, such as module imports and getCurrentTime, with
        // default values instead of failing, so no call needs setting up.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddTransient<IMediaPlayer, PlyrJSRuntime>();
        Services.AddScoped<IDomFileInjector, DomFileInjector>();
    }

    public Task InitializeAsync() => Task.CompletedTask;

    /// <summary>
    /// xUnit calls this Task-returning member after each test, and it forwards to the context's
    /// ValueTask DisposeAsync so that rendered components are disposed.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

    /// <summary>
    /// Two files with the larger one marked default, two captions with the second one marked
    /// default, and a download source the caller chooses.
    /// </summary>
    private IRenderedComponent<VideoPlayer> RenderVideo(string downloadSrc) => Render<VideoPlayer>(parameters => parameters
        .Add(player => player.Poster, "/poster.png")
        .Add(player => player.DownloadSource, new VideoFileSource { Src = downloadSrc })
        .Add(player => player.VideoSource, new VideoContent
        {
            VideoFiles =
            {
                new VideoFileSource { Src = "/media/small.webm", Size = 240 },
                new VideoFileSource { Src = "/media/large.webm", Size = 480, IsDefault = true }
            },
            VideoCaptionFiles =
            {
                new VideoCaptionSource { Src = "/en.vtt", SrcLang = "en", LanguageLabel = "English" },
                new VideoCaptionSource { Src = "/nl.vtt", SrcLang = "nl", LanguageLabel = "Nederlands", IsDefault = true }
            }
        }));

    [Fact]
    public void VideoPlayerRendersDefaultSourceFirstCaptionsPosterAndSiteDownloadLink()
    {
        IRenderedComponent<VideoPlayer> cut = RenderVideo("/media/large.webm");

        Assert.Equal("/poster.png", cut.Find("video").GetAttribute("data-poster"));
        // The default file is expected first although it is listed second, and the type comes from
        // the .webm extension.
        Assert.Equal(
            ["/media/large.webm video/webm 480", "/media/small.webm video/webm 240"],
            cut.FindAll("video > source").Select(source => $"{source.GetAttribute("src")} {source.GetAttribute("type")} {source.GetAttribute("size")}"));
        // Captions keep their given order, and only the one marked default carries the default
        // attribute.
        Assert.Equal(
            ["captions en English /en.vtt False", "captions nl Nederlands /nl.vtt True"],
            cut.FindAll("video > track").Select(track => $"{track.GetAttribute("kind")} {track.GetAttribute("srclang")} {track.GetAttribute("label")} {track.GetAttribute("src")} {track.HasAttribute("default")}"));
        // A site-relative download source yields a download link to that same address.
        Assert.Equal("/media/large.webm", cut.Find("a[download]").GetAttribute("href"));
    }

    [Fact]
    public void VideoPlayerLeavesOutRemoteDownloadLink()
    {
        // A download source that is an absolute web address renders no download anchor.
        Assert.Empty(RenderVideo("https://example.com/large.webm").FindAll("a[download]"));
    }

    [Fact]
    public void AudioPlayerRendersItsFileAsSourceInsideWrapperStyle()
    {
        IRenderedComponent<AudioPlayer> cut = Render<AudioPlayer>(parameters => parameters
            .Add(player => player.Source, new AudioContent { AudioFile = new AudioFileSource { Src = "/media/sample.ogg" } })
            .Add(player => player.Width, "20rem"));

        // Width alone becomes the wrapper's style, matching what GenerateInlineStyle builds.
        Assert.Equal("width: 20rem;", cut.Find("div").GetAttribute("style"));
        Assert.Equal("/media/sample.ogg audio/ogg", $"{cut.Find("audio > source").GetAttribute("src")} {cut.Find("audio > source").GetAttribute("type")}");
    }

    [Theory]
    [InlineData("https://www.youtube.com/watch?v=aqz-KE-bpKQ", "iframe[src^='https://www.youtube.com/embed/aqz-KE-bpKQ?']")]
    [InlineData("https://vimeo.com/76979871", "iframe[src^='https://player.vimeo.com/video/76979871?']")]
    [InlineData("https://example.com/video", ".plyr__video-embed > .blank-box")]
    [InlineData("", ".plyr__video-embed > .blank-box")]
    public void EmbedPlayerRendersProviderFrameOrBlankBox(string src, string selector)
    {
        IRenderedComponent<EmbedPlayer> cut = Render<EmbedPlayer>(parameters => parameters
            .Add(player => player.Source, new EmbedVideoContent { Src = src }));

        // YouTube watch and Vimeo addresses give provider frames, while other or empty addresses
        // give the blank box, and exactly one of the two is ever rendered.
        Assert.Single(cut.FindAll(selector));
        Assert.Single(cut.FindAll("iframe, .blank-box"));
    }

    [Fact]
    public async Task PlayerLoadsPlyrOnceSetsItUpAndDestroysItWhenDisposed()
    {
        var options = new MediaPlayerOptions(MediaPlayerOptionsPreset.Unskippable);
        IRenderedComponent<AudioPlayer> cut = Render<AudioPlayer>(parameters => parameters
            .Add(player => player.Source, new AudioContent { AudioFile = new AudioFileSource { Src = "/media/sample.ogg" } })
            .Add(player => player.Options, options));
        // The registration makes the injected player a PlyrJSRuntime, and the cast gives access to
        // its own DisposeAsync, which is used at the end.
        var plyr = (PlyrJSRuntime)cut.Instance.MediaPlayer;
        await plyr.PlayPlayer();

        // Distinct compares only which modules were imported, not how often.
        Assert.Equal(
            ["./_content/Substantive.Blazor.JSInterop/DomFileInjector.js", "./_content/Substantive.Blazor.MediaPlayer/dist/js/JSInteropAdapter.bundle.js"],
            JSInterop.Invocations["import"].Select(invocation => invocation.Arguments[0]).Distinct());
        // Plyr's script is loaded once, as a plain script that is neither async nor deferred, with
        // an integrity hash.
        JSRuntimeInvocation loadScript = Assert.Single(JSInterop.Invocations["loadScript"]);
        Assert.Equal([PlyrScript, "text/javascript", false, false, "sha384-pktu65iUnml/7ByBggeT/l+RbwAasKUNTdEjXw4/frL3OJz6Eexy9g3qXZ4sHQGR"], loadScript.Arguments);
        Assert.Equal(
            ["https://cdn.plyr.io/3.8.3/plyr.css", "sha384-mWgx5KwsVShLoiXSRO82DWIn+f6hsOnRC3VbXlik2HTBIcBMYI+jAA0PJ7A7EfRL"],
            Assert.Single(JSInterop.Invocations["loadStyle"]).Arguments);
        JSRuntimeInvocation initPlayer = Assert.Single(JSInterop.Invocations["initPlayer"]);
        Assert.IsType<ElementReference>(initPlayer.Arguments[0]);
        // The component passes its own element reference and the very options instance it was
        // given.
        Assert.Same(options, initPlayer.Arguments[1]);
        Assert.Empty(JSInterop.Invocations["destroyPlayer"]);

        // Disposing the component destroys the player once, but the script stays loaded until the
        // player service itself is disposed.
        await DisposeComponentsAsync();
        Assert.Single(JSInterop.Invocations["destroyPlayer"]);

        await plyr.DisposeAsync();
        Assert.Equal(PlyrScript, Assert.Single(JSInterop.Invocations["unloadScript"]).Arguments[0]);
    }

    [Fact]
    public async Task ControlsReachTheirJSFunctionsWithThePlayer()
    {
        IMediaPlayer player = RenderVideo("/media/large.webm").Instance.MediaPlayer;

        await player.PlayPlayer();
        await player.PausePlayer();
        await player.StopPlayer();
        await player.TogglePlayPause();
        await player.ToggleFullScreen();
        await player.SetPlaybackSpeed(2);
        await player.SetCurrentTime(3);
        await player.GetCurrentTime();
        await player.IsEnded();

        string[] controls = ["playPlayer", "pausePlayer", "stopPlayer", "togglePlay", "toggleFullScreen", "setPlaybackSpeed", "setCurrentTime", "getCurrentTime", "isEnded"];
        // Filtering out imports and script loads leaves only control calls, each of which must
        // appear once, in the order made.
        Assert.Equal(controls, JSInterop.Invocations.Select(invocation => invocation.Identifier).Where(controls.Contains));
        object playerObject = Assert.IsAssignableFrom<IJSObjectReference>(JSInterop.Invocations["playPlayer"][0].Arguments[0]);
        // Every control gets the same JavaScript player object as its first argument.
        Assert.All(controls, control => Assert.Same(playerObject, JSInterop.Invocations[control][0].Arguments[0]));
        // The int 2 reaches JavaScript as the double 2.0 and the 3 as the float 3f, matching the
        // parameter types.
        Assert.Equal([playerObject, 2.0], JSInterop.Invocations["setPlaybackSpeed"][0].Arguments);
        Assert.Equal([playerObject, 3f], JSInterop.Invocations["setCurrentTime"][0].Arguments);
    }
}
