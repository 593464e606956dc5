// Stand-in for TextMesh Pro's HorizontalAlignmentOptions (namespace TMPro): the horizontal text alignment the game
// passes to its popups.
namespace TMPro
{
	public enum HorizontalAlignmentOptions
	{
		Center = 2
	}
}
