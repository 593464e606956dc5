using UnityEngine;
using UnityEngine.UI;
using Saykit.Localization;

public class SayKitLocalizedUIText : MonoBehaviour
{
    public string stringCode;
    public bool changeFont;
    public bool useCondensedFont = false;
    private bool useBestFit = false;
    private int bestFitMax = 45;
    private Text text;

    void Awake()
    {
        // Needs a Text on the same GameObject; Awake throws without one.
        text = GetComponent<Text>();
        // Captures the designer-set best-fit settings as this component's defaults.
        useBestFit = text.resizeTextForBestFit;
        bestFitMax = text.resizeTextMaxSize;
    }

    private void Localize()
    {
    }

    public void SetText(string textString)
    {
        // Unity's bool check covers both a missing and a destroyed Text.
        if (text)
            text.text = textString;
    }

    void Start()
    {
    }

    void OnEnable()
    {
    }

    public static string SafeGetText(string key, string tdefault)
    {
        return tdefault;
    }
}
