/*
 * A Unity property attribute whose only data is a public enum name string.
 */
using UnityEngine;

public class EnumFlagAttribute : PropertyAttribute
{
	public string enumName;
}
