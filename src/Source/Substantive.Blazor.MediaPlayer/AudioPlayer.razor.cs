/*
 * Renders a base-styled wrapper div holding an audio element with native controls and one source
 * tag, and stores the audio element in PlayerElementReference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Substantive.Blazor.MediaPlayer
{
	public class AudioPlayer : PlyrMediaPlayer
	{
		[Parameter]
		public AudioContent Source { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "style", GenerateInlineStyle());
			builder.AddAttribute(2, "class", CssClasses);
			builder.OpenElement(3, "audio");
			builder.AddAttribute(4, "controls");
			builder.AddElementReferenceCapture(5, element => PlayerElementReference = element);
			builder.OpenElement(6, "source");
			// Source and Source.AudioFile must both be set, since either being null throws during
			// render.
			builder.AddAttribute(7, "src", Source.AudioFile.Src);
			builder.AddAttribute(8, "type", Source.AudioFile.MimeType);
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
