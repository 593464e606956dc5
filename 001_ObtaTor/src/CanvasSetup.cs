using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Orders blocker children in Awake, with a Button to rerun it in the editor.
/// </summary>
public class CanvasSetup : MonoBehaviour
{
	private void Awake()
	{
		this.FixReferences();
	}

	[Button("Fix it")]
	private void FixReferences()
	{
		// Blocker children are identified by name.
		for (int i = 0, n = base.transform.childCount; i < n; i++)
		{
			Transform child = base.transform.GetChild(i);
			if (child.IsChildOf(base.transform))
			{
				if (child.name.Contains("[Top] Blocker"))
				{
					child.SetAsLastSibling();
					// The next child now stands at i, and the moved blocker past the n still to look at.
					i--;
					n--;
				}
				if (child.name.Contains("[Bottom] Blocker"))
				{
					child.SetAsFirstSibling();
					Button component = child.GetComponent<Button>();
					if (component != null)
					{
						// Running this again adds another listener, so CloseProps can fire more
						// than once per click.
						component.onClick.AddListener(delegate()
						{
							UIDirector.instance.BackPressed();
						});
					}
				}
			}
		}
	}
}
