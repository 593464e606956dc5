using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Horizontal pager over the children of content, one page per child, each pageWidth wide.
/// Raises onScrollFinished once a page is reached.
/// </summary>
public class UIPagedScroll : MonoBehaviour
{
	[SerializeField]
	private RectTransform content;

	[SerializeField]
	private float pageWidth = 1080f;

	[SerializeField]
	private float scrollDuration = 0.3f;

	public UnityEvent onScrollFinished = new UnityEvent();

	private int currentPage;

	public int CurrentPage
	{
		get { return currentPage; }
	}

	/// <summary>
	/// Scrolls to the page, clamped to the pages there are.
	/// </summary>
	public void ScrollTo(int page, bool animated)
	{
		currentPage = Mathf.Clamp(page, 0, Mathf.Max(0, content.childCount - 1));
		Vector2 to = new Vector2(-pageWidth * currentPage, content.anchoredPosition.y);
		content.DOKill(false);
		if (animated)
		{
			content.DOAnchorPos(to, scrollDuration).SetEase(Ease.OutCubic).OnComplete(delegate
			{
				onScrollFinished.Invoke();
			});
		}
		else
		{
			content.anchoredPosition = to;
			onScrollFinished.Invoke();
		}
	}
}
