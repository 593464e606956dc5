/*
 * Runs a looping preview of a cannon shooting balls on the customize screen. Init resets the
 * remembered ball look, turns shooting on, applies the selected cannon look and aims the cannon
 * body at fireFrom. Update then counts fireTimer down while shooting is true and calls Fire when
 * it reaches zero. Fire turns shooting off while the bouncer shakes and turns it back on when the
 * shake ends. It also spawns copies of the template ball carrying the look last passed to
 * ApplyVisualData.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class CustomizePreview : MonoBehaviour
{
    [SerializeField]
    private CannonVisual cannonVisual;
    [SerializeField]
    private BallVisualUI pBall;
    
    [SerializeField]
    private RectTransform fireFrom;
    [SerializeField]
    private RectTransform bounceFrom;
    [SerializeField]
    private RectTransform bounceTo;

    [SerializeField]
    private CannonBodyRotation rotation;

    [SerializeField]
    private Animator cannonAnimator;
    [SerializeField]
    private RectTransform bouncer;
    
    /// <summary>
    /// fireTimer starts at zero, so the first Update with shooting on fires at once; after that
    /// this interval counts down only while shooting is true.
    /// </summary>
    private float fireInterval = 1.5f;
    private float speed;
    private float jumpHeight;

    public bool shooting = true;

    private BallVisualData currentVisual = null;
    
    private float fireTimer;
    private List<BallData> balls = new List<BallData>();
    
    public void Init()
    {
        currentVisual = null;
        shooting = true;
        
        cannonVisual.ApplyVisualData(StaticHelper.unlockController.GetSelected<CannonVisualData>());
        rotation.Perform(fireFrom.position, Vector3.zero);
    }

    public void SetShootingEnabled(bool se)
    {
        shooting = se;
    }

    public void Update()
    {
        if (shooting)
        {
            fireTimer -= Time.deltaTime;
            if (fireTimer <= 0f)
            {
                Fire();
                fireTimer = fireInterval;
            }
        }
    }

    /// <summary>
    /// Maps p from 0 to 1 onto a tent-shaped path from bounceFrom. x moves linearly toward
    /// bounceTo, and y rises to jumpHeight at p = 0.5, then falls back to 0 at p = 1. E.g. p = 0.25
    /// gives y = jumpHeight * 0.5, and p = 0.75 gives jumpHeight - jumpHeight * 0.5, the same
    /// height on the way down.
    /// </summary>
    public Vector3 GetPositionForProgress(float p)
    {
        float x = (bounceTo.position.x - bounceFrom.position.x) * p;

        float y = 0f;
        if (0f <= p && p < 0.5f)
        {
            y = jumpHeight * p * 2f;
             
        }
        else
        {
            y = jumpHeight - jumpHeight * (p - 0.5f) * 2f;
        }

        return bounceFrom.position + new Vector3(x, y, 0f);
    }

    public void ApplyVisualData(BallVisualData data)
    {
        currentVisual = data;
        pBall.ApplyVisualData(data);
    }
    
    /// <summary>
    /// Each call replaces the four copies of the last shot, and their BallData entries, with new
    /// ones.
    /// </summary>
    public void Fire()
    {
        // Each copy is a clone of the template ball's parent, so the whole copy is destroyed
        // through its visual's parent.
        foreach (BallData old in balls)
            Destroy(old.visual.transform.parent.gameObject);
        balls.Clear();

        // The timer is frozen during the 0.8 s shake, and Update then resets it to 1.5, so shots
        // come roughly 2.3 s apart.
        shooting = false;
        bouncer.DOShakePosition(0.8f, 15f, 20, 180f, snapping: true, randomnessMode: ShakeRandomnessMode.Full)
            .OnComplete(() =>
            {
                shooting = true;
            });
        
        cannonAnimator.SetTrigger("fire");
        cannonVisual.Fire();
        
        int bounces = 4;
        for (int i = 0; i < bounces; i++)
        {
            int it = i;

            // Spreads the copies evenly: p is 0, 0.25, 0.5 and 0.75.
            float p = (float)(it) / (float) bounces;
            
            // The template ball's parent is cloned under fireFrom's parent, and its first child is
            // taken as the ball visual.
            var dup = Instantiate(pBall.transform.parent, fireFrom.parent);
            balls.Add(new BallData()
            {
                active = false,
                moveProgress = p,
                visual = dup.transform.GetChild(0).GetComponent<BallVisualUI>()
            });
            var visual = dup.GetChild(0).GetComponent<BallVisualUI>();
            visual.moving = false;
            // currentVisual stays null until ApplyVisualData runs, and Init sets it back to null.
            visual.ApplyVisualData(currentVisual);
            visual.shown = true;
            visual.SpawnUI();
        }
    }

    /// <summary>
    /// With animation, reapplies the remembered look to the template, then scales the preview up
    /// from zero with an overshoot after delay. Without animation, it snaps the preview to full
    /// scale.
    /// </summary>
    public void Show(bool with_animation = true, float t = 0.5f, float delay = 0.35f)
    {
        if (with_animation)
        {
            ApplyVisualData(currentVisual);
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, t).SetEase(Ease.OutBack)
                .SetLink(gameObject)
                .SetDelay(delay);
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Returns the first entry not marked active, or null when every entry is active or the list is
    /// empty.
    /// </summary>
    private BallData GetBall()
    {
        return balls.Find(x => !x.active);
    }
    
    private class BallData
    {
        public bool active;
        public BallVisualUI visual;
        public float moveProgress;
    }
}
