/*
 * Holds on/off switches for player controls and behaviour, all on except AutoPlay and Download,
 * with a preset constructor that turns some off.
 */
namespace Substantive.Blazor.MediaPlayer
{
	public class MediaPlayerOptions
	{
		public bool AutoPlay { get; set; }
		public bool Download { get; set; }

		public bool PlayLarge { get; set; } = true;
		public bool Restart { get; set; } = true;
		public bool Rewind { get; set; } = true;
		public bool Play { get; set; } = true;
		public bool FastForward { get; set; } = true;
		public bool Progress { get; set; } = true;
		public bool CurrentTime { get; set; } = true;
		public bool Duration { get; set; } = true;
		public bool Mute { get; set; } = true;
		public bool Volume { get; set; } = true;
		public bool Settings { get; set; } = true;
		public bool Captions { get; set; } = true;
		public bool Quality { get; set; } = true;
		public bool Pip { get; set; } = true;
		public bool Airplay { get; set; } = true;
		public bool Fullscreen { get; set; } = true;

		/// <summary>
		/// new MediaPlayerOptions() binds here, not to the preset overload, and keeps every
		/// default.
		/// </summary>
		public MediaPlayerOptions()
		{

		}

		public MediaPlayerOptions(MediaPlayerOptionsPreset preset = MediaPlayerOptionsPreset.Default)
		{
			// Only Unskippable changes anything: it hides fast-forward, progress,
			// picture-in-picture and settings; every other preset keeps the defaults.
			switch(preset)
			{
				case MediaPlayerOptionsPreset.Unskippable:
					FastForward = false;
					Progress = false;
					Pip = false;
					Settings = false;
					break;
			}
		}
	}
}
