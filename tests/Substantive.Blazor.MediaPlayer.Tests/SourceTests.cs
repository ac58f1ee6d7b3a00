/*
 * Checks source parsing and option presets on plain objects, without rendering.
 */
using Xunit;

namespace Substantive.Blazor.MediaPlayer.Tests;

public class SourceTests
{
    [Theory]
    [InlineData("")]
    [InlineData(" ")]
    public void SrcRefusesEmptyValue(string src)
    {
        // An empty or whitespace-only Src throws ArgumentException when it is assigned.
        Assert.Throws<ArgumentException>(() => new VideoFileSource { Src = src });
    }

    [Fact]
    public void SourceNamesFileMimeTypeAndWhetherItIsALink()
    {
        var remote = new AudioFileSource { Src = "https://example.com/media/song.mp3" };
        var site = new VideoFileSource { Src = "/media/clip.small.webm" };

        // FileName is the last path segment and MimeType follows the extension, so the two dots in
        // clip.small.webm still give video/webm; only the absolute web address counts as a link.
        Assert.Equal(("song.mp3", "audio/mpeg", true), (remote.FileName, remote.MimeType, remote.IsLink));
        Assert.Equal(("clip.small.webm", "video/webm", false), (site.FileName, site.MimeType, site.IsLink));
        // A file-scheme address is not a link, and a query or fragment doesn't affect the type.
        Assert.False(new VideoFileSource { Src = "file:///media/clip.webm" }.IsLink);
        Assert.Equal("video/mp4", new VideoFileSource { Src = "https://cdn.example.com/clip.mp4?sig=abc#t=5" }.MimeType);
    }

    [Fact]
    public void EmbedVideoContentFindsProviderAndIdAndForgetsThemForAnotherAddress()
    {
        var content = new EmbedVideoContent { Src = "https://youtu.be/aqz-KE-bpKQ" };
        Assert.Equal((EmbedPlayerProvider.Youtube, "aqz-KE-bpKQ"), (content.Provider, content.EmbedId));

        // Assigning Src again recomputes both values, so an unrecognized host resets to Unknown
        // with an empty id.
        content.Src = "https://example.com/watch?v=aqz-KE-bpKQ";
        Assert.Equal((EmbedPlayerProvider.Unknown, ""), (content.Provider, content.EmbedId));
    }

    [Fact]
    public void UnskippablePresetDropsFastForwardProgressPipAndSettings()
    {
        var options = new MediaPlayerOptions(MediaPlayerOptionsPreset.Unskippable);

        Assert.Equal((false, false, false, false), (options.FastForward, options.Progress, options.Pip, options.Settings));
        Assert.True(options.Play && options.Volume && options.Fullscreen && options.Quality);
        // The parameterless constructor keeps Settings on.
        Assert.True(new MediaPlayerOptions().Settings);
    }
}
