using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public enum GuiTextPosition
{
    up
}

public enum GuiTextStyle
{
    Text1
}

/// <summary>
/// Shows one hint label at a time on the UI root: a title, a text and, when bjuttonText is given, a
/// button that closes the label and calls onClickButtonAndClose. A label without a button closes
/// itself after AUTO_CLOSE_SECONDS.
/// </summary>
public static class GuiController
{
    public enum LabelPos
    {
        TouchPointWithOffset,
        UpperMiddle
    }

    private const float AUTO_CLOSE_SECONDS = 3f;

    private static GameObject current;

    public static void ShowPermanentLabel(string title, string text, LabelPos pos = LabelPos.UpperMiddle,
        GuiTextPosition textPosition = GuiTextPosition.up, bool warp = false, GuiTextStyle textStyle = GuiTextStyle.Text1,
        float delay = 0f, string bjuttonText = null, Action onClickButtonAndClose = null,
        HorizontalAlignmentOptions labelAlignment = HorizontalAlignmentOptions.Center,
        HorizontalAlignmentOptions textAlignment = HorizontalAlignmentOptions.Center)
    {
        DOVirtual.DelayedCall(delay, () => Show(title, text, pos, bjuttonText, onClickButtonAndClose));
    }

    private static void Show(string title, string text, LabelPos pos, string buttonText, Action onClickButtonAndClose)
    {
        Close(current);

        if (UIDirector.instance == null)
            return;

        GameObject label = new GameObject("Label", typeof(RectTransform));
        label.transform.SetParent(UIDirector.instance.transform, false);
        // Upper middle sits near the top of the screen, the touch point label lower down.
        ((RectTransform)label.transform).anchoredPosition = pos == LabelPos.UpperMiddle ? new Vector2(0f, 700f) : new Vector2(0f, 250f);
        current = label;

        AddText(label.transform, "Title", title);
        AddText(label.transform, "Text", text);

        if (!string.IsNullOrEmpty(buttonText))
        {
            GameObject button = new GameObject("Button", typeof(RectTransform));
            button.transform.SetParent(label.transform, false);
            button.AddComponent<Image>();
            AddText(button.transform, "Text", buttonText);
            button.AddComponent<Button>().onClick.AddListener(() =>
            {
                Close(label);
                onClickButtonAndClose?.Invoke();
            });
        }
        else
        {
            DOVirtual.DelayedCall(AUTO_CLOSE_SECONDS, () => Close(label));
        }
    }

    private static void AddText(Transform parent, string name, string value)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.AddComponent<Text>().text = value;
    }

    private static void Close(GameObject label)
    {
        if (label != null)
            UnityEngine.Object.Destroy(label);
    }
}
