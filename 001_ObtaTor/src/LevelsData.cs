/*
 * A ScriptableObject asset, creatable from the editor's Create menu, that holds an array of
 * levels.
 */
using UnityEngine;

[CreateAssetMenu]
public class LevelsData : ScriptableObject
{
	public Level[] levels;
}
