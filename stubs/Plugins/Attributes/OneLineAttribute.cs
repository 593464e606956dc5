// Stand-in for the inspector attribute OneLine of an editor plug-in: draws an array's entries on one line each in the
// inspector. Nothing shows an inspector here.
using UnityEngine;

public class OneLineAttribute : PropertyAttribute
{
}
