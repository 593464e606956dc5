/*
 * Spawns a counter widget under the shared HUD group and keeps it over a fixed world point every
 * frame by projecting through the camera. The widget is sized from how many screen pixels one
 * world unit covers at this object's depth. Its text follows the count events of a parent bucket
 * or cannon. ChangeToDone freezes the text and then either pops in a checkmark or destroys this
 * object, which also removes the widget.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CountInfo : MonoBehaviour
{
    public Vector2 localOffset = new Vector2(-455, -55);
    public Vector2 worldOffset = new Vector2(-10.75f, 4.81f);

    public GameObject prefab;
    public Sprite doneSprite = null;

    protected RectTransform rect;
    protected bool isDone;    
    protected BucketBase bucket;

    private Text text;
    private Transform checkmark;

    private void Awake()
    {
        // The bucket must be found before Create, because Create uses its absence to pin the
        // widget to the screen's left edge.
        bucket = GetComponentInParent<BucketBase>();

        Create();

        // A counter without a bucket shows its cannon's remaining balls.
        if (bucket != null)
            bucket.OnUpdatedCount += OnBucketCountUpdated;
        else if (GetComponentInParent<Cannon>() != null)
            GetComponentInParent<Cannon>().OnUpdatedCount += OnBucketCountUpdated;

        if (transform.parent != null)
        {
            var parentRect         = transform.parent.GetComponent<RectTransform>();
            parentRect.localScale  = new Vector3(1,1,1);

            parentRect.SetWidth(0);
            parentRect.SetHeight(0);
        }
    }

    private void Update()
    {
        UpdateRectPosition();
    }

    protected virtual void OnBucketCountUpdated(string str)
    {
        UpdateText(str);
    }

    public void UpdateText(string str)
    {
        // Once done, later counts are ignored.
        if (isDone || text == null) return;

        text.text = str;
    }

    protected virtual void Create()
    {
        rect              = Instantiate<GameObject>(prefab, StaticHelper.countInfos).GetComponent<RectTransform>();
        rect.localScale   = new Vector3(1, 1, 1);

        text                = rect.FindDeepChild("Text").GetComponent<Text>();

        if (text != null)
        {
            text.enabled = false;
            text.enabled = true;
        }

        // For ball controller
        if (bucket == null)
        {
            Camera cam = StaticHelper.cameraController.cam;
            // Viewport (0,0) at the camera-to-object z distance gives the world x of the screen's
            // left edge at this depth. The 0.8 moves the counter that far inward.
            float value = cam.ViewportToWorldPoint(new Vector3(0, 0, transform.position.z - cam.transform.position.z)).x + 0.8f;

            worldOffset.x = value;
        }

        checkmark  = rect.FindDeepChild("Checkmark");
        checkmark?.gameObject.SetActive(false);

        UpdateRectPosition();
    }

    [Button]
    protected void UpdateRectPosition()
    {
        if (rect == null) return;

        float rectSize = UnityToCanvasSpaceHorizontalOffset(transform.position.z);
        // rectSize is pixels per world unit, so this makes the widget 16 world units wide. At 50
        // pixels per unit that is 800 pixels.
        rect.SetWidth(16 * rectSize);
        rect.SetHeight(16 * rectSize);

        // worldOffset is an absolute world x,y; only the depth comes from this object.
        rect.SetAnchoredPosition(WorldSpaceToCanvasPos(new Vector3(worldOffset.x, worldOffset.y, transform.position.z)));

        if (checkmark != null)
        {
            var checkmarkRect = checkmark.GetComponent<RectTransform>();

            checkmarkRect.SetWidth(16 * rectSize);
            checkmarkRect.SetHeight(16 * rectSize);
        }
    }

    /// <summary>
    /// Canvas units (screen pixels from the screen centre) covered by one world unit at depth z.
    /// </summary>
    private float UnityToCanvasSpaceHorizontalOffset(float z)
    {
        Camera cam = StaticHelper.cameraController.cam;
        // The screen distance of a one-unit x step depends on depth under perspective. Abs keeps
        // the result positive.
        Vector3 a = cam.WorldToScreenPoint(new Vector3(0f, 0f, z));
        Vector3 b = cam.WorldToScreenPoint(new Vector3(1f, 0f, z));
        return Mathf.Abs(b.x - a.x);
    }

    /// <summary>
    /// Canvas position, in screen pixels from the screen centre, of a world point.
    /// </summary>
    private Vector2 WorldSpaceToCanvasPos(Vector3 world)
    {
        Vector3 screen = StaticHelper.cameraController.cam.WorldToScreenPoint(world);
        // Subtracting half the screen size moves the origin from the bottom-left corner to the
        // screen centre.
        return new Vector2(screen.x - Screen.width * 0.5f, screen.y - Screen.height * 0.5f);
    }

    private void OnDestroy()
    {
        if (bucket != null)
            bucket.OnUpdatedCount -= OnBucketCountUpdated;

        // The counter lives under the shared HUD group, so it goes with its owner.
        if (rect != null)
            Destroy(rect.gameObject);
    }

    [Button]
    protected virtual void ChangeToDone()
    {
        if (isDone) return;

        isDone = true;

        if (checkmark != null)
        {
            System.EventHandler panelPulled         = (sender, e) => {
                checkmark.localScale = Vector2.zero;
                checkmark.gameObject.SetActive(true);
                checkmark.DOScale(new Vector2(1, 1), 1).SetEase(Ease.OutBack);
            };

            panelPulled(this, System.EventArgs.Empty);
        }
        else
        {
            // Without a checkmark, destroying this object runs OnDestroy, which also destroys the
            // HUD widget.
            Destroy(gameObject);
        }
    }

    public void Hide()
    {
        // Only the widget's children are hidden. The widget itself stays active and Update keeps
        // positioning it. rect must already exist from Create.
        for (int i = 0; i < rect.transform.childCount; i++)
        {
            rect.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
