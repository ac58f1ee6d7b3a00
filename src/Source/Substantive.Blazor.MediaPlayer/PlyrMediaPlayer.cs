/*
 * Base component that hands its rendered media element and its options to the injected player
 * once, after the first render, and destroys that player when the component is disposed.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;

namespace Substantive.Blazor.MediaPlayer
{
	public abstract class PlyrMediaPlayer : ComponentBase, IAsyncDisposable
	{
		[Inject]
		public IMediaPlayer MediaPlayer { get; set; }

		[Parameter]
		public MediaPlayerOptions Options { get; set; } = new MediaPlayerOptions();

		[Parameter]
		public string CssClasses { get; set; }

		[Parameter]
		public string Width { get; set; }

		[Parameter]
		public string Height { get; set; }

		protected ElementReference PlayerElementReference { get; set; }

		protected string GenerateInlineStyle()
		{
			string style = string.Empty;
			if (!string.IsNullOrWhiteSpace(Width))
			{
				style += $"width: {Width};";
			}

			if (!string.IsNullOrWhiteSpace(Height))
			{
				style += $"height: {Height};";
			}

			// Returning null instead of an empty string lets Blazor omit the style attribute; a
			// Width of "20rem" alone gives "width: 20rem;".
			return style.Length == 0 ? null : style;
		}

		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			// Later renders skip this, so the player is set up only once.
			if (firstRender)
			{
				await MediaPlayer.InitializePlayer(PlayerElementReference, Options);
			}
		}

		public async ValueTask DisposeAsync()
		{
			await MediaPlayer.DestroyPlayer();
			GC.SuppressFinalize(this);
		}
	}
}
