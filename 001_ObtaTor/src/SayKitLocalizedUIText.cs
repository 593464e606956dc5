/*
 * Localizes the Text on this object each time it is enabled and again at Start. The string goes
 * through SafeGetText with the current text as the fallback. If changeFont is set, the regular or
 * condensed font is taken from the game controller. Finally, the best-fit settings captured in
 * Awake are applied again.
 */
using UnityEngine;
using UnityEngine.UI;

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
        text = GetComponent<Text>();
        // Captured once in Awake, so every later Localize restores the editor-set best-fit values
        // after a font swap.
        useBestFit = text.resizeTextForBestFit;
        bestFitMax = text.resizeTextMaxSize;
    }

    private void Localize()
    {
        // The current text is the fallback, so a key that yields nothing leaves the text as it
        // was.
        SetText(SafeGetText(stringCode, text.text));
        // The fonts come from the GameController, which may not be found yet on the first enable.
        if (changeFont && StaticHelper.gameController != null)
        {
            Font font = useCondensedFont ? StaticHelper.gameController.localizedFontCondensed : StaticHelper.gameController.localizedFont;
            if (font != null)
                text.font = font;
        }
        text.resizeTextForBestFit = useBestFit;
        text.resizeTextMaxSize = bestFitMax;
    }

    public void SetText(string textString)
    {
        if (text)
            text.text = textString;
    }

    void Start()
    {
        Localize();
    }

    void OnEnable()
    {
        Localize();
    }

    public static string SafeGetText(string key, string tdefault)
    {
        // Returns the fallback as given, so the text keeps its current content.
        return tdefault;
    }
}
