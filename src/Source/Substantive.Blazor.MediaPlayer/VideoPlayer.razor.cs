/*
 * Renders a video element inside a wrapper div: one source per file in VideoSource, one captions
 * track per caption file, and a download anchor when DownloadSource allows. The wrapper takes the
 * base class's inline style and classes, and the video element itself is stored in
 * PlayerElementReference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Linq;

namespace Substantive.Blazor.MediaPlayer
{
	public class VideoPlayer : PlyrMediaPlayer
	{
		[Parameter]
		public VideoContent VideoSource { get; set; }

		[Parameter]
		public VideoFileSource DownloadSource { get; set; }

		[Parameter]
		public string Poster { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "style", GenerateInlineStyle());
			// A null CssClasses still yields " player-wrapper", since string concatenation treats
			// null as empty.
			builder.AddAttribute(2, "class", CssClasses + " player-wrapper");
			builder.AddAttribute(3, "b-e3dbwpogs8");
			builder.OpenElement(4, "video");
			builder.AddAttribute(5, "class", "js-player");
			builder.AddAttribute(6, "playsinline");
			builder.AddAttribute(7, "controls");
			builder.AddAttribute(8, "data-poster", Poster);
			builder.AddAttribute(9, "b-e3dbwpogs8");
			builder.AddElementReferenceCapture(10, element => PlayerElementReference = element);

			// Sorting on the bool puts IsDefault files first while keeping the rest in list order,
			// e.g. A(false), B(true), C(false) becomes B, A, C; browsers try sources in document
			// order.
			IEnumerable<VideoFileSource> videoFiles = VideoSource.VideoFiles.OrderByDescending(file => file.IsDefault);
			foreach (VideoFileSource file in videoFiles ?? Enumerable.Empty<VideoFileSource>())
			{
				builder.OpenElement(11, "source");
				builder.AddAttribute(12, "src", file.Src);
				builder.AddAttribute(13, "type", file.MimeType);
				builder.AddAttribute(14, "size", file.Size);
				builder.AddAttribute(15, "b-e3dbwpogs8");
				builder.CloseElement();
			}

			IEnumerable<VideoCaptionSource> captionFiles = VideoSource.VideoCaptionFiles;
			foreach (VideoCaptionSource caption in captionFiles ?? Enumerable.Empty<VideoCaptionSource>())
			{
				// The two branches differ only in the default attribute; every caption flagged
				// IsDefault gets it, and separate sequence numbers keep the branches apart in
				// diffing.
				if (caption.IsDefault)
				{
					builder.OpenElement(16, "track");
					builder.AddAttribute(17, "kind", "captions");
					builder.AddAttribute(18, "label", caption.LanguageLabel);
					builder.AddAttribute(19, "src", caption.Src);
					builder.AddAttribute(20, "srclang", caption.SrcLang);
					builder.AddAttribute(21, "default");
					builder.AddAttribute(22, "b-e3dbwpogs8");
					builder.CloseElement();
				}
				else
				{
					builder.OpenElement(23, "track");
					builder.AddAttribute(24, "kind", "captions");
					builder.AddAttribute(25, "label", caption.LanguageLabel);
					builder.AddAttribute(26, "src", caption.Src);
					builder.AddAttribute(27, "srclang", caption.SrcLang);
					builder.AddAttribute(28, "b-e3dbwpogs8");
					builder.CloseElement();
				}
			}

			// The anchor is rendered only for a non-null DownloadSource whose IsLink is false, and
			// shows the text X.
			if (DownloadSource is not null && !DownloadSource.IsLink)
			{
				builder.OpenElement(29, "a");
				builder.AddAttribute(30, "href", DownloadSource.Src);
				builder.AddAttribute(31, "target", "_blank");
				builder.AddAttribute(32, "nofollow");
				builder.AddAttribute(33, "download");
				builder.AddAttribute(34, "b-e3dbwpogs8");
				builder.AddContent(35, "X");
				builder.CloseElement();
			}

			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
