/*
 * Renders an embedded YouTube or Vimeo iframe, or a black 16:9 placeholder, chosen by
 * Source.Provider, inside two nested divs. The outer div takes the base class's style and classes;
 * the inner plyr__video-embed div is stored in PlayerElementReference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Substantive.Blazor.MediaPlayer
{
	public class EmbedPlayer : PlyrMediaPlayer
	{
		[Parameter]
		public EmbedVideoContent Source { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "style", GenerateInlineStyle());
			builder.AddAttribute(2, "class", CssClasses);
			// The same valueless attribute is put on every element here, raw markup included, so
			// stylesheet rules keyed on it match them all.
			builder.AddAttribute(3, "b-bq19zwz0d6");
			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "plyr__video-embed");
			builder.AddAttribute(6, "b-bq19zwz0d6");
			builder.AddElementReferenceCapture(7, element => PlayerElementReference = element);

			// Each branch uses its own sequence numbers, so switching provider makes the diff
			// replace the iframe rather than patch its src.
			switch (Source.Provider)
			{
				case EmbedPlayerProvider.Youtube:
					builder.OpenElement(8, "iframe");
					// EmbedId is appended unencoded right before the query string, so a value
					// holding ? or / would change the URL's meaning.
					builder.AddAttribute(9, "src", "https://www.youtube.com/embed/" + Source.EmbedId + "?iv_load_policy=3&modestbranding=1&playsinline=1&showinfo=0&rel=0&enablejsapi=1");
					builder.AddAttribute(10, "width", "640");
					builder.AddAttribute(11, "height", "360");
					builder.AddAttribute(12, "frameborder", "0");
					builder.AddAttribute(13, "allowfullscreen");
					builder.AddAttribute(14, "allowtransparency");
					builder.AddAttribute(15, "allow", "autoplay;fullscreen; picture-in-picture");
					builder.AddAttribute(16, "b-bq19zwz0d6");
					builder.CloseElement();
					break;
				case EmbedPlayerProvider.Vimeo:
					builder.OpenElement(17, "iframe");
					builder.AddAttribute(18, "src", "https://player.vimeo.com/video/" + Source.EmbedId + "?loop=false&byline=false&portrait=false&title=false&speed=true&transparent=0&gesture=media");
					builder.AddAttribute(19, "width", "640");
					builder.AddAttribute(20, "height", "360");
					builder.AddAttribute(21, "frameborder", "0");
					builder.AddAttribute(22, "allowfullscreen");
					builder.AddAttribute(23, "allowtransparency");
					builder.AddAttribute(24, "allow", "autoplay;fullscreen; picture-in-picture");
					builder.AddAttribute(25, "b-bq19zwz0d6");
					builder.CloseElement();
					break;
				case EmbedPlayerProvider.Unknown:
				// Unknown and any other enum value fall through to the placeholder.
				default:
					builder.AddMarkupContent(26, "<div class=\"blank-box\" style=\"aspect-ratio: 16 / 9; background: #000;\" b-bq19zwz0d6><div class=\"content\" b-bq19zwz0d6></div></div>");
					break;
			}

			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
