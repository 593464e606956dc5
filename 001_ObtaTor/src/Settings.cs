/*
 * Settings menu that folds a row of buttons open and shut, toggles saved sound and haptic states,
 * and offers consent and purchase restore. The open flag drives UpdateView. When open, the
 * settings button stops catching taps and each listed button becomes tappable and slides to y 0.
 * When closed, the reverse happens and the buttons slide to y -40. Icons are read from
 * PersistentData on enable and after each toggle, so they follow the stored values.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public bool open;
    
    [SerializeField]
    private List<Image> buttons;
    
    [Space]
    [SerializeField]
    private RectTransform outline;
    [SerializeField]
    private Image settingsButton;
    [SerializeField]
    private Image gdprButton;

    [Header ("Icons")] [SerializeField]
    private Image soundIcon;
    [SerializeField]
    private Image hapticIcon;
    
    [Header("Sprites")]
    [SerializeField]
    private Sprite soundOn;
    [SerializeField]
    private Sprite soundOff;
    [SerializeField]
    private Sprite hapticOn;
    [SerializeField]
    private Sprite hapticOff;
    
    private void Start()
    {
        // Lays the buttons out to match the open flag when the component starts.
        UpdateView(false);
    }

    private void OnEnable()
    {
        UpdateAllButtonStates();
    }

    public Vector2 GetOutlineSize()
    {
        return outline.sizeDelta;
    }
    
    public void OnSettingsButton()
    {
        open = !open;

        UpdateView(true);
    }
    
    private void UpdateView(bool with_animation)
    {
        if (open)
        {
            UpdateViewOpen(with_animation);
        }
        else
        {
            UpdateViewClosed(with_animation);
        }
    }

    void UpdateViewOpen(bool with_animation)
    {
        settingsButton.raycastTarget = false;
        
        // Each listed button catches taps only while the menu is open, which keeps hidden buttons
        // from being pressed.
        buttons.ForEach(x =>
        {
            x.raycastTarget = true;
            x.rectTransform.DOAnchorPosY(0f, 0.3f)
                .SetEase(Ease.OutSine)
                .SetLink(gameObject);
        });
    }
    
    void UpdateViewClosed(bool with_animation)
    {
        settingsButton.raycastTarget = true;
        
        buttons.ForEach(x =>
        {
            x.raycastTarget = false;
            x.rectTransform.DOAnchorPosY(-40f, 0.3f)
                .SetEase(Ease.OutSine)
                .SetLink(gameObject);
        });
        
    }
    
    private void UpdateAllButtonStates()
    {
        UpdateSoundButtonState();
        UpdateHapticButtonState();
    }
    
    private void UpdateSoundButtonState()
    {
        bool sound = PersistentData.LoadSoundState();
        soundIcon.sprite = sound ? soundOn : soundOff;
    }
    private void UpdateHapticButtonState()
    {
        var vibrations = PersistentData.LoadHapticState();
        hapticIcon.sprite = vibrations ? hapticOn : hapticOff;
    }
    
    public void OnSoundButton()
    {
        // Toggles the stored value first, then reloads it, so the icon shows what was saved.
        PersistentData.ToggleSoundState();
        UpdateSoundButtonState();
    }
    
    public void OnHapticButton()
    {        
        PersistentData.ToggleHapticState();        
        UpdateHapticButtonState();
    }

    public void OnGDPRButton()
    {
        MaxSdkManager.ShowConsentExperience();
    }
    
    public void OnRestorePurchases()
    {
        // Restore is attempted only when a Purchaser exists in the scene.
        Purchaser ins = FindAnyObjectByType<Purchaser>();
        
        if (ins != null)
        {
            ins.RestorePurchases();
        }
    }
}
