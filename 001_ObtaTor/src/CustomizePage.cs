/*
 * Builds one CustomizeCell per visual of an unlock page, in the page's order, and plays the unlock
 * animation for one cell.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CustomizePage : MonoBehaviour
{
	[SerializeField]
	private CustomizeCell pCustomizeCell;

	public UnlockPage data;

	private List<CustomizeCell> cells = new List<CustomizeCell>();

	public void SetData(UnlockPage page)
	{
		cells.ForEach(delegate (CustomizeCell c)
		{
			UnityEngine.Object.Destroy(c.gameObject);
		});
		cells.Clear();
		data = page;
		// All children go, not just tracked cells; Destroy waits until the frame ends, so the
		// loop's indexes stay valid.
		int childCount = base.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			UnityEngine.Object.Destroy(base.transform.GetChild(i).gameObject);
		}
		List<VisualData> visualDataArrayFromStringArray = page.visuals.ToList();
		visualDataArrayFromStringArray.ForEach(delegate (VisualData v)
		{
			CustomizeCell customizeCell = UnityEngine.Object.Instantiate(pCustomizeCell, base.transform);
			cells.Add(customizeCell);
			// A null visual still gets a cell, left without data, so indexes keep matching the
			// page.
			if (v != null)
			{
				customizeCell.SetData(v);
			}
		});
	}

	public bool ContainsSelected<T>() where T : VisualData
	{
		// Returns false only when the selected T is on this page and some unlocked cell reports
		// selected; otherwise true.
		VisualData selected = StaticHelper.unlockController.GetSelected<T>();
		bool flag = false;
		List<VisualData> visualDataArrayFromStringArray = data.visuals.ToList();
		VisualData visualData = visualDataArrayFromStringArray.Find((VisualData match) => match == selected);
		if (visualData != null)
		{
			for (int i = 0; i < visualDataArrayFromStringArray.Count; i++)
			{
				CustomizeCell customizeCell = cells[i];
				if (customizeCell.IsUnlocked())
				{
					if (customizeCell.IsSelected())
					{
						flag = true;
					}
				}
			}
		}
		return !flag;
	}

	public void PlayUnlockAnimation(string unlockId, Action<string> onDone, Action<string> onStart)
	{
		// The cell index is the text after the first dash: an id such as a-3 picks cell 3.
		CustomizeCell cell = cells[int.Parse(unlockId.Split('-')[1])];
		cell.SetState(CustomizeCell.State.DEFAULT);
		StaticHelper.unlockController.SetUnlocked(cell.data, false);
		StaticHelper.unlockController.SetSelected(cell.data, false);
		// Resets the cells before it to DEFAULT; for cell 3 that is cells 0, 1 and 2.
		cells.Except(new CustomizeCell[1]
		{
			cell
		}).Take(cells.FindIndex((CustomizeCell c) => c == cell)).ToList().ForEach(delegate (CustomizeCell c)
		{
			c.SetState(CustomizeCell.State.DEFAULT);
		});
		TweenCallback value = delegate
		{
			bool last = cells.IndexOf(cell) == cells.Count - 1;
			cell.GetComponentInChildren<ProgressBar>().SetFill(1f, 0.5f, delegate
			{
				if (last)
				{
					onDone(unlockId);
				}
			});
		};
		// After 0.5s the cell's bar fills over 0.5s; onDone fires when the sequence ends, or, for
		// the last cell, when its fill finishes.
		DOTween.Sequence().InsertCallback(0.5f, value).OnComplete(delegate
		{
			if (!cells.IndexOf(cell).Equals(cells.Count - 1))
			{
				onDone(unlockId);
			}
		});
	}
}
