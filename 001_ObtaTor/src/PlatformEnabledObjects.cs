using UnityEngine;

public class PlatformEnabledObjects : MonoBehaviour
{
    [SerializeField]
    private GameObject android;
    [SerializeField]
    private GameObject ios;

    private void Start() {
        android.SetActive(false);
        ios.SetActive(false);

        Check();
    }

    public void Check() {
#if UNITY_ANDROID
  		android.SetActive(true);
#elif UNITY_IOS
        ios.SetActive(true);
#endif
	}
}
