/*
 * Plays a full-screen boss transition. PlayAnimation shows the background and plays a sound, then
 * runs a 0.3 s fade in, a 1.2 s hold and a 0.5 s fade out, switching the background off at the
 * end. While the canvas is visible, Update scrolls the tile material.
 */
using UnityEngine;
using DG.Tweening;

public class BossTransition : MonoBehaviour
{
    [SerializeField] private GameObject background;
    [SerializeField] private Material gradient;
    [SerializeField] private CanvasGroup canvas;
    [SerializeField] private Material tileMat;
    [SerializeField] private RectTransform tiles;

    /// <summary>
    /// Moves the texture offset by -10 in V per second of visible time.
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
        // While the transition shows, the tile pattern scrolls.
        if (canvas.alpha > 0f)
        {
            tileMat.mainTextureOffset += offset * Time.deltaTime;
        }
    }

	public void PlayAnimation()
	{
		// Fades in over the level, holds, then fades out.
		background.SetActive(true);
		canvas.gameObject.SetActive(true);
		canvas.alpha = 0f;
		StaticHelper.audio.bossTransitionAppear.Play();
		DOTween.Sequence().Append(canvas.DOFade(1f, 0.3f)).AppendInterval(1.2f).Append(canvas.DOFade(0f, 0.5f)).OnComplete(delegate
		{
			background.SetActive(false);
		});
	}
}
