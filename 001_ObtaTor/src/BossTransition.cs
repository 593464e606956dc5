using UnityEngine;
using DG.Tweening;

/// <summary>
/// Plays the transition into a boss level.
/// </summary>
public class BossTransition : MonoBehaviour
{
    [SerializeField] private GameObject background;
    [SerializeField] private Material gradient;
    [SerializeField] private CanvasGroup canvas;
    [SerializeField] private Material tileMat;
    [SerializeField] private RectTransform tiles;

    /// <summary>
    /// last restarts at zero on Awake and on ResetLast.
    /// </summary>
    private Vector2 offset = new Vector2(0f, -10f);
    private int last;

    public void Awake()
    {
        last = 0;
    }

    public void ResetLast()
    {
        last = 0;
    }

    public void Update()
    {
    }

	public void PlayAnimation()
	{
	}
}
