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
        // Create must run before the parent is resized so the counter exists when positions are
        // first computed.
        Create();

        if (transform.parent != null)
        {
            var parentRect         = transform.parent.GetComponent<RectTransform>();
            // Zero-size parent at unit scale so the counter's anchored position is measured from a
            // fixed point.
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
        if (isDone || text == null) return;

        text.text = str;
    }

    protected virtual void Create()
    {
        rect              = Instantiate<GameObject>(prefab, Canvas.main.AddToGeneratedGroup()).GetComponent<RectTransform>();
        rect.localScale   = new Vector3(1, 1, 1);

        text                = rect.gameObject.GetChildByName("Text").GetComponent<Text>();

        if (text != null)
        {
            // Toggling the text off and on forces it to redraw.
            text.enabled = false;
            text.enabled = true;
        }

        // For ball controller
        if (bucket == null)
        {
            // Without a bucket the counter sits 0.8 world units in from the left screen corner,
            // overriding the inspector x offset.
            float value = 0.0f;
            if (BallController.Instagram != null)
                value = BallController.Instagram.WorldScreenCorners[0].x + 0.8f;
            else
                value = Offset.instance.WorldCorners[0].x + 0.8f;

            worldOffset.x = value;
        }

        checkmark  = rect.gameObject.GetChildByName("Checkmark").transform;
        checkmark?.gameObject.SetActive(false);

        // Orientation and resolution changes both move the counter again; OnDestroy removes these
        // listeners through the same phase key.
        Canvas.main.OnOrientationChanged.Add(Canvas.main.AddPhaseFn(DeviceOrientation.Unknown, 0, y => {
            UpdateRectPosition();
        }), DeviceOrientation.Unknown);

        Canvas.main.OnResolutionChanged.Add(Canvas.main.AddPhaseFn(DeviceOrientation.Unknown, 0, y => {
            UpdateRectPosition();
        }), DeviceOrientation.Unknown);

        UpdateRectPosition();
    }

    [Button]
    protected void UpdateRectPosition()
    {
        if (rect == null) return;

        // The counter is 16 times the canvas size of one unit, so a factor of 2.5 gives 40 by 40.
        float rectSize = Canvas.main.UnityToCanvasSpaceHorizontalOffset(0.0f);
        rect.SetWidth(16 * rectSize);
        rect.SetHeight(16 * rectSize);

        rect.SetAnchoredPosition(Canvas.main.WorldSpaceToCanvasPos(worldOffset));

        if (checkmark != null)
        {
            var checkmarkRect = checkmark.GetComponent<RectTransform>();

            checkmarkRect.SetWidth(16 * rectSize);
            checkmarkRect.SetHeight(16 * rectSize);
        }
    }

    private void OnDestroy()
    {
        Canvas.main.OnResolutionChanged.Remove(
            Canvas.main.GetPhaseListener(DeviceOrientation.Unknown, 0), 
            DeviceOrientation.Unknown
        );
        Canvas.main.OnOrientationChanged.Remove(
            Canvas.main.GetPhaseListener(DeviceOrientation.Unknown, 0),
            DeviceOrientation.Unknown
        );
    }

    [Button]
    protected virtual void ChangeToDone()
    {
        // Marking done stops later UpdateText calls from changing the shown count.
        if (isDone) return;

        isDone = true;

        if (checkmark != null)
        {
            System.EventHandler panelPulled         = (sender, e) => {
                checkmark.localScale = Vector2.zero;
                checkmark.gameObject.SetActive(true);
                checkmark.DOScale(new Vector2(1, 1), 1).SetEase(Ease.OutBack);
            };

            CanvasManager.instance.starCounter.OnPull += panelPulled;

            CanvasManager.instance.starCounter.OnPull -= panelPulled;
            CanvasManager.instance.starCounter.OnPut -= panelPulled;
        }
        else
        {
            // With no checkmark the counter itself is destroyed.
            Destroy(gameObject);
        }
    }

    public void Hide()
    {
        // Hides only the children, so the counter object and its Update keep running.
        for (int i = 0; i < rect.transform.childCount; i++)
        {
            rect.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
