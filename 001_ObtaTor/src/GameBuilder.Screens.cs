/*
 * Builds each UI screen as a tree of GameObjects and fills the screen component's fields, most of
 * them private, by name through Set. The helpers stack: Rect makes a named child with a
 * RectTransform, Label, Img and Btn add a Text, Image or Button to it, and Spr makes a blank named
 * sprite. Most screen roots start inactive under the inactive canvas, so their components get no
 * Awake or OnEnable until the canvas is switched on after every reference is set. MainMenu also
 * adds the canvas-wide objects through CanvasParts, and ServicePanels later finds its shop button
 * by the path Shop/Button, so those names must stay in step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screens: each panel with the children and references its code looks up, buttons wired to
/// their handlers.
/// </summary>
public partial class GameBuilder
{
    /// <summary>
    /// Make gives the object a plain Transform, and adding a RectTransform swaps it in so every UI
    /// node can be sized and anchored; an existing one is reused.
    /// </summary>
    static RectTransform Rect(string name, Transform parent, bool active = true)
    {
        var go = Make(name, parent, active);
        return go.GetComponent<RectTransform>() ?? go.AddComponent<RectTransform>();
    }
    /// <summary>
    /// The label is always created active, and its text is empty unless a value is passed.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        var t = Rect(name, parent).gameObject.AddComponent<Text>();
        t.text = text;
        return t;
    }
    static Image Img(string name, Transform parent, bool active = true)
    {
        return Rect(name, parent, active).gameObject.AddComponent<Image>();
    }
    /// <summary>
    /// With a null onClick no listener is added; AndroidRate attaches its star listeners afterwards
    /// this way, and the shop button gets an empty lambda that ServicePanels adds to later.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityEngine.Events.UnityAction onClick, bool active = true)
    {
        var img = Img(name, parent, active);
        var b = img.gameObject.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }
    /// <summary>
    /// Makes a blank 4 by 4 texture, uses all of it as the rect and puts the pivot at the centre
    /// (0.5, 0.5); only the name tells these sprites apart.
    /// </summary>
    static Sprite Spr(string n) { var s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f)); s.name = n; return s; }
    /// <summary>
    /// Looks up an instance field, public or not, on the object's runtime type and assigns it. A
    /// missing name throws at once, naming the field and type, so a renamed field stops the build
    /// instead of leaving a null. Reflection on the runtime type does not return private fields
    /// declared on base classes, and a value of the wrong type makes SetValue throw.
    /// </summary>
    static void Set(object o, string field, object value)
    {
        var f = o.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        if (f == null) throw new Exception("no field " + field + " on " + o.GetType());
        f.SetValue(o, value);
    }

    /// <summary>
    /// The spinner starts inactive with its timer Text as a child; GameWin and GameOver each get
    /// their own instance.
    /// </summary>
    public static AdFetchSpinner Spinner(Transform parent)
    {
        var s = Rect("AdFetchSpinner", parent, false).gameObject.AddComponent<AdFetchSpinner>();
        Set(s, "timerText", Label("Timer", s.transform));
        return s;
    }

    /// <summary>
    /// The star is made inactive under the inactive templates holder, so it serves only as a
    /// prototype; visual is a child Image's transform.
    /// </summary>
    public static StarUI FlyingStarTemplate(Transform templates)
    {
        var star = Rect("FlyingStar", templates, false).gameObject.AddComponent<StarUI>();
        star.visual = Img("Visual", star.transform).transform;
        star.flyAcceleration = 200f;
        return star;
    }

    /// <summary>
    /// Canvas-wide objects: the blockers CanvasSetup orders, the level wipe, the language source.
    /// </summary>
    static void CanvasParts(Transform canvas)
    {
        // The bottom blocker is a Button with an Image and no listener, so it takes pointer hits
        // without acting on them; the top blocker starts hidden.
        Btn("[Bottom] Blocker", canvas, null);
        Img("[Top] Blocker", canvas, false);
        canvas.gameObject.AddComponent<CanvasSetup>();
        canvas.gameObject.AddComponent<LocalizationSerializer>();
        // Reads StaticHelper.gameController, so that must already be set when the interface is
        // built; the font is a new Font named LocalizedFont.
        StaticHelper.gameController.localizedFont = new Font("LocalizedFont");
        var wipe = Rect("LevelTransition", canvas).gameObject.AddComponent<LevelTransition>();
        var img = Img("Wipe", wipe.transform, false);
        // The wipe gets its own Material instance from the UI/Default shader, so setting
        // properties on it affects only this image.
        img.material = new Material(Shader.Find("UI/Default"));
        Set(wipe, "transitionImg", img);
    }

    /// <summary>
    /// Adds EnableInLocalization beside the given component and sets its language and not fields,
    /// then returns the component so the call can wrap Label.
    /// </summary>
    static T Lang<T>(T c, SystemLanguage language, bool not) where T : Component
    {
        var e = c.gameObject.AddComponent<EnableInLocalization>();
        Set(e, "language", language); Set(e, "not", not);
        return c;
    }

    public static MainMenu MainMenu(Transform canvas)
    {
        CanvasParts(canvas);
        var m = Rect("MainMenu", canvas, false).gameObject.AddComponent<MainMenu>();
        var logo = Rect("Logo", m.transform);
        // Both titles name SystemLanguage.German and differ only in the not flag, making them a
        // pair for that one language.
        Lang(Label("Title", logo, "Cannon"), SystemLanguage.German, true);
        Lang(Label("TitleDE", logo, "Kanone"), SystemLanguage.German, false);
        var buttons = Rect("Buttons", m.transform);
        var start = Btn("Start", buttons, m.OnStartButton);
        Rect("PlayCircle", start.transform);
        var customize = Btn("Customize", buttons, m.OnCustomizeButton);
        Btn("Info", buttons, m.OnInfoButton);
        Rect("Disable", m.transform);
        var shop = Rect("Shop", m.transform);
        // The shop button gets an empty listener here; ServicePanels finds it by the path
        // Shop/Button and adds the purchase handler, so the names Shop and Button must not change.
        Btn("Button", shop, () => { }).gameObject.AddComponent<PurchasesController>();
        Set(m, "customizeButton", customize.GetComponent<RectTransform>());
        return m;
    }

    public static Gameplay Gameplay(Transform canvas)
    {
        var g = Rect("Gameplay", canvas, false).gameObject.AddComponent<Gameplay>();
        // restartButton holds the GameObject, while doneButtonImage holds the Done button's
        // RectTransform rather than an Image.
        g.restartButton = Btn("Restart", g.transform, g.OnRestartButton).gameObject;
        g.doneButtonImage = Btn("Done", g.transform, g.OnDoneButton).GetComponent<RectTransform>();
        return g;
    }

    public static GameWin GameWin(Transform canvas, Transform templates)
    {
        var w = Rect("GameWin", canvas, false).gameObject.AddComponent<GameWin>();
        Set(w, "levelLabel", Label("Level", w.transform));
        var completed = Label("Completed", w.transform, "Completed!");
        Set(w, "completedLabel", completed);
        // The completed label is kept in completedLabel and also gets SayKitLocalizedUIText with
        // string code Level_completed and changeFont on.
        var loc = completed.gameObject.AddComponent<SayKitLocalizedUIText>();
        loc.stringCode = "Level_completed"; loc.changeFont = true;
        var grad = Img("Background", w.transform).gameObject.AddComponent<UIGradient>();
        grad.grad = new Gradient();
        // Two colour keys, white at time 0 and blue at time 1, and a single alpha key of 1, so the
        // gradient is opaque along its whole length.
        grad.grad.SetKeys(new[] { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.blue, 1) }, new[] { new GradientAlphaKey(1, 0) });
        Set(w, "adFetchSpinner", Spinner(w.transform));
        Set(w, "starWithOutline", Spr("starWithOutline"));
        Set(w, "starWithoutOutline", Spr("starWithoutOutline"));
        // progress's ChallengeProgressBar: canvas, blobOwner, pBlob (3 children), fill
        var bar = Rect("ChallengeProgressBar", w.transform).gameObject.AddComponent<ChallengeProgressBar>();
        Set(bar, "canvas", bar.gameObject.AddComponent<CanvasGroup>());
        var owner = Rect("Blobs", bar.transform); owner.sizeDelta = new Vector2(720, 50);
        Set(bar, "blobOwner", owner);
        // The blob prototype is parented to the inactive templates holder rather than the bar;
        // under Boss, BossBlob starts hidden and holds the Appearing and Disappearing images.
        var blob = Rect("Blob", templates);
        Rect("On", blob); Rect("Off", blob);
        var boss = Rect("Boss", blob); var bb = Rect("BossBlob", boss, false);
        Img("Appearing", Rect("A", bb)); Img("Disappearing", Rect("D", bb));
        // The Animator gets no controller here.
        blob.gameObject.AddComponent<Animator>();
        Set(bar, "pBlob", blob.gameObject);
        Set(bar, "fill", Img("Fill", bar.transform));
        Set(w, "challengeProgressBar", bar);
        var stars = Rect("Stars", w.transform);
        Set(w, "starContainer", stars);
        // Three star slots, Star1 to Star3 in that order, passed as their RectTransforms.
        Set(w, "starDisplay", new[] { Img("Star1", stars).rectTransform, Img("Star2", stars).rectTransform, Img("Star3", stars).rectTransform });
        Set(w, "pFlyingStar", FlyingStarTemplate(templates).gameObject);
        // The boss fight and Next buttons both start hidden and both call OnNextButton; Next also
        // gets PressMeAnimation and is stored as its GameObject.
        Set(w, "bossFightButtonView", Btn("BossFight", w.transform, w.OnNextButton, false).gameObject);
        Set(w, "nextButtonView", Btn("Next", w.transform, w.OnNextButton, false).gameObject.AddComponent<PressMeAnimation>().gameObject);
        var open = Rect("CannonOpen", w.transform, false);
        // The GetIt button is not stored; only its parent CannonOpen is.
        Btn("GetIt", open, w.OnGetItButton);
        Set(w, "cannonOpenView", open.gameObject);
        var cannonView = Rect("CannonView", w.transform, false);
        Set(w, "cannonView", cannonView.gameObject);
        Set(w, "cannonMask", Img("Mask", cannonView));
        Set(w, "cannonProgress", Label("Progress", cannonView));
        Set(w, "unlockedVisual", Rect("UnlockedVisual", cannonView).gameObject);
        var grow = Label("UnlockedText", cannonView, "New cannon!").gameObject.AddComponent<UIGrow>();
        // Scale target 1.1 over 0.5 seconds, with loops set to -1.
        grow.targetScale = 1.1f; grow.duration = 0.5f; grow.loops = -1;
        Set(w, "unlockedText", grow.gameObject);
        var glow = Img("UnlockParticles", cannonView).gameObject.AddComponent<UIGlow>();
        glow.targetAlpha = 0.5f; glow.duration = 0.5f;
        // The particle system sits on the same object as the glow and is handed to the
        // AnimatorEventListener there.
        glow.gameObject.AddComponent<AnimatorEventListener>().ps = glow.gameObject.AddComponent<ParticleSystem>();
        Set(w, "unlockParticles", glow.gameObject);
        // NoThanks is stored as its CanvasGroup, not as the Button.
        var noThanks = Btn("NoThanks", w.transform, w.OnNoThanksButton).gameObject.AddComponent<CanvasGroup>();
        Set(w, "noThanks", noThanks);
        // These two come from Make, so they have a plain Transform and no RectTransform.
        Set(w, "outlineVisual", Make("OutlineVisual", cannonView).AddComponent<CannonVisual>());
        Set(w, "gradientVisual", Make("GradientVisual", cannonView).AddComponent<CannonVisual>());
        // Three separate Material instances, all from UI/Default, so the stencil, outline and
        // gradient materials never share state.
        Set(w, "outlineStencilMaterial", new Material(Shader.Find("UI/Default")));
        Set(w, "outlineOutlineMaterial", new Material(Shader.Find("UI/Default")));
        Set(w, "gradientMaterial", new Material(Shader.Find("UI/Default")));
        Set(w, "chestRoomButton", Btn("ChestRoom", w.transform, w.OnChestRoomButton, false).gameObject);
        // NoAds is stored as the Button itself, while the other optional buttons are stored as
        // GameObjects.
        Set(w, "noAdsButton", Btn("NoAds", w.transform, w.OnNoAdsButton, false));
        // Replay reuses OnRestartButton and is not stored on the screen.
        Btn("Replay", w.transform, w.OnRestartButton);
        return w;
    }

    public static GameOver GameOver(Transform canvas)
    {
        var o = Rect("GameOver", canvas, false).gameObject.AddComponent<GameOver>();
        var title = Label("Title", o.transform, "Level failed");
        var tint = title.gameObject.AddComponent<UIColor>();
        // The title tints toward red over 1 second and is the one object in the list animated in
        // every state.
        tint.targetColor = Color.red; tint.duration = 1f;
        Set(o, "objectsToAnimateAlways", new[] { title.gameObject });
        // RematchState and RestartState start hidden, while ChallengeState starts shown; each
        // holds its own buttons.
        var rematch = Rect("RematchState", o.transform, false);
        var rematchButton = Btn("Rematch", rematch, o.OnRematchButton);
        var giveUp = Btn("GiveUp", rematch, o.OnGiveUpChallengeButton);
        var restart = Rect("RestartState", o.transform, false);
        var restartButton = Btn("Restart", restart, o.OnRestartButton);
        var skip = Btn("Skip", restart, o.OnSkipButton);
        Set(o, "rematchState", rematch.gameObject);
        Set(o, "restartState", restart.gameObject);
        // The Restart button appears both here and in the standard challenge list, and the
        // challenge state has a second GiveUp button of its own.
        Set(o, "objectsToAnimationRestart", new[] { restartButton.gameObject, skip.gameObject });
        Set(o, "objectsToAnimationRematch", new[] { rematchButton.gameObject, giveUp.gameObject });
        Set(o, "skipButton", skip.gameObject);
        Set(o, "restartButton", restartButton.gameObject);
        Set(o, "adFetchSpinner", Spinner(o.transform));
        Set(o, "regularBackground", Img("RegularBackground", o.transform).gameObject);
        var challenge = Rect("ChallengeState", o.transform);
        Set(o, "challengeState", challenge.gameObject);
        var giveUp2 = Btn("GiveUp", challenge, o.OnGiveUpChallengeButton);
        // The boss moves by -40 on y over 0.5 seconds; bossImage is the Image on that same object.
        var boss = Img("Boss", challenge).gameObject.AddComponent<UIMove>();
        boss.deltaMove = new Vector3(0, -40, 0); boss.duration = 0.5f;
        Set(o, "bossImage", boss.GetComponent<Image>());
        Set(o, "objectsToAnimationStandardChallenge", new[] { restartButton.gameObject, giveUp2.gameObject });
        return o;
    }

    public static HeaderCoins HeaderCoins(Transform canvas)
    {
        var h = Rect("HeaderCoins", canvas).gameObject.AddComponent<HeaderCoins>();
        Set(h, "valueLabel", Label("Value", h.transform));
        var visual = Rect("Pile", h.transform);
        // Six coin images, Coin0 to Coin5, make up the pile.
        for (int i = 0; i < 6; i++) Img("Coin" + i, visual);
        Set(h, "visual", visual);
        // popup is the header's own RectTransform; unlike most screens, the coin header is created
        // active.
        Set(h, "popup", h.GetComponent<RectTransform>());
        return h;
    }

    public static HeaderLevel HeaderLevel(Transform canvas)
    {
        var h = Rect("HeaderLevel", canvas, false).gameObject.AddComponent<HeaderLevel>();
        Set(h, "levelLabel", Label("Level", h.transform));
        var starView = Rect("StarView", h.transform);
        Set(h, "starViewCanvas", starView.gameObject.AddComponent<CanvasGroup>());
        // The flying-star parent is a child of StarView, so the CanvasGroup's alpha applies to it
        // too.
        Set(h, "starParent", Rect("FlyingStars", starView));
        Set(h, "stars", new[] { Img("Star1", starView), Img("Star2", starView), Img("Star3", starView) });
        // The Star prototype stays active under StarView; its visual is the Icon's transform, and
        // the meter's fill Image sits on the meter object itself.
        var star = Rect("Star", starView).gameObject.AddComponent<StarUI>();
        star.heStar = Img("Icon", star.transform);
        star.visual = star.heStar.transform;
        star.meter = Rect("Meter", star.transform).gameObject.AddComponent<StaticRadialVisualScript>();
        star.meter.fill = star.meter.gameObject.AddComponent<Image>();
        Set(h, "pStar", star);
        return h;
    }

    public static KeysHeader KeysHeader(Transform canvas)
    {
        var h = Rect("KeysHeader", canvas, false).gameObject.AddComponent<KeysHeader>();
        h.container = Rect("Slots", h.transform);
        // Five slots, Slot0 to Slot4, each with a Full image and an Empty image in that order.
        for (int i = 0; i < 5; i++)
        {
            var slot = Rect("Slot" + i, h.container);
            Img("Full", slot); Img("Empty", slot);
        }
        return h;
    }

    public static QuitGame QuitGame(Transform canvas)
    {
        var q = Rect("QuitGame", canvas).gameObject.AddComponent<QuitGame>();
        // The popup starts hidden and at zero scale, while the QuitGame root itself is active.
        q.popup = Rect("Popup", q.transform, false);
        q.popup.localScale = Vector3.zero;
        Btn("Yes", q.popup, q.OnYesButton);
        Btn("No", q.popup, q.OnNoButton);
        return q;
    }

    public static AndroidRate AndroidRate(Transform canvas)
    {
        var r = Rect("AndroidRate", canvas, false).gameObject.AddComponent<AndroidRate>();
        r.underlay = Img("Underlay", r.transform);
        r.popup = Rect("Popup", r.transform);
        var stars = Rect("Stars", r.popup);
        for (int i = 0; i < 5; i++)
        {
            var s = Btn("Star" + (i + 1), stars, null);
            // t is declared inside the loop, so each listener captures its own star's transform; i
            // is never captured.
            var t = s.transform;
            s.onClick.AddListener(() => r.OnStarClicked(t));
        }
        r.rateButton = Btn("Rate", r.popup, r.OnRateButton);
        Btn("Close", r.popup, r.OnCloseButton);
        r.starFull = Spr("starFull"); r.starEmpty = Spr("starEmpty"); r.buttonEnabled = Spr("buttonEnabled");
        return r;
    }

    public static AndroidRateEarly AndroidRateEarly(Transform canvas)
    {
        var r = Rect("AndroidRateEarly", canvas, false).gameObject.AddComponent<AndroidRateEarly>();
        r.underlay = Img("Underlay", r.transform);
        r.popup = Rect("Popup", r.transform);
        // Cannons sits beside the popup rather than inside it, with three empty children, Cannon0
        // to Cannon2.
        r.cannons = Rect("Cannons", r.transform);
        for (int i = 0; i < 3; i++) Rect("Cannon" + i, r.cannons);
        Btn("Yes", r.popup, r.OnYesButton);
        Btn("No", r.popup, r.OnNoButton);
        return r;
    }

    public static Settings Settings(Transform parent)
    {
        // Settings is built under the main menu rather than the canvas, so it is visible only
        // while that menu is active.
        var s = Rect("Settings", parent).gameObject.AddComponent<Settings>();
        var settingsButton = Btn("SettingsButton", s.transform, s.OnSettingsButton);
        var sound = Btn("Sound", s.transform, s.OnSoundButton);
        var haptic = Btn("Haptic", s.transform, s.OnHapticButton);
        var gdpr = Btn("GDPR", s.transform, s.OnGDPRButton);
        var restore = Btn("Restore", s.transform, s.OnRestorePurchases);
        // The list holds the Images of Sound, Haptic, GDPR and Restore in that order; the settings
        // button itself is kept apart in settingsButton.
        Set(s, "buttons", new System.Collections.Generic.List<Image> { sound.GetComponent<Image>(), haptic.GetComponent<Image>(), gdpr.GetComponent<Image>(), restore.GetComponent<Image>() });
        Set(s, "outline", Rect("Outline", s.transform));
        Set(s, "settingsButton", settingsButton.GetComponent<Image>());
        Set(s, "gdprButton", gdpr.GetComponent<Image>());
        // The sound and haptic icons are child Images on those buttons, and the on and off sprites
        // below are what they swap between.
        Set(s, "soundIcon", Img("Icon", sound.transform));
        Set(s, "hapticIcon", Img("Icon", haptic.transform));
        Set(s, "soundOn", Spr("soundOn")); Set(s, "soundOff", Spr("soundOff"));
        Set(s, "hapticOn", Spr("hapticOn")); Set(s, "hapticOff", Spr("hapticOff"));
        return s;
    }
}
