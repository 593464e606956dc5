/*
 * Puts one ball's thumbnail sprite on both the icon image and its shadow image.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallThumbnailUI : MonoBehaviour {

	public	Image	icon;
	public	Image	shadow;

	public	void	ApplyBallVisual(BallVisualData visual)
	{
		icon.sprite = visual.thumbnail;
		shadow.sprite = visual.thumbnail;
	}
}
