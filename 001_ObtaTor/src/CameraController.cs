using UnityEngine;
using DG.Tweening;

public class CameraController : MonoBehaviour
{

    public static readonly Vector3 CAM_START_POS = new Vector3(0, 3.73f, 6.31f);
    public const float CAM_FOV = 15f;
    public const float CAM_X_ROTATION = 8f;

    public float shakeStrength = 0;
    public Camera cam;
    public Camera uiCam;
    /// <summary>
    /// Off while a popup covers the screen (AndroidRate); this renderer-less build draws nothing either way.
    /// </summary>
    public bool enablePostprocess = true;
    /// <summary>
    /// Reset runs before subscribing, so `cam` must already be assigned when Awake runs.
    /// LevelController.Instance must also exist at that point.
    /// </summary>
    private void Awake()
    {
        Reset();
        LevelController.Instance.OnLevelLoaded += LevelController_OnLevelLoaded;
        
    }

    private void OnDestroy()
    {
        // The level controller may outlive this camera; a destroyed one has dropped its handlers.
        if (StaticHelper.levelController)
            StaticHelper.levelController.OnLevelLoaded -= LevelController_OnLevelLoaded;
    }

    private void LevelController_OnLevelLoaded()
    {
        if (LevelController.Instance.tutorialEnded)
        {
            // Kills any running tween on the camera, so a reload cannot leave an older move
            // competing with the new one.
            cam.transform.DOKill();
            cam.transform.rotation = Quaternion.Euler(CAM_X_ROTATION, 0, 0);

            // Once the tutorial has ended, the camera glides over one second to the start position
            // in local space. The tutorial branch below instead snaps its world position.
            cam.transform.DOLocalMove(CAM_START_POS, 1).SetEase(Ease.InOutQuad);

        }
        else
        {
            cam.transform.position = CAM_START_POS;
            cam.transform.rotation = Quaternion.Euler(CAM_X_ROTATION, 0, 0);

        }
    }

    /// <summary>
    /// Unity also calls a method with this name in the editor when the component is added or reset.
    /// </summary>
    private void Reset()
    {
        
        cam.fieldOfView = CAM_FOV;
        transform.position = CAM_START_POS;

        transform.rotation = Quaternion.Euler(CAM_X_ROTATION, 0, 0);
    }

    /// <summary>
    /// Falls back to Camera.main once and caches it in `cam`.
    /// </summary>
    public Camera GetOrFindMainCamera() => cam ? cam : (cam = Camera.main);

    public void Shake(float strength)
    {
        // Strengths add up. For example, two Shake(2) calls from 0 give 4.
        shakeStrength += strength;
    }

    [Button]
    private void TestShake()
    {
        Shake(2);
    }
}
