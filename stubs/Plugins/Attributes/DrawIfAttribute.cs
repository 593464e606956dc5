// Stand-in for the inspector attribute DrawIf of an editor plug-in: shows a field in the inspector only while another
// field has a given value. Nothing shows an inspector here; it holds the condition.
using UnityEngine;

public class DrawIfAttribute : PropertyAttribute
{
	public readonly string ComparedPropertyName;
	public readonly object ComparedValue;

	public DrawIfAttribute(string comparedPropertyName, object comparedValue)
	{
		ComparedPropertyName = comparedPropertyName;
		ComparedValue = comparedValue;
	}
}
