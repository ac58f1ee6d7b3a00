/*
 * Wraps the one audio file that AudioPlayer reads for its source element.
 */
namespace Substantive.Blazor.MediaPlayer
{
	public record AudioContent
    {
		public AudioFileSource AudioFile { get; set; }
    }
}
