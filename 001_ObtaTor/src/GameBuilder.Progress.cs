/*
 * Builds the progress controllers and their menu panels in code. ProgressControllers puts the
 * controllers on one Progress object that stays inactive until the end. It fills them with
 * ScriptableObject data made at runtime: three bosses, seven ball looks on four unlock pages, two
 * cannon looks, visual presets and two worlds. It searches templates for Level components, so the
 * level templates must be built first. ProgressPanels builds each panel under the given canvas and
 * hands it to the UIDirector, while the templates that get cloned go under templates. Template
 * buttons are wired through UnityEventTools, which belongs to the editor API.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The progress controllers (keys, bosses, unlocks, visuals, worlds) with their data, and the
/// progress panels (customize, chest room, boss list, lucky box, boss and world transitions, info).
/// </summary>
public partial class GameBuilder
{
    private void ProgressControllers()
    {
        // Made inactive so no controller's Awake or OnEnable runs before all fields below are
        // filled. SetActive(true) at the end starts them together.
        var progress = Make("Progress", root, false);
        progress.AddComponent<KeyController>();
        var bosses = new BossData[3];
        for (int i = 0; i < bosses.Length; i++)
        {
            bosses[i] = ScriptableObject.CreateInstance<BossData>();
            bosses[i].name = bosses[i].title = "Boss" + (i + 1);
            bosses[i].world = "World 1";
            bosses[i].BossColors = new Gradient();
            // Integer division: Boss1 to Boss3 get parLevel 0, 0, 1 and ballMultiplier 1, 1, 2.
            bosses[i].parLevel = i / 2;
            bosses[i].ballMultiplier = 1 + i / 2;
        }
        progress.AddComponent<ChallengeController>().bosses = bosses;

        // Seven ball looks, ball0 to ball6, each with one 4x4 texture and a sprite named after its
        // id.
        var balls = new BallVisualData[7];
        for (int i = 0; i < balls.Length; i++)
        {
            balls[i] = ScriptableObject.CreateInstance<BallVisualData>();
            balls[i].name = balls[i].id = "ball" + i;
            balls[i].textures = new[] { new Texture2D(4, 4) };
            balls[i].thumbnail = Spr(balls[i].id);
        }
        var unlocks = progress.AddComponent<UnlockController>();
        unlocks.balls = ScriptableObject.CreateInstance<UnlockListBalls>();
        // ball0 is the starting ball and also sits on the coins page. The pages split the balls
        // into coins 0 to 2, chests 3 to 4, lucky 5 and bosses 6, so each ball is on exactly one
        // page.
        unlocks.balls.starting = balls[0];
        unlocks.balls.pages = new[] { Page("coins", UnlockPageType.Gems, balls[0], balls[1], balls[2]), Page("chests", UnlockPageType.ChestRoom, balls[3], balls[4]),
            Page("lucky", UnlockPageType.LuckyBox, balls[5]), Page("bosses", UnlockPageType.Challenges, balls[6]) };
        unlocks.balls.firstUnlocks = new FirstUnlocks[0];
        unlocks.cannons = ScriptableObject.CreateInstance<UnlockListCannon>();
        var cannon0 = ScriptableObject.CreateInstance<CannonVisualData>();
        cannon0.id = "cannon0";
        var cannon1 = ScriptableObject.CreateInstance<CannonVisualData>();
        cannon1.id = "cannon1";
        // Each cannon look gets a template with an Animator; only cannon1 also gets a
        // MeshRenderer.
        foreach (var cannon in new[] { cannon0, cannon1 })
            cannon.visualPrefab = Make("CannonModel " + cannon.id, templates).AddComponent<Animator>().gameObject;
        cannon1.visualPrefab.AddComponent<MeshRenderer>();
        unlocks.cannons.starting = cannon0;
        // Both cannons share one Random page, and cannon0 is also the starting cannon.
        unlocks.cannons.pages = new[] { Page("cannons", UnlockPageType.Random, cannon0, cannon1) };
        unlocks.cannons.firstUnlocks = new FirstUnlocks[0];

        var visuals = progress.AddComponent<VisualController>();
        // The same array as the unlock pages, so both controllers refer to the same ball assets.
        visuals.ballVisuals = balls;
        visuals.visualPresets = new[] { Preset(WorldController.Style.CYLINDRICAL), Preset(WorldController.Style.WOODEN) };
        visuals.challengeVisualPresets = new[] { Preset(WorldController.Style.GRASS), Preset(WorldController.Style.ROCKS) };
        visuals.restoreMaterials = new System.Collections.Generic.List<Material>();
        // Each public Material field gets its own Standard material, named after the field. This
        // runs before the wooden world below, whose material swap reads CyllinderSpikesMat; before
        // this loop, that field would still be unset.
        foreach (var field in typeof(VisualController).GetFields())
            if (field.FieldType == typeof(Material)) field.SetValue(visuals, new Material(Shader.Find("Standard")) { name = field.Name });

        // The wooden world swaps the spikes (the Environment's, and each level's as it loads) and their material.
        var spikes = Make("Spikes", GameObject.Find("Environment").transform);
        // GameObject.Find only finds an active object named Environment; without one, the line
        // above throws.
        spikes.AddComponent<Replaceable>().type = WorldController.Part.SPIKESCYL;
        var woodenSpikes = Make("WoodenSpikes", templates);
        woodenSpikes.AddComponent<Replaceable>().type = WorldController.Part.SPIKESCYL;
        // Passing true includes inactive objects. The level templates are made inactive, so
        // without it none would get spikes.
        foreach (Level level in templates.GetComponentsInChildren<Level>(true))
            Make("Spikes", level.transform).AddComponent<SelfReplaceable>().type = WorldController.Part.SPIKESCYL;
        var wooden = ScriptableObject.CreateInstance<WorldData>();
        wooden.style = WorldController.Style.WOODEN;
        // The wooden world swaps SPIKESCYL parts for the woodenSpikes template, and
        // CyllinderSpikesMat for a brown (0.6, 0.4, 0.2) material.
        wooden.replacers = new[] { new WorldData.Element { type = WorldController.Part.SPIKESCYL, replacement = woodenSpikes } };
        wooden.materials = new[] { new WorldData.MaterialReplace { from = visuals.CyllinderSpikesMat, to = new Material(Shader.Find("Standard")) { color = new Color(0.6f, 0.4f, 0.2f) } } };
        // The cylindrical world keeps its default fields; the world order is cylindrical, then
        // wooden.
        var cylindrical = ScriptableObject.CreateInstance<WorldData>();
        progress.AddComponent<WorldController>().worlds = new[] { cylindrical, wooden };
        progress.SetActive(true);
    }

    private static UnlockPage Page(string id, UnlockPageType type, params VisualData[] visuals)
    {
        // Every page gets the same values 0, 500 and 1000, whatever its type or its number of
        // visuals.
        return new UnlockPage { id = id, type = type, visuals = visuals, values = new[] { 0, 500, 1000 } };
    }

    private static VisualPreset Preset(WorldController.Style style)
    {
        var p = ScriptableObject.CreateInstance<VisualPreset>();
        p.name = style.ToString();
        p.worldStyle = style;
        p.monsterTextures = new Texture[0];
        p.backgroundPatternMaterial = new Material(Shader.Find("Standard"));
        // Red comes from the style's enum value divided by 10, so a value of 2 gives (0.2, 0.5,
        // 0.5). Icon sprites are named after the style plus "Basic" or "Moving".
        p.backgroundColor = new Color((int)style / 10f, 0.5f, 0.5f);
        p.iconObstacleBasic = Spr(style + "Basic");
        p.iconObstacleMoveable = Spr(style + "Moving");
        return p;
    }

    private void ProgressPanels(Transform canvas, UIDirector director)
    {
        director.customizePanel = CustomizePanel(canvas);
        director.chestRoom = ChestRoomPanel(canvas);
        director.challengeRoom = ChallengeRoomPanel(canvas);
        director.luckyBox = LuckyBoxPanel(canvas);
        // The lambda captures info, so Close hides this panel.
        var info = Rect("Info", canvas, false).gameObject.AddComponent<UIPanel>();
        Btn("Close", info.transform, () => info.Hide());
        director.infoPanel = info;

        var boss = Rect("BossTransition", canvas).gameObject.AddComponent<BossTransition>();
        // The BossTransition canvas starts inactive and fully transparent.
        var bossCanvas = Group("Canvas", boss.transform, false);
        bossCanvas.alpha = 0f;
        Set(boss, "canvas", bossCanvas);
        Set(boss, "background", Rect("Background", bossCanvas.transform, false).gameObject);
        Set(boss, "tileMat", new Material(Shader.Find("UI/Default")));

        var world = Rect("WorldTransition", canvas).gameObject.AddComponent<WorldTransition>();
        var worldCanvas = Group("Canvas", world.transform, false);
        Set(world, "canvas", worldCanvas);
        // Each of the two backgrounds holds a Pattern image, and each obstacle list holds one
        // image.
        var backgrounds = new[] { Rect("Background0", worldCanvas.transform), Rect("Background1", worldCanvas.transform) };
        foreach (var bg in backgrounds) Img("Pattern", bg);
        Set(world, "backgrounds", backgrounds);
        Set(world, "basicObstacles", new[] { Img("Basic", worldCanvas.transform) });
        Set(world, "movingObstacles", new[] { Img("Moving", worldCanvas.transform) });
        Set(world, "worldEmblem", Rect("Emblem", worldCanvas.transform));
        var ribbon = Rect("Ribbon", worldCanvas.transform);
        Set(world, "ribbon", ribbon);
        Set(world, "ribbonText", Label("Text", ribbon));
        // The play button's CanvasGroup is what gets stored; its click goes to OnPlayButton.
        Set(world, "playButton", Btn("Play", worldCanvas.transform, world.OnPlayButton).gameObject.AddComponent<CanvasGroup>());
    }

    private static CanvasGroup Group(string name, Transform parent, bool active = true)
    {
        // The active flag only passes through to Rect.
        return Rect(name, parent, active).gameObject.AddComponent<CanvasGroup>();
    }

    /// <summary>A button of a template, wired as the inspector does, so each clone's button calls the clone.</summary>
    private static Button TemplateButton(GameObject go, UnityAction onClick)
    {
        // A listener added at runtime is not serialized, so Instantiate would copy a button that
        // does nothing. A persistent one is saved with the template and comes along with each
        // copy.
        var button = go.AddComponent<Button>();
        UnityEventTools.AddPersistentListener(button.onClick, onClick);
        return button;
    }

    private static BallThumbnailUI Thumbnail(Transform parent)
    {
        // Shadow and Icon are images under a Ball rect.
        var t = Rect("Ball", parent).gameObject.AddComponent<BallThumbnailUI>();
        t.shadow = Img("Shadow", t.transform);
        t.icon = Img("Icon", t.transform);
        return t;
    }

    private Customize CustomizePanel(Transform canvas)
    {
        var c = Rect("Customize", canvas, false).gameObject.AddComponent<Customize>();
        // The cell template lives under templates; the page template below holds it, and the panel
        // holds the page template.
        var cell = Img("Cell", templates).gameObject.AddComponent<CustomizeCell>();
        TemplateButton(cell.gameObject, cell.OnClick);
        var locked = Group("Locked", cell.transform);
        // Only the Locked state carries a ProgressBar.
        Img("Progress", locked.transform).gameObject.AddComponent<ProgressBar>();
        Set(cell, "sLocked", locked);
        Set(cell, "sSelected", Group("Selected", cell.transform));
        Set(cell, "sDefault", Group("Default", cell.transform));
        Set(cell, "sHighlighted", Group("Highlighted", cell.transform));
        Set(cell, "selectedBg", Img("SelectedBg", cell.transform));
        Set(cell, "shadow", Img("Shadow", cell.transform));
        Set(cell, "display", Img("Display", cell.transform));
        // Half-transparent black.
        Set(cell, "silluetteColor", new Color(0f, 0f, 0f, 0.5f));
        var page = Rect("Page", templates).gameObject.AddComponent<CustomizePage>();
        Set(page, "pCustomizeCell", cell);
        Set(c, "pCustomizePage", page);
        var error = Rect("ErrorText", templates).gameObject.AddComponent<FloatingErrorText>();
        Set(error, "label", Label("Label", error.transform));
        Set(c, "pFloatingErrorText", error);

        var container = Rect("Container", c.transform);
        Set(c, "container", container.gameObject);
        // The container's y when the panel is hidden.
        Set(c, "containerHiddenY", -2000f);
        var scroll = Rect("Scroll", container).gameObject.AddComponent<UIPagedScroll>();
        var pages = Rect("Pages", scroll.transform);
        Set(scroll, "content", pages);
        Set(c, "scroll", scroll);
        // The scroll's content is also pageParent, so pages are put inside what the paged scroll
        // moves.
        Set(c, "pageParent", pages.transform);
        // A dot template with On and Off bubbles. The Dots group holds the controller and is also
        // given to the panel as bubbles.
        var dot = Rect("Dot", templates).gameObject.AddComponent<CustomizePageBlob>();
        Set(dot, "activeBubble", Rect("On", dot.transform).gameObject);
        Set(dot, "inActiveBubble", Rect("Off", dot.transform).gameObject);
        var dots = Group("Dots", container);
        Set(dots.gameObject.AddComponent<CustomizeBlobController>(), "pBubble", dot);
        Set(c, "customizeBlobController", dots.GetComponent<CustomizeBlobController>());
        Set(c, "bubbles", dots);

        var preview = Rect("Preview", container).gameObject.AddComponent<CustomizePreview>();
        // The preview cannon carries both a CannonVisual and an Animator on one rect.
        var cannon = Rect("Cannon", preview.transform).gameObject;
        Set(preview, "cannonVisual", cannon.AddComponent<CannonVisual>());
        Set(preview, "cannonAnimator", cannon.AddComponent<Animator>());
        var ball = Rect("Ball", Rect("BallHolder", preview.transform)).gameObject.AddComponent<BallVisualUI>();
        ball.mr = ball.gameObject.AddComponent<MeshRenderer>();
        ball.mr.sharedMaterial = new Material(Shader.Find("Standard"));
        ball.mf = ball.gameObject.AddComponent<MeshFilter>();
        Set(preview, "pBall", ball);
        // Set gets each point's name both as the field name and as the rect's name.
        foreach (string point in new[] { "fireFrom", "bouncer" }) Set(preview, point, Rect(point, preview.transform));
        Set(preview, "rotation", Rect("Body", preview.transform).gameObject.AddComponent<CannonBodyRotation>());
        Set(c, "previewVisual", preview);

        // One info block per page type: the coins block shows the price, the others the locked count.
        var info = Rect("Info", container).gameObject.AddComponent<CustomizeInfo>();
        var blocks = new System.Collections.Generic.List<CustomizeInfo.InfoBlock>();
        foreach (UnlockPageType type in new[] { UnlockPageType.Gems, UnlockPageType.ChestRoom, UnlockPageType.LuckyBox, UnlockPageType.Challenges })
        {
            var block = Group(type.ToString(), info.transform, false);
            Label(type == UnlockPageType.Gems ? "Price" : "Locked", block.transform);
            // Only the Gems block gets an Unlock button, wired to OnButtonUnlockGems.
            if (type == UnlockPageType.Gems) Btn("Unlock", block.transform, info.OnButtonUnlockGems);
            blocks.Add(new CustomizeInfo.InfoBlock { group = block, type = type });
        }
        Set(info, "infoBlocks", blocks.ToArray());
        // The blocks and AllUnlocked all start inactive. CustomizeInfo._ShowInfoBlock later hides
        // the active ones and shows the one for the page, or AllUnlocked when nothing is locked.
        Set(info, "allUnlocked", Group("AllUnlocked", info.transform, false));
        Set(c, "info", info);
        Set(c, "inputBlock", Rect("InputBlock", c.transform, false).gameObject);
        Btn("Close", c.transform, c.OnCloseButton);
        // Each arrow scrolls one page from CurrentPage, animated.
        Btn("NextPage", c.transform, () => scroll.ScrollTo(scroll.CurrentPage + 1, true));
        Btn("PreviousPage", c.transform, () => scroll.ScrollTo(scroll.CurrentPage - 1, true));
        return c;
    }

    private ChestRoom ChestRoomPanel(Transform canvas)
    {
        var r = Rect("ChestRoom", canvas, false).gameObject.AddComponent<ChestRoom>();
        // Clicking a chest clone calls that clone's OnClick.
        var chest = Img("Chest", templates).gameObject.AddComponent<ChestItem>();
        TemplateButton(chest.gameObject, chest.OnClick);
        var body = Rect("Body", chest.transform).gameObject;
        Set(chest, "chestObject", body);
        Set(chest, "chestAnimator", body.AddComponent<Animator>());
        var reward = Group("Reward", chest.transform);
        Set(chest, "rewardPanel", reward);
        // The Icon rect sits under the amount label.
        var amount = Label("Amount", reward.transform);
        Rect("Icon", amount.transform);
        Set(chest, "gemsAmountText", amount);
        // The four reward piles are named and set by the same string.
        foreach (string pile in new[] { "coinsSmall", "coinsMedium", "coinsLarge", "ballReward" }) Set(chest, pile, Rect(pile, reward.transform).gameObject);
        Set(chest, "ballThumbnail", Thumbnail(reward.transform));
        Set(r, "chestPrefab", chest.gameObject);

        Set(r, "chestsContainer", Rect("Chests", r.transform).gameObject);
        // The Watch Ad button is stored as its CanvasGroup; Next and No Thanks are stored as
        // buttons.
        var watchAd = Btn("WatchAd", r.transform, r.OnWatchAdButton, false);
        Set(r, "watchAdButton", watchAd.gameObject.AddComponent<CanvasGroup>());
        Set(r, "nextButton", Btn("Next", r.transform, r.OnNextButton, false));
        Set(r, "noThanksButton", Btn("NoThanks", r.transform, r.OnNoThanksButton, false));
        // The best reward area holds a ball box and a coin box, plus a checkmark and beams.
        var best = Rect("BestReward", r.transform);
        var ballBox = Rect("BallReward", best);
        Set(r, "bestRewardBallContainer", ballBox.gameObject);
        Set(r, "ballThumbnail", Thumbnail(ballBox));
        var coinBox = Rect("CoinReward", best);
        Set(r, "bestRewardCoinContainer", coinBox.gameObject);
        Set(r, "bestRewardCoinsAmountText", Label("Amount", coinBox));
        Set(r, "bestRewardCheckmark", Rect("Checkmark", best));
        Set(r, "beams", Rect("Beams", best).gameObject);
        var keys = Group("Keys", r.transform);
        Set(r, "keysCanvasGroup", keys);
        var list = Rect("List", keys.transform);
        // Three key images, Key0 to Key2, go in the list; the full and empty sprites are set on
        // the room.
        for (int i = 0; i < 3; i++) Img("Key" + i, list);
        Set(r, "keysList", list);
        Set(r, "keySpriteFull", Spr("KeyFull"));
        Set(r, "keySpriteEmpty", Spr("KeyEmpty"));

        // The new-ball popup starts inactive; its OK button calls OnOKButton.
        var popup = Rect("NewBallPopup", r.transform, false).gameObject.AddComponent<NewBallPopup>();
        var window = Rect("Popup", popup.transform);
        Set(popup, "popup", window);
        Btn("OK", window, popup.OnOKButton);
        Set(popup, "ballThumbnail", Thumbnail(window));
        Set(r, "newBallPopup", popup);
        Set(r, "adFetchSpinner", Spinner(r.transform));
        return r;
    }

    private ChallengeRoom ChallengeRoomPanel(Transform canvas)
    {
        var r = Rect("ChallengeRoom", canvas, false).gameObject.AddComponent<ChallengeRoom>();
        // The boss block template holds a boss view, labels and two chest views.
        var b = Rect("BossBlock", templates).gameObject.AddComponent<BossBlock>();
        Set(b, "background", Img("Background", b.transform));
        var bossView = Group("BossView", b.transform);
        Set(b, "bossView", bossView);
        Set(b, "iconBackground", Img("IconBackground", bossView.transform));
        Set(b, "icon", Img("Icon", bossView.transform));
        Set(b, "crossOut", Img("CrossOut", bossView.transform));
        Set(b, "nameLabel", Label("Name", b.transform));
        Set(b, "worldLabel", Label("World", b.transform));
        var chest = Rect("Chest", b.transform);
        Set(b, "chest", chest.gameObject);
        Set(b, "chestChestView", Rect("ChestView", chest).gameObject);
        Set(b, "chestWorldView", Rect("WorldView", chest).gameObject);
        Set(b, "chestView", Group("ChestGroup", b.transform));
        Set(b, "worldChestView", Group("WorldChestGroup", b.transform));
        Set(r, "pBossBlock", b);
        Set(r, "pChallengeRoomLine", Img("Line", templates));
        Set(r, "okButtonSprite", Spr("OK"));
        Set(r, "claimButtonSprite", Spr("Claim"));
        Set(r, "bossBlockOwner", Rect("Bosses", r.transform));
        Set(r, "ribbon", Group("Ribbon", r.transform));
        Set(r, "layout", Group("Layout", r.transform));
        var open = Rect("ChestOpen", r.transform);
        Set(r, "chestOpenView", open);
        Set(r, "unlockAnimator", open.gameObject.AddComponent<Animator>());
        Set(r, "ballRewardShadowIcon", Img("BallShadow", open));
        Set(r, "ballRewardIcon", Img("Ball", open));
        Set(r, "coinAmountLabel", Label("Coins", open));
        Set(r, "defaultView", Rect("Default", r.transform));
        // The Next button's click goes to OnCloseButton. Its Image and label are kept on the room
        // next to the OK and Claim sprites.
        var next = Btn("Next", r.transform, r.OnCloseButton);
        Set(r, "nextButton", next.GetComponent<Image>());
        Set(r, "nextButtonLabel", Label("Label", next.transform));
        return r;
    }

    private LuckyBox LuckyBoxPanel(Transform canvas)
    {
        var l = Rect("LuckyBox", canvas, false).gameObject.AddComponent<LuckyBox>();
        Set(l, "animator", l.gameObject.AddComponent<Animator>());
        // Two buttons call OnClaimButton: InvisibleClaim is stored as a button, and the visible
        // Claim as its CanvasGroup.
        Set(l, "invisibleClaimButton", Btn("InvisibleClaim", l.transform, l.OnClaimButton));
        Set(l, "claimButton", Btn("Claim", l.transform, l.OnClaimButton).gameObject.AddComponent<CanvasGroup>());
        Set(l, "noThanksButton", Btn("NoThanks", l.transform, l.OnNoThanksButton).gameObject.AddComponent<CanvasGroup>());
        Set(l, "adFetchSpinner", Spinner(l.transform));
        // The first state holds the rare percent bar, with a plain fill, a gold fill and a percent
        // label, plus the blik animator.
        var first = Group("First", l.transform);
        Set(l, "stateFirst", first);
        var bar = Rect("RareBar", first.transform);
        Set(l, "rarePrcBar", bar);
        Set(l, "rarePrcFill", Img("Fill", bar));
        Set(l, "rarePrcFillGold", Img("FillGold", bar));
        Set(l, "rarePrcLbl", Label("Percent", bar));
        Set(l, "blik", Rect("Blik", first.transform).gameObject.AddComponent<Animator>());
        var second = Group("Second", l.transform);
        Set(l, "stateSecond", second);
        // The second state's reward rects all start inactive.
        var small = Rect("CoinsSmall", second.transform, false);
        Set(l, "coinRewardSmall", small);
        Set(l, "coinRewardSmallLabel", Label("Label", small));
        var large = Rect("CoinsLarge", second.transform, false);
        Set(l, "coinRewardLarge", large);
        Set(l, "coinRewardLargeLabel", Label("Label", large));
        Set(l, "ballRewardRect", Rect("BallReward", second.transform, false));
        Set(l, "rareRibbon", Rect("RareRibbon", second.transform, false));
        var skin = Rect("BallSkin", second.transform, false);
        // The ball skin is a BallVisualUI on an Image, and the panel stores that Image.
        var ball = Img("Skin", skin).gameObject.AddComponent<BallVisualUI>();
        ball.mr = ball.gameObject.AddComponent<MeshRenderer>();
        ball.mr.sharedMaterial = new Material(Shader.Find("Standard"));
        ball.mf = ball.gameObject.AddComponent<MeshFilter>();
        Set(l, "ballSkin", ball.GetComponent<Image>());
        var tap = Btn("Continue", second.transform, l.OnContinueButton);
        // The third argument is the label's text.
        Set(l, "tapToContinueLbl", Label("Label", tap.transform, "Tap to continue"));
        Set(l, "background", Img("Background", l.transform));
        return l;
    }
}
