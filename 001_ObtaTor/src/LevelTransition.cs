/*
 * Covers the screen with a shader-driven image for a level change. _Anim is tweened up to 1.25
 * over 1 s, OnHide runs while the screen is covered, and then _Anim goes back to 0 over 1 s with
 * _IsInverted set. Finally the image is hidden and reset before OnDone.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelTransition : MonoBehaviour
{
	private void Awake()
	{
		this.transitionImg.material.SetFloat("_Anim", 0f);
	}

	public void DOTransition(Action OnHide, Action OnDone, bool nextVisual = true)
	{
		this.transitionImg.gameObject.SetActive(true);
		if (nextVisual)
		{
			this.transitionImg.material.SetFloat("_IsInverted", 0f);
			this.transitionImg.material.SetFloat("_Anim", 0f);
		}
		else
		{
			// The tween reads its start from the material's current _Anim, so here the cover runs
			// from 1 to 1.25 in the same second, with _IsInverted back at 0.
			this.transitionImg.material.SetFloat("_IsInverted", 1f);
			this.transitionImg.material.SetFloat("_Anim", 1f);
			this.transitionImg.material.SetFloat("_IsInverted", 0f);
		}
		DOTween.To(() => this.transitionImg.material.GetFloat("_Anim"), delegate(float f)
		{
			this.transitionImg.material.SetFloat("_Anim", f);
		}, 1.25f, 1f).SetEase(Ease.Linear).OnComplete(delegate
		{
			// Swaps in a copy centred at (0.5, 0.5) so the reveal does not edit the shared
			// material; each call makes a new copy and destroys the last one's.
			Material previous = this.mat;
			this.mat = new Material(this.transitionImg.material);
			this.mat.SetVector("_CenterPoint", new Vector4(0.5f, 0.5f, 0f, 0f));
			this.transitionImg.material = this.mat;
			if (previous != null)
			{
				UnityEngine.Object.Destroy(previous);
			}
			if (OnHide != null)
			{
				OnHide();
			}
			this.transitionImg.material.SetFloat("_Anim", 1.25f);
			this.transitionImg.material.SetFloat("_IsInverted", 1f);
			DOTween.To(() => this.transitionImg.material.GetFloat("_Anim"), delegate(float f)
			{
				this.transitionImg.material.SetFloat("_Anim", f);
			}, 0f, 1f).SetEase(Ease.Linear).OnComplete(delegate
			{
				this.transitionImg.gameObject.SetActive(false);
				this.transitionImg.material.SetFloat("_IsInverted", 0f);
				this.transitionImg.material.SetFloat("_Anim", 0f);
				if (OnDone != null)
				{
					OnDone();
				}
			});
		});
	}

	[SerializeField]
	private Image transitionImg;

	/// <summary>
	/// The material copy made at the end of the last cover.
	/// </summary>
	private Material mat;
}
