/*
 * Collectible key. When a Ball touches it, it flies toward a slot near the top of the screen,
 * shrinking and speeding up as it goes. On arrival it is credited to KeyController and destroyed.
 * On each level load it stays active only if KeyController.keySpawned is set, and a hidden key is
 * credited at once through KeyPickedUp. flyKeyIndex records the key count at pickup, so
 * IsPickedUpAndFlying stays true only until that count rises.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class Key : MonoBehaviour {
    public const float FLY_CAM_Z_DISTANCE_UI = 28;
    Transform visual;
    bool pickedUp;
    public bool flying;
    public float flyAcceleration;
    float flySpeed;
    Vector3 targetFlyPosition;
    Vector3 originalScale;
    Camera cam;
    int flyKeyIndex;
    System.Action onLevelLoaded;

    protected void Awake() {
        visual = transform.GetChild(0);
        


        // Kept so that OnDestroy can unsubscribe it.
        onLevelLoaded = () => {
            gameObject.SetActive(StaticHelper.keyController.keySpawned);
            if(gameObject.activeSelf == false)
                StaticHelper.keyController.KeyPickedUp();
        };
        LevelController.Instance.OnLevelLoaded += onLevelLoaded;
    }

    protected void OnDestroy() {
        if(StaticHelper.levelController) StaticHelper.levelController.OnLevelLoaded -= onLevelLoaded;
    }

    protected void Update () {
        if(flying == true) UpdateFlying();
    }

    void OnTriggerEnter(Collider other) {
        var cockroach = other.GetComponentInParent<Ball>();
        // The flying check stops a key that is already in flight from being picked up again.
        if(cockroach != null && flying == false) {
            OnPickedUp();
        }
    }

    void OnPickedUp() {
        pickedUp = true;
        var numKeys = StaticHelper.keyController.data.keys;
        flying = true;
        flyKeyIndex = numKeys;
        originalScale = transform.localScale;
        cam = StaticHelper.cameraController.GetOrFindMainCamera();
        // Slots are spaced 0.12 apart along the viewport x axis. With keys at 1 the target is at x
        // 0.15, and with keys at 3 it is at 0.39. The target is always at y 0.95 and 28 units from
        // the camera.
        targetFlyPosition = cam.ViewportToWorldPoint(new Vector3(0.12f*(StaticHelper.keyController.data.keys-1)+0.15f, 0.95f, FLY_CAM_Z_DISTANCE_UI));
        GuiController.ShowPermanentLabel("You found a key!", "The key is collected in Level Select Menu. Use it there to unlock new levels.", 
            pos: GuiController.LabelPos.TouchPointWithOffset,  textPosition: GuiTextPosition.up,
            warp: true, textStyle: GuiTextStyle.Text1, delay: 0.5f, labelAlignment: HorizontalAlignmentOptions.Center,textAlignment: HorizontalAlignmentOptions.Center);
        visual.gameObject.SetActive(false);
        PlayPickUpAnimation();
    }

    void PlayPickUpAnimation() {
        StaticHelper.keyController = FindObjectOfType<KeyController>();
        var scaleMod = 0.6f;
        // The delay and the final size grow with the current key count. At 2 keys the spark starts
        // after 0.45 s, and the visual grows from 0.6 to 0.55 with a strong overshoot.
        float sparkTimeMod = 0.35f + 0.05f*StaticHelper.keyController.data.keys;
        float sizeMod = 0.45f + 0.05f*StaticHelper.keyController.data.keys;
        visual.gameObject.SetActive(true);
        DOVirtual.DelayedCall(sparkTimeMod, () => {
            visual.transform.localScale = Vector3.one*scaleMod;
            visual.transform.DOScale(Vector3.one*sizeMod, 0.25f).SetEase(Ease.OutBack, overshoot: 4);
        });
    }

    void UpdateFlying() {
        // Position and scale move at the same speed. That speed starts at 0 and rises by
        // flyAcceleration each second until the key is within 0.01 of its target.
        transform.position = Vector3.MoveTowards(transform.position, targetFlyPosition, flySpeed * Time.deltaTime);
        transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.zero, flySpeed * Time.deltaTime);
        if(Vector3.Distance(transform.position, targetFlyPosition) < 0.01f) {
            OnReachedUI();
        } else {
            flySpeed += flyAcceleration * Time.deltaTime;
        }
    }

    void OnReachedUI() {
        // The key counts once it arrives, which ends IsPickedUpAndFlying.
        StaticHelper.keyController.KeyPickedUp();
        Destroy(gameObject);
    }

    public bool IsPickedUpAndFlying() {
        return pickedUp == true && flying == true && flyKeyIndex == StaticHelper.keyController.data.keys;
    }

    public bool IsUnlocked() {
        return pickedUp;
    }
}
