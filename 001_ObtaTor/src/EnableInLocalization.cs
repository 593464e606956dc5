using UnityEngine;

public class EnableInLocalization : MonoBehaviour
{
    [SerializeField]
    private SystemLanguage language;
    [SerializeField]
    private bool not;

    void Start()
    {
    }

    private SystemLanguage GetActiveLanguage()
    {
        // Takes the nearest LocalizationSerializer on this object or a parent. With none, it
        // returns Unknown.
        return GetComponentInParent<LocalizationSerializer>()?.GetActiveLanguage() ?? SystemLanguage.Unknown;
    }
}
