/*
 * Starting points for player options; Unskippable turns off seeking-related controls.
 */
namespace Substantive.Blazor.MediaPlayer
{
	public enum MediaPlayerOptionsPreset
	{
		Default,
		Unskippable
	}
}
