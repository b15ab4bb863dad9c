/*
 * Cycles `listImage` on this renderer at `fps` frames per second, using `floor(Time.time * fps) %
 * totalCells`, but only while the sprite flies and `propellerQuantity` is above 0. At any other
 * time the last frame shown stays in place.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class propulseur : MonoBehaviour
{
    public Texture2D[] listImage;
    public int fps;
    public int totalCells;
    public bool invisibleWhenStop;
    public bool loop;
    private bool firstPlay;
    private SpriteScript scSprite;

    public virtual void Start()
    {
        GameObject sprite = global::UnityEngine.GameObject.Find("Sprite");
        this.scSprite = (SpriteScript)sprite.GetComponent(typeof(SpriteScript));
    }

    public virtual void Update()
    {
        if (this.scSprite.fly && !(this.scSprite.propellerQuantity <= 0))
        {
            int index = (int)(Time.time * this.fps);
            // `totalCells` must be positive and no larger than `listImage.Length`; for example,
            // 1.35 s at 10 fps with 8 cells gives 13 % 8 = 5.
            index %= this.totalCells;
            Texture2D currentTexture = this.listImage[index];
            this.GetComponent<Renderer>().material.mainTexture = currentTexture;
            if (index > 0)
            {
                this.firstPlay = true;
            }
        }
    }

    public propulseur()
    {
        this.fps = 10;
        this.loop = true;
    }
}
