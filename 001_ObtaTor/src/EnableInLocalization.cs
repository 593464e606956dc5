using UnityEngine;

public class EnableInLocalization : MonoBehaviour
{
    [SerializeField]
    private SystemLanguage language;
    [SerializeField]
    private bool not;

    void Start()
    {
        // Active on the chosen language, or on every other language when not is set.
        gameObject.SetActive((GetActiveLanguage() == language) != not);
    }

    private SystemLanguage GetActiveLanguage()
    {
        // Takes the nearest LocalizationSerializer on this object or a parent. With none, it
        // returns Unknown.
        return GetComponentInParent<LocalizationSerializer>()?.GetActiveLanguage() ?? SystemLanguage.Unknown;
    }
}
