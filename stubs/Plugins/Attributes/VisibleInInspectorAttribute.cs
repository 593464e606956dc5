// Stand-in for the inspector attribute VisibleInInspector of an editor plug-in: shows a method (or member) in the
// editor's inspector. Nothing shows an inspector here.
using System;

[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class VisibleInInspectorAttribute : Attribute
{
}
