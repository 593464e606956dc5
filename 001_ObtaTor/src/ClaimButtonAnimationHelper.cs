/*
 * Makes the attached Button non-interactable each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClaimButtonAnimationHelper : MonoBehaviour
{
    private void OnEnable()
    {
        GetComponent<Button>().interactable = false;
    }
}
