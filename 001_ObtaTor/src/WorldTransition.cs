using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen shown between worlds. It picks a random preset layout and restores the original
/// background materials for the current world.
/// </summary>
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
        // c and count are only used as presetIt values in the list below.
        const int c = 1;
        const int count = 4;

        // From world 6 on, presets are drawn from a generated pool instead of the fixed list.
        if (World.Get() >= 6)
        {
            var visualController = new VisualController(VisualsPreset<WorldVisualData>.Get("DEFAULT"));

            var dis2 = new[] { 4, 5 };
            var dis4 = new[] { 1, 2 };
            var dis5 = new[] { 1, 5 };
            var res = new List<int>(new[] { 0, 3, 4, 5 });

            // Eight entries pairing presetIt 0 to 3 each with two mirrored visual orders, plus
            // three fixed presets, for eleven equally likely choices.
            var pr = FE.Loop(8, i => new PresetChoice
            {
                presetIt = i/2,
                visuals = (i%2) == 0 ? new[] { 1, 0, 3 } : new [] { 3, 0, 1},
                challenges = dis2,
                vs = visualController,
            });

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
                vs = new VisualController(VisualsPreset<LevelVisualData>.Get("PRESIAN_PALACE"))
            });
            
            
            var preset = pr.GetRandom();
            WorldTransitionVisual.ActivateVisual(preset.vs, preset.presetIt, preset.challenges, preset.visuals);
            
        }
        else
        {
            // These calls clear visualsPresets on objects 2 and 5 of a controller freshly built
            // from the DEFAULT preset. Whether that reaches shared data depends on whether Get
            // returns a copy.
            VisualController vs = new VisualController(VisualsPreset<WorldVisualData>.Get("DEFAULT"));
            
            var dummy = vs.Obj<WorldVisualData>(2);
            dummy.visualsPresets.Clear();
            var dummy2 = vs.Obj<WorldVisualData>(5);
            dummy2.visualsPresets.Clear();
            
            // Each entry has an equal chance. Entries that name a level preset use their own
            // controller instead of vs.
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
                    vs = new VisualController(VisualsPreset<LevelVisualData>.Get("ANCIENT_RUINS"))
                },
                new()
                {
                    presetIt = count,
                    visuals = (new[] { 0, 1, 3 }),
                    challenges = (new[] { 0, 4 }),
                    vs = new VisualController(VisualsPreset<LevelVisualData>.Get("CEMETERY"))
                },
                new()
                {
                    presetIt = 3,
                    visuals = (new[] { 5, 6, 3 }),
                    challenges = (new[] { 0, 5 }),
                    vs = new VisualController(VisualsPreset<LevelVisualData>.Get("PRESIAN_PALACE"))
                },
                new()
                {
                    presetIt = 0,
                    visuals = (new[] { 0, 2, 5 }),
                    challenges = (new[] { 2, 1 }),
                    vs =new VisualController(VisualsPreset<LevelVisualData>.Get("EGYPT")),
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

            var preset = pr.GetRandom();
            WorldTransitionVisual.ActivateVisual(preset.vs, preset.presetIt, preset.challenges, preset.visuals);
        }
     
    }

    public void OnPlayButton()
    {
        PlayCurrentLevel();
        
    }
    private void InitVisual()
    {
        // offset is set here but never read in this class.
        offset = new Vector2(Random.Range(-0.5f, 0.5f), Random.Range(1f, 2f));
        
        // Keyed by object name, so among same-named graphics only the first material is kept and
        // shared by all of them.
        originalMaterials = new Dictionary<string, Material>();
        foreach (var bg in backgrounds)
        {
            foreach (Transform t in bg)
            {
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

        // Every child graphic of the current background must be registered above, or the indexer
        // throws KeyNotFoundException.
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
    /// Worlds below 5 use background 0. From world 5 the remaining backgrounds cycle: with 4
    /// entries, worlds 5, 6, 7, 8 map to 1, 2, 3, 1. A single entry makes the modulo divide by
    /// zero.
    /// </summary>
    RectTransform GetCurrentBG()
    {
        int currentWorld = World.Get();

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
        MapGenerator.Create();
        // rest of the stuff is called in starter
        
        Starter starter = FindObjectOfType<Starter>();
        starter.Continue();
    }

    private struct PresetChoice
    {
        public int presetIt;
        public int[] visuals;
        public int[] challenges;
        public VisualController vs;
    }
}
