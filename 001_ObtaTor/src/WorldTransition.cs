/*
 * Full-screen card shown between worlds. Awake records the material of each background child and
 * obstacle image, keyed by name, and puts them back on the current background. PlayAnimation picks
 * one hard-coded preset choice at random, from one table for world index 6 and up and another
 * below. ActivateVisual then fades the canvas in, shows the world's background, sets obstacle
 * icons from the VisualController presets and pops in the emblem, ribbon and play button. The play
 * button fades the card out and starts the level.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class WorldTransition : MonoBehaviour
{
    const string KEY = "WORLD_TRANSITION_BG_KEY";
    
    [SerializeField]
    private RectTransform[] backgrounds;

    [SerializeField]
    private CanvasGroup canvas;
    [SerializeField]
    private Image[] basicObstacles;
    [SerializeField]
    private Image[] movingObstacles;

    
    [SerializeField]
    private RectTransform worldEmblem;
    [SerializeField]
    private RectTransform ribbon;
    [SerializeField]
    private Text ribbonText;

    [SerializeField]
    private CanvasGroup playButton;

    private Dictionary<string, Material> originalMaterials;


    Vector2 offset;
    int last;
    
    public void Awake()
    {
        InitVisual();
    }

    public void ResetLast() => last = 0;
    public void Update()
    {
    }
    
    [Button]
    public void PlayAnimation()
    {
        // Preset offsets used in the lower-world table below: c is 1 and count is 4.
        const int c = 1;
        const int count = 4;

        if (StaticHelper.worldController.data.currentWorldIndex >= 6)
        {
            var visualController = StaticHelper.visualController;

            var dis2 = new[] { 4, 5 };
            var dis4 = new[] { 1, 2 };
            var dis5 = new[] { 1, 5 };
            var res = new List<int>(new[] { 0, 3, 4, 5 });

            // Eight choices, two for each presetIt 0 to 3 (i / 2), alternating visuals {1, 0, 3}
            // and {3, 0, 1}, all with challenges {4, 5}. E.g. i = 5 gives presetIt 2 with {3, 0,
            // 1}.
            var pr = Enumerable.Range(0, 8).Select(i => new PresetChoice
            {
                presetIt = i/2,
                visuals = (i%2) == 0 ? new[] { 1, 0, 3 } : new [] { 3, 0, 1},
                challenges = dis2,
                vs = visualController,
            }).ToList();

            // The three added choices make 11 in all: presetIt 0, 1 and 2 appear three times each,
            // and presetIt 3 twice.
            pr.Add(new PresetChoice
            {
                presetIt = 0,
                visuals = dis4,
                challenges = res.ToArray(),
                vs = visualController,
            });
            
            pr.Add(new PresetChoice
            {
                presetIt = 1,
                visuals = dis4,
                challenges = res.ToArray(),
                vs = visualController,
            });

            pr.Add(new PresetChoice
            {
                presetIt = 2,
                visuals = dis5,
                challenges = dis5,
                vs = visualController
            });
            
            
            // One choice is taken from the list, and its offset and index arrays are passed on.
            var preset = pr.Random();
            ActivateVisual(preset.vs, preset.presetIt, preset.challenges, preset.visuals);
            
        }
        else
        {
            VisualController vs = StaticHelper.visualController;
            
            // Each entry has an equal chance.
            List<PresetChoice> pr = new()
            {
                new()
                {
                    presetIt = 0,
                    visuals = ((new[] { 4, 5, 2 })).ToArray(),
                    challenges = (new[] { 0, 0 }),
                    vs = vs
                },
                new()
                {
                    presetIt = 0,
                    visuals = (new[] { 5, 0, 4 }),
                    challenges = (new[] { 0, 0 }),
                    vs = vs
                },
                new()
                {
                    presetIt = c,
                    visuals = (new[] { 6, 2, 3 }),
                    challenges = (new[] { 1, 3 }),
                    vs = vs
                },
                new()
                {
                    presetIt = 2,
                    visuals = (new[] { 0, 2, 1 }),
                    challenges = (new[] { 0, 0 }),
                    vs = vs
                },
                new()
                {
                    presetIt = c,
                    visuals = (new[] { 5, 3, 6 }),
                    challenges = (new[] { 1, 3 }),
                    vs = vs
                },
                new()
                {
                    presetIt = c,
                    visuals = (new[] { 6, 0, 1 }),
                    challenges = (new[] { 1, 3 }),
                    vs = vs
                },
                new()
                {
                    presetIt = 1,
                    visuals =(new[] { 5, 3, 4 }),
                    challenges = (new[] { 4, 4 }),
                    vs = vs
                },
                new()
                {
                    presetIt = 2,
                    visuals = (new[] { 4, 5, 2 }),
                    challenges = (new[] { 3, 3 }),
                    vs = vs
                },
                new()
                {
                    presetIt = count,
                    visuals = (new[] { 0, 1, 3 }),
                    challenges = (new[] { 0, 4 }),
                    vs = vs
                },
                new()
                {
                    presetIt = 3,
                    visuals = (new[] { 5, 6, 3 }),
                    challenges = (new[] { 0, 5 }),
                    vs = vs
                },
                new()
                {
                    presetIt = 0,
                    visuals = (new[] { 0, 2, 5 }),
                    challenges = (new[] { 2, 1 }),
                    vs = vs,
                },
                new()
                {
                    presetIt = 4,
                    visuals = (new[] { 4, 6, 3 }),
                    challenges = (new[] { 1, 0 }),
                    vs = vs
                },
                new()
                {
                    presetIt = 0,
                    visuals = (new[] { 4, 3, 0 }),
                    challenges = (new[] { 5, 5 }),
                    vs = vs
                },
            };

            var preset = pr.Random();
            ActivateVisual(preset.vs, preset.presetIt, preset.challenges, preset.visuals);
        }
     
    }

    /// <summary>
    /// Shows the screen for the current world: its background, obstacle icons from the chosen
    /// presets (wrapping round the presets there are) and the world number, then pops in the
    /// emblem, the ribbon and the play button.
    /// </summary>
    private void ActivateVisual(VisualController vs, int presetIt, int[] challenges, int[] visuals)
    {
        canvas.gameObject.SetActive(true);
        canvas.alpha = 0f;
        canvas.DOFade(1f, 0.3f);
        HideAllBGS();
        GetCurrentBG().gameObject.SetActive(true);
        VisualPreset[] presets = vs.visualPresets;
        // Each icon uses preset (presetIt + visuals[i wrapped]) modulo the preset count, and
        // nothing runs when there are no presets. With presetIt 2, visuals {3, 0, 1} and 5
        // presets, icons 0 to 3 use presets 0, 2, 3, 0.
        for (int i = 0; i < basicObstacles.Length && presets.Length > 0; i++)
            basicObstacles[i].sprite = presets[(presetIt + visuals[i % visuals.Length]) % presets.Length].iconObstacleBasic;
        // Moving obstacles follow the same rule with challenges, e.g. presetIt 1 with {1, 3}
        // alternates presets 2 and 4.
        for (int i = 0; i < movingObstacles.Length && presets.Length > 0; i++)
            movingObstacles[i].sprite = presets[(presetIt + challenges[i % challenges.Length]) % presets.Length].iconObstacleMoveable;
        // The ribbon shows a one-based number: index 0 reads "WORLD 1".
        ribbonText.text = "WORLD " + (StaticHelper.worldController.data.currentWorldIndex + 1);
        worldEmblem.localScale = Vector3.zero;
        // Staggered pop-ins: emblem at 0.3 s, ribbon at 0.6 s, play button fade at 1 s.
        worldEmblem.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.3f);
        ribbon.localScale = Vector3.zero;
        ribbon.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).SetDelay(0.6f);
        playButton.alpha = 0f;
        playButton.DOFade(1f, 0.3f).SetDelay(1f);
        StaticHelper.audio.worldTransition.Play();
    }

    public void OnPlayButton()
    {
        PlayCurrentLevel();
        
    }
    private void InitVisual()
    {
        offset = new Vector2(Random.Range(-0.5f, 0.5f), Random.Range(1f, 2f));
        
        // Keyed by GameObject name, and only the first object with a given name is recorded.
        originalMaterials = new Dictionary<string, Material>();
        foreach (var bg in backgrounds)
        {
            foreach (Transform t in bg)
            {
                // Only Graphics directly under each background are recorded, not deeper
                // descendants.
                if (t.GetComponent<Graphic>() is Graphic g)
                {
                    if (!originalMaterials.ContainsKey(g.name))
                        originalMaterials.Add(g.name, g.material);
                }
            }
        }

        foreach (var bg in basicObstacles)
        {
            if (!originalMaterials.ContainsKey(bg.name))
                originalMaterials.Add(bg.name, bg.material);
        }

        foreach (var bg in movingObstacles)
        {
            if (!originalMaterials.ContainsKey(bg.name))
                originalMaterials.Add(bg.name, bg.material);
        }

        // Assigns each direct child of the current background the material recorded under its
        // name.
        var curBg = GetCurrentBG();
        foreach (Transform t in curBg)
        {
            if (t.GetComponent<Graphic>() is Graphic g)
            {
                g.material = originalMaterials[g.name];
            }
        }
    }

    /// <summary>
    /// World indexes 0 to 4 use backgrounds[0]; from 5 on, the rest are cycled. With 4 backgrounds,
    /// bgsAmount is 3: world 5 gives backgrounds[1], world 7 gives [3], and world 8 gives [1]
    /// again. At least two backgrounds are needed once world 5 is reached.
    /// </summary>
    RectTransform GetCurrentBG()
    {
        int currentWorld = StaticHelper.worldController.data.currentWorldIndex;

        if (currentWorld < 5)
            return backgrounds[0];

        int bgsAmount = backgrounds.Length - 1;
        int currentBg = (currentWorld - 5) % bgsAmount; // since 0 is the default BG

        return backgrounds[currentBg + 1];
    }

    void HideAllBGS()
    {
        foreach (var obs in backgrounds)
            obs.gameObject.SetActive(false);
    }

    [VisibleInInspector]
    void PlayCurrentLevel()
    {
        // The level starts at once; the canvas is deactivated only after its 0.3 s fade-out.
        canvas.DOFade(0f, 0.3f).OnComplete(() => canvas.gameObject.SetActive(false));
        
        StaticHelper.levelController.StartLevel();
    }

    /// <summary>
    /// One preset choice: presetIt is a base offset added to each visuals or challenges entry
    /// before wrapping into vs.visualPresets.
    /// </summary>
    private struct PresetChoice
    {
        public int presetIt;
        public int[] visuals;
        public int[] challenges;
        public VisualController vs;
    }
}
