/*
 * Keeps a stretched box's tip pieces at a fixed length, in the editor as well as in play, by
 * scaling each tip's y inversely to the centre's y scale, and can give the centre renderer a
 * random emission offset.
 */
using UnityEngine;
using Random = UnityEngine.Random;

[ExecuteInEditMode]
[SelectionBase]
public class BoxScaler : MonoBehaviour
{
    private const float TIP_LENGTH = 0.036f;

    [SerializeField]
    private Transform[] tips;
    [SerializeField]
    private Transform[] sides;
    [SerializeField]
    private Transform center;
    [SerializeField]
    private MeshRenderer centerMR;


    private void Awake()
    {
        // An empty tips array returns here and skips the sides reset too.
        if (tips.IsNullOrEmpty())
            return;

        foreach (var t in tips)
        {
            if (!t)
                continue;

            t.localScale = Vector3.one;
        }

        if (sides.IsNullOrEmpty())
            return;

        foreach (var s in sides)
        {
            if (!s)
                continue;

            s.localScale = Vector3.one;
        }
    }

    private void VisualController_OnVisualApplied()
    {
        ApplyShaderProperties();
    }
    
    private void ApplyShaderProperties()
    {
        // Random z offset between -0.25 and 0.25, set through a property block so the shared
        // material is left unchanged.
        float zPos = Mathf.Lerp(-0.25f, 0.25f, Random.value);
       
        if(centerMR)
        {
            MaterialPropertyBlock pb = new MaterialPropertyBlock();
            pb.SetFloat("_EmissionZOffset", zPos);
            pb.SetFloat("_EmissionHeightOffset", 0);
            centerMR.SetPropertyBlock(pb);
        }
    }
    private void Update()
    {
        UpdateBox();
    }

    private void UpdateBox()
    {
        if (!center)
            return;

        float height = center.localScale.y;

        if (!tips.IsNullOrEmpty())
        {
            foreach (var t in tips)
            {
                if (!t)
                    continue;

                // With a centre height of 2, the tip y scale is 0.036 / 2 = 0.018.
                t.localScale = new Vector3(1, TIP_LENGTH / height, 1);
            }
        }
    }
}
