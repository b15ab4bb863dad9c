/*
 * Scales a shadow under the sprite by its height while it flies and resets it to full size when it
 * is not flying. The shadow is pushed to z 1 at start.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class ombre : MonoBehaviour
{
    private SpriteScript scSprite;
    private GameObject sprite;

    public virtual void Start()
    {
        this.sprite = global::UnityEngine.GameObject.Find("Sprite");
        this.scSprite = (SpriteScript)this.sprite.GetComponent(typeof(SpriteScript));
        Vector3 position = this.transform.position;
        position.z = 1;
        this.transform.position = position;
    }

    public virtual void FixedUpdate()
    {
        if (this.scSprite.fly)
        {
            // The shadow shrinks as the sprite rises: at y 4 the distance is 6, giving a scale of
            // 0.6.
            float distance = 10 - this.sprite.transform.position.y;
            // At y 10 or higher the distance is 0 or less and the scale is left as it was.
            if (!(distance <= 0))
            {
                // Caps the scale at 1 when the sprite is below y 0; for example, y -3 gives
                // distance 13, clamped to 10.
                if (!(distance / 10 <= 1))
                {
                    distance = 10;
                }
                float nScale = distance / 10;
                Vector3 scale = this.transform.localScale;
                scale.y = nScale;
                scale.x = nScale;
                this.transform.localScale = scale;
            }
        }
        else
        {
            // On the ground the shadow returns to a scale of 1 on x and y.
            int defaultScale = 1;
            Vector3 scale = this.transform.localScale;
            scale.y = defaultScale;
            scale.x = defaultScale;
            this.transform.localScale = scale;
        }
    }

    public ombre()
    {
    }
}
