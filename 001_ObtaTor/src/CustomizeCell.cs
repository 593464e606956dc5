using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class CustomizeCell : MonoBehaviour
{
	/// <summary>
	/// Selects which of the four CanvasGroups is visible.
	/// </summary>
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

	/// <summary>
	/// Sets the image for the data's category, then resets the state groups and applies the new
	/// state.
	/// </summary>
	public void SetData(VisualData data)
	{
		this.data = data;
		switch (data.Category)
		{
		case VisualData.VisualType.ADVENTURE:
		{
			AdventureData adventureData = data as AdventureData;
			Adventure adventure = CustomizationSystem.Instance.AdventureFromVisual(data);
			// Fixed adventures show a biome thumbnail or a hidden preview. Random ones use the
			// type thumbnail and fall back to the icon.
			if (!adventure.IsRandom)
			{
				display.sprite = (adventure.HideBg ? ThumbnailPreview.HideOnePreview(CustomizationSystem.Instance.BiomeFromVisual(data)) : adventure.Biomes[0].Thumbnails[adventureData.Index]);
				shadow.sprite = display.sprite;
				base.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				break;
			}
			display.rectTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			display.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			display.sprite = CustomizationSystem.Instance.GetThumbnail(adventure.Type);
			if (display.sprite == null)
			{
				display.sprite = adventure.Icon;
			}
			shadow.sprite = display.sprite;
			break;
		}
		case VisualData.VisualType.BALL:
		{
			BallData ballData = data as BallData;
			SetBallVisual(!IsUnlocked());
			// Highlighted balls are shown upright. Other balls are turned by ballData.Rotation.
			if (state != State.HIGHLIGHTED)
			{
				display.rectTransform.rotation = Quaternion.Euler(new Vector3(0f, 0f, ballData.Rotation));
			}
			else
			{
				display.rectTransform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			}
			display.transform.localScale = new Vector3(1f, 1f, 1f);
			break;
		}
		case VisualData.VisualType.THEME:
		{
			ThemeData themeData = data as ThemeData;
			display.sprite = ThumbnailPreview.HideOnePreview(CustomizationSystem.Instance.ThemeFromVisual(data));
			// Either branch gives z = 5: -5 × -1 when x is negative, otherwise 5 × 1. This is read
			// before the mirroring below is applied.
			display.transform.eulerAngles = ((display.transform.localScale.x < 0f) ? new Vector3(0f, 0f, -5f * Mathf.Sign(display.transform.localScale.x)) : new Vector3(0f, 0f, 5f * Mathf.Sign(display.transform.localScale.x)));
			// A null Mirrored counts as not mirrored.
			bool flag2 = CustomizationSystem.Instance.ThemeFromVisual(data).Mirrored.GetValueOrDefault();
			shadow.sprite = display.sprite;
			if (flag2)
			{
				display.transform.localScale = new Vector3(-1f, 1f, 1f);
				shadow.transform.localScale = new Vector3(-1f, 1f, 1f);
			}
			else
			{
				display.transform.localScale = new Vector3(1f, 1f, 1f);
				shadow.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			// Either branch gives z = -5.
			shadow.transform.eulerAngles = ((display.transform.localScale.x < 0f) ? new Vector3(0f, 0f, 5f * Mathf.Sign(display.transform.localScale.x)) : new Vector3(0f, 0f, -5f * Mathf.Sign(display.transform.localScale.x)));
			break;
		}
		case VisualData.VisualType.THEMEVARIATION:
		{
			ThemeVariationData themeVariationData = data as ThemeVariationData;
			Biome biome = CustomizationSystem.Instance.ThemeVariationFromVisual(data);
			ExtendedThumbnailPreview component = GetComponent<ExtendedThumbnailPreview>();
			component.Index = themeVariationData.ThemeIndex;
			component.VidStyle = themeVariationData.VideoTheme;
			component.TileStyle = themeVariationData.TileTheme;
			component.Hide(addtime: false);
			SpriteRenderer sr = component.GetComponent<SpriteRenderer>();
			ExtendedThumbnailPreview.GetThumbnail(biome, false, delegate (RenderTexture t)
			{
				// ReadPixels copies from RenderTexture.active, so the source is made active only
				// around the read. The sprite pivot (1,1) is the top-right corner, at 96 pixels
				// per unit.
				RenderTexture.active = null;
				Texture2D spr = new Texture2D(t.width, t.height);
				spr.filterMode = FilterMode.Point;
				RenderTexture.active = t;
				spr.ReadPixels(new Rect(0f, 0f, t.width, t.height), 0, 0);
				spr.Apply();
				RenderTexture.active = null;
				sr.sprite = Sprite.Create(spr, new Rect(0f, 0f, spr.width, spr.height), new Vector2(1f, 1f), 96f);
			});
			break;
		}
		}
		// All groups are hidden here, and SetState shows exactly one of them.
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
			// Both branches give LOCKED, and a locked cell stays LOCKED even if selected.
			newState = ((data.Type != "Molten_Core") ? State.LOCKED : State.LOCKED);
			if (selected)
			{
				newState = State.LOCKED;
			}
		}
		else if (newState == State.DEFAULT && selected)
		{
			newState = State.SELECTED;
		}
		SetState(newState);
		// The bool cast is Unity's null check. The name label is only set for the mystery visual's
		// rarity.
		if ((bool)CustomizationSystem.Instance.MysteryVisual && data.Rarity == CustomizationSystem.Instance.MysteryVisual.Rarity)
		{
			CustomizationSystem.VisualDescription visualDesc = CustomizationSystem.Instance.GetVisualDesc(data);
			GetComponentInChildren<Text>().text = visualDesc.Name;
		}
	}

	/// <summary>
	/// These are Material references, so shader and float changes apply to every Image sharing
	/// them.
	/// </summary>
	private void SetBallVisual(bool vlocked)
	{
		if (ballDefault == null)
		{
			// First use builds the materials and also shrinks the cell to 0.7.
			BuildMaterials();
			base.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
		if (vlocked)
		{
			shadow.material = ballSilluette;
			shadow.color = silluetteColor;
			display.material = ballSilluette;
			display.color = silluetteColor;
			display.transform.localScale = new Vector3(data.Scale, data.Scale, 0f);
			CustomizationSystem.VisualDescription visualDesc = CustomizationSystem.Instance.GetVisualDesc(data);
			if (visualDesc.metallic)
			{
				ballSilluette.shader = MaterialFactory.BallLocked.shader;
				ballDefault.shader = MaterialFactory.Metallic.shader;
				ballSilluette.SetFloat("_Metallic", visualDesc.metval);
			}
			else
			{
				ballSilluette.shader = MaterialFactory.BallLocked.shader;
				ballDefault.shader = MaterialFactory.BallShaderUnlocked.shader;
			}
			return;
		}
		shadow.material = ballDefault;
		shadow.color = Color.white;
		display.color = Color.white;
		display.transform.localScale = new Vector3(data.Scale, data.Scale, 0f);
		display.material = ballDefault;
		if (BallFactory.isMetallic(data.Visual))
		{
			ballSilluette.shader = MaterialFactory.Metallic.shader;
			ballDefault.shader = MaterialFactory.Metallic.shader;
			ballSilluette.SetFloat("_Metallic", BallFactory.MetallicValue(data.Visual));
			ballDefault.SetFloat("_Metallic", BallFactory.MetallicValue(data.Visual));
		}
		else
		{
			ballSilluette.shader = ballDefault.shader;
		}
	}

	public void SetState(State s)
	{
		// Only balls show the locked group. Other categories fall back to DEFAULT.
		if (s == State.LOCKED && data.Category != VisualData.VisualType.BALL)
		{
			s = State.DEFAULT;
		}
		// InitVisual reads state, so it must be assigned first.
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
		if (data.Category == VisualData.VisualType.BALL)
		{
			selectedBg.color = selectedBgColorDefault;
			if (!(state == State.LOCKED))
			{
				display.rectTransform.localScale = new Vector3(data.Scale, data.Scale, 0f);
				// Unlocked balls drop the sprite and are drawn by the material.
				display.sprite = null;
			}
			else
			{
				shadow.color = silluetteColor;
				CustomizationSystem.VisualDescription visualDesc = CustomizationSystem.Instance.GetVisualDesc(data);
				if (visualDesc.metallic)
				{
					ballSilluette.shader = MaterialFactory.BallLocked.shader;
					ballDefault.shader = MaterialFactory.Metallic.shader;
					ballSilluette.SetFloat("_Metallic", visualDesc.metval);
					ballDefault.SetFloat("_Metallic", visualDesc.metval);
				}
				else
				{
					ballSilluette.shader = MaterialFactory.BallLocked.shader;
					ballDefault.shader = MaterialFactory.BallShaderUnlocked.shader;
				}
			}
		}
		else
		{
			selectedBg.color = selectedBgColorNoBlink;
		}
		switch (state)
		{
		case State.SELECTED:
			switch (data.Category)
			{
			case VisualData.VisualType.ADVENTURE:
				selectedBg.sprite = CustomizationSystem.Instance.adventureSelectedBg.sprite;
				break;
			case VisualData.VisualType.BALL:
				selectedBg.sprite = CustomizationSystem.Instance.ballSelectedBg.sprite;
				break;
			case VisualData.VisualType.THEME:
			case VisualData.VisualType.THEMEVARIATION:
				selectedBg.sprite = CustomizationSystem.Instance.themeSelectedBg.sprite;
				break;
			}
			break;
		case State.LOCKED:
			if (data.Category == VisualData.VisualType.BALL)
			{
				// First throws InvalidOperationException when no unlockable matches data.Type.
				float to = CustomizationSystem.Instance.ballUnlockables[data.Category].First((a) => a.visual == data.Type).Amount / ChallengeManager.Instance.LevelsForGems().value;
				sLocked.GetComponentInChildren<ProgressBar>().SetFillInstant(to);
				sLocked.GetComponentInChildren<ProgressBar>(includeInactive: true).SetText(string.Format("{0}/{1}", CustomizationSystem.Instance.ballUnlockables[data.Category].First((a) => a.visual == data.Type).Amount, ChallengeManager.Instance.LevelsForGems()));
			}
			break;
		}
	}

	/// <summary>
	/// Pops the display from zero to data.Scale over 0.5s. Balls also spin from 0 to their
	/// Rotation.
	/// </summary>
	private void PlayUnlockAnimation()
	{
		InitVisual();
		switch (data.Category)
		{
		case VisualData.VisualType.ADVENTURE:
			sDefault.alpha = 1f;
			base.GetComponent<AdventurePreview>().SetMiniPreview(UnlockPageManager.Instance.Pages[UnlockPageType.ADVENTURE].Unlockables[data.Type], iconSFX: true);
			display.transform.localScale = new Vector3(0f, 0f, 0f);
			break;
		case VisualData.VisualType.BALL:
			sDefault.alpha = 1f;
			display.rectTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
			display.rectTransform.DORotate(new Vector3(0f, 0f, (data as BallData).Rotation), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic);
			display.rectTransform.localScale = new Vector3(0f, 0f, 0f);
			break;
		case VisualData.VisualType.THEME:
		case VisualData.VisualType.THEMEVARIATION:
			sDefault.alpha = 1f;
			display.rectTransform.localScale = new Vector3(0f, 0f, 0f);
			ExtendedAudioSource.Instance.PlayMenu("ProgressPop");
			break;
		}
		display.transform.DOScale(new Vector3(data.Scale, data.Scale, data.Scale), 0.5f).SetEase(Ease.OutBack);
	}

	public void OnClick()
	{
		if (!IsUnlocked())
		{
			if (data.Category != VisualData.VisualType.ADVENTURE)
			{
				CustomizationSystem.VisualDescription visualDesc = CustomizationSystem.Instance.GetVisualDesc(data);
				// Enum.Parse needs an UnlockPageType member named like the category, and throws
				// ArgumentException otherwise. GameObject.Find looks the controller up by name.
				GameObject.Find("UCustomizationController").GetComponentInChildren<CustomizeInfo>().ShowInfoBlock((UnlockPageType)Enum.Parse(typeof(UnlockPageType), data.Category.ToString()), new UnlockPage(), visualDesc.amount, with_animation: true);
			}
			else if (PlayerData.Instance.Gems >= 10)
			{
				PlayerData.Instance.Gems -= 10;
				PlayerData.Instance.UnlockSkin(data);
				GetComponent<AdventurePreview>().SetMiniPreview(UnlockPageManager.Instance.Pages[UnlockPageType.ADVENTURE].Unlockables[data.Type], iconSFX: true);
				MonoSingleton<AudioController>.Instance.PlayMenu("Unlock");
			}
		}
	}

	public bool IsUnlocked()
	{
		// Molten_Core also has to be listed in the adventure page's unlockables.
		return data.Unlocked && (data.Type != "Molten_Core" || UnlockPageManager.Instance.Pages[UnlockPageType.ADVENTURE].UnlockablesId.Contains("Molten_Core"));
	}

	public bool IsSelected()
	{
		return CustomizationSystem.Instance.IsSelected(data);
	}
}
