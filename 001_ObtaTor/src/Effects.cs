/*
 * Tracks spawned effect objects so that Reset can destroy them all and start a fresh empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effects : MonoBehaviour
{
    private List<GameObject> effects;

    public void Reset()
    {
        if (effects != null)
        {
            foreach (var effect in effects)
            {
                // Effects already destroyed elsewhere compare equal to null under Unity's == and
                // are skipped.
                if (effect == null)
                    continue;
                
                Destroy(effect);
            }
        }

        effects = new List<GameObject>();
    }

    public void Add(GameObject effect)
    {
        effect.AddToGeneratedGroup();
        if (effects == null)
            effects = new List<GameObject>();

        effects.Add(effect);
    }
}
