using UnityEngine;

public partial class CustomizeCell
{
	/// <summary>
	/// Gives the cell its own default and silhouette materials, copied from the display's, so the
	/// tints of one cell do not leak into the others.
	/// </summary>
	private void BuildMaterials()
	{
		Material source = display.material;
		ballDefault = (source != null) ? new Material(source) : new Material(Shader.Find("UI/Default"));
		ballSilluette = new Material(ballDefault);
	}
}
