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
		for (int i = 0; i < base.transform.childCount; i++)
		{
			Transform child = base.transform.GetChild(i);
			if (child.IsChildOf(base.transform))
			{
				if (child.name.Contains("[Top] Blocker"))
				{
					child.SetAsLastSibling();
					// The loop stops at the first top blocker, so a bottom blocker placed after it
					// is never handled.
					return;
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
