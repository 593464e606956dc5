// Stand-in for the inspector button attribute of an editor plug-in (MyBox-style [Button] / [Button("label")]): marks a
// method to be shown as a button in the editor's inspector. Nothing shows an inspector here; it holds its label.
using System;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class ButtonAttribute : Attribute
{
	/// <summary>The button's text (null: the method's name).</summary>
	public readonly string Label;

	public ButtonAttribute(string label = null)
	{
		Label = label;
	}
}
