using UnityEngine;

/// <summary>
/// Language source of the localized objects below it: the device language.
/// </summary>
public class LocalizationSerializer : MonoBehaviour
{
	public SystemLanguage GetActiveLanguage()
	{
		return Application.systemLanguage;
	}
}
