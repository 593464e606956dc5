/*
 * Shows one unlockable visual in a customize grid. SetData reads unlock and selection state from
 * the unlock controller, gives balls their thumbnail, rotation and scale, and picks a state;
 * SetState then shows exactly one of four state groups. Locked balls get the silhouette material
 * and colour, and clicking one opens the page's info block.
 */
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class CustomizeCell : MonoBehaviour
{
	public enum State
	{
		DEFAULT,
		SELECTED,
		LOCKED,
		HIGHLIGHTED
	}

	public VisualData data;

	private State state;

	private bool locked;

	private bool selected;

	/// <summary>
	/// Read by SetData: while true, SetData replays the unlock animation and leaves the cell
	/// DEFAULT.
	/// </summary>
	private bool recentlyUnlocked;

	[SerializeField]
	private Material ballDefault;

	[SerializeField]
	private Material ballSilluette;

	[SerializeField]
	[Header("State groups")]
	private CanvasGroup sLocked;

	[SerializeField]
	private CanvasGroup sSelected;

	[SerializeField]
	private CanvasGroup sDefault;

	[SerializeField]
	private CanvasGroup sHighlighted;

	[SerializeField]
	[Header("Visual assets")]
	private Image selectedBg;

	[SerializeField]
	private Color selectedBgColorDefault;

	[SerializeField]
	private Color selectedBgColorNoBlink;

	[SerializeField]
	private Color silluetteColor;

	[SerializeField]
	private Image display;

	[SerializeField]
	private Image shadow;

	private float rotationX;

	private float rotationY;

	private float rotationZ;

	public void SetData(VisualData data)
	{
		this.data = data;
		selected = IsSelected();
		if (data is BallVisualData)
		{
			BallVisualData ballData = data as BallVisualData;
			SetBallVisual(!IsUnlocked());
			// A highlighted cell shows the ball upright; otherwise it takes the ball's own
			// rotation.
			if (state != State.HIGHLIGHTED)
			{
				display.rectTransform.rotation = Quaternion.Euler(new Vector3(0f, 0f, ballData.Rotation));
			}
			else
			{
				display.rectTransform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			}
			display.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		// All four groups are cleared so that SetState can raise just one.
		sSelected.alpha = 0f;
		sDefault.alpha = 0f;
		sLocked.alpha = 0f;
		sHighlighted.alpha = 0f;
		State newState = State.DEFAULT;
		if (recentlyUnlocked)
		{
			display.rectTransform.localScale = new Vector3(0f, 0f, 0f);
			PlayUnlockAnimation();
		}
		else if (!IsUnlocked())
		{
			// A locked cell stays LOCKED even if selected.
			newState = State.LOCKED;
			if (selected)
			{
				newState = State.LOCKED;
			}
		}
		else if (newState == State.DEFAULT && selected)
		{
			newState = State.SELECTED;
		}
		// For example, an unlocked, selected ball ends SELECTED and a locked one ends LOCKED.
		SetState(newState);
	}

	private void SetBallVisual(bool vlocked)
	{
		// When ballDefault is unassigned, BuildMaterials runs and the cell shrinks to 0.7 scale.
		if (ballDefault == null)
		{
			BuildMaterials();
			base.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
		// Display and shadow share the thumbnail; only material and colour differ between locked
		// and unlocked.
		display.sprite = shadow.sprite = ((BallVisualData)data).thumbnail;
		if (vlocked)
		{
			shadow.material = ballSilluette;
			shadow.color = silluetteColor;
			display.material = ballSilluette;
			display.color = silluetteColor;
			display.transform.localScale = new Vector3(data.Scale, data.Scale, 0f);
			return;
		}
		shadow.material = ballDefault;
		shadow.color = Color.white;
		display.color = Color.white;
		display.transform.localScale = new Vector3(data.Scale, data.Scale, 0f);
		display.material = ballDefault;
	}

	public void SetState(State s)
	{
		// Only balls can look locked; any other visual falls back to DEFAULT.
		if (s == State.LOCKED && !(data is BallVisualData))
		{
			s = State.DEFAULT;
		}
		state = s;
		InitVisual();
		switch (s)
		{
		case State.DEFAULT:
			sDefault.alpha = 1f;
			break;
		case State.SELECTED:
			sSelected.alpha = 1f;
			break;
		case State.LOCKED:
			sLocked.alpha = 1f;
			break;
		case State.HIGHLIGHTED:
			sHighlighted.alpha = 1f;
			break;
		}
	}

	private void InitVisual()
	{
		if (data is BallVisualData)
		{
			selectedBg.color = selectedBgColorDefault;
			if (!(state == State.LOCKED))
			{
				display.rectTransform.localScale = new Vector3(data.Scale, data.Scale, 0f);
				display.sprite = null;
			}
			else
			{
				// Locked balls keep the silhouette colour on their shadow.
				shadow.color = silluetteColor;
			}
		}
		else
		{
			selectedBg.color = selectedBgColorNoBlink;
		}
	}

	private void PlayUnlockAnimation()
	{
		InitVisual();
		if (data is BallVisualData)
		{
			sDefault.alpha = 1f;
			display.rectTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
			// Spins the ball from upright to its own rotation over 0.5s while it grows from zero
			// to its scale.
			display.rectTransform.DORotate(new Vector3(0f, 0f, (data as BallVisualData).Rotation), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic);
			display.rectTransform.localScale = new Vector3(0f, 0f, 0f);
		}
		display.transform.DOScale(new Vector3(data.Scale, data.Scale, data.Scale), 0.5f).SetEase(Ease.OutBack);
	}

	public void OnClick()
	{
		// Only locked balls react to a click; unlocked cells and non-ball visuals do nothing here.
		if (!IsUnlocked())
		{
			if (data is BallVisualData)
			{
				// The info block tells how this page's items are unlocked.
				CustomizePage page = GetComponentInParent<CustomizePage>();
				FindObjectOfType<CustomizeInfo>().ShowInfoBlock(page.data.type, page.data, page.data.GetLockedItemCount(), with_animation: true);
			}
		}
	}

	public bool IsUnlocked()
	{
		// Both checks defer to the unlock controller on each call, so a cell's lock and selection
		// follow it.
		return StaticHelper.unlockController.IsUnlocked(data);
	}

	public bool IsSelected()
	{
		return StaticHelper.unlockController.IsSelected(data);
	}
}
