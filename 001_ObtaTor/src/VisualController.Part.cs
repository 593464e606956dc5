using System.Linq;

public partial class VisualController {

	/// <summary>
	/// Applies the preset of the given style (a WorldController.Style as int).
	/// </summary>
	public void SetVisualPreset(int style) {
		ApplyVisualPreset(GetVisualPresetWithId(style));
	}

	/// <summary>
	/// The first normal preset of the style, else the first challenge preset of it; null if none.
	/// </summary>
	public VisualPreset GetVisualPresetWithId(int style) {
		VisualPreset p = visualPresets.FirstOrDefault(vp => (int)vp.worldStyle == style);
		if (p == null)
			p = challengeVisualPresets.FirstOrDefault(vp => (int)vp.worldStyle == style);
		return p;
	}
}
