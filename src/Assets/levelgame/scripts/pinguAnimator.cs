/*
 * Plays a flipbook of textures on this renderer in one of two modes. In fixed mode (the initial
 * state) it cycles `listImageFixe`. After `setFPSpingu` it cycles the first 13 frames of
 * `listImage`. The frame index is `floor(Time.time * fps) % totalCells`; for example, 2.5 s at 12
 * fps gives 30 % 13 = 4. A new rate set while animating is queued in `nextFPS` and applied when
 * the cycle reaches its last frame.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class pinguAnimator : MonoBehaviour
{
    public Texture2D[] listImage;
    public Texture2D[] listImageFixe;
    public int fps;
    private int nextFPS;
    public int totalCells;
    public bool play;
    public bool invisibleWhenStop;
    public bool loop;
    private bool firstPlay;
    private bool fixe;
    private GUIText debugTxt;

    public virtual void Start()
    {
        // Fixed mode cycles through all of `listImageFixe`, so `totalCells` must be greater than
        // 0.
        this.totalCells = this.listImageFixe.Length;
    }

    public virtual void playAnimation(bool b)
    {
        this.play = b;
        if (this.play)
        {
            this.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            // Stopping hides the renderer only if `invisibleWhenStop` is set; otherwise the last
            // frame stays visible.
            if (!this.play && this.invisibleWhenStop)
            {
                this.GetComponent<Renderer>().enabled = false;
            }
        }
    }

    public virtual void setFixe()
    {
        // With `fps` at 0 the fixed-mode index is always 0, so the first fixed image stays on
        // screen.
        this.fps = 0;
        Texture2D currentTexture = this.listImageFixe[0];
        this.GetComponent<Renderer>().material.mainTexture = currentTexture;
        this.fixe = true;
    }

    public virtual void setFPSpingu(int v)
    {
        // The animated cycle is fixed at 13 frames, so `listImage` needs at least 13 textures.
        this.totalCells = 13;
        this.fixe = false;
        this.nextFPS = v;
        // A rate applies at once only when starting from a standstill or when stopping; otherwise
        // it waits for the end of the current cycle.
        if (this.fps == 0 || v == 0)
        {
            this.fps = v;
        }
    }

    public virtual void Update()
    {
        if (!this.fixe)
        {
            // Animates while `fps` is positive and either `play` is set or the renderer is
            // visible.
            if (this.play && this.fps > 0 || this.GetComponent<Renderer>().enabled && this.fps > 0)
            {
                int index = (int)(Time.time * this.fps);
                index %= this.totalCells;
                // At index 12, once any frame past 0 has shown, the queued rate takes effect.
                if (index == this.totalCells - 1 && this.firstPlay)
                {
                    this.fps = this.nextFPS;
                }
                Texture2D currentTexture = this.listImage[index];
                this.GetComponent<Renderer>().material.mainTexture = currentTexture;
                if (index > 0)
                {
                    this.firstPlay = true;
                }
            }
        }
        else
        {
            // Fixed mode uses the same time-based index, but over `listImageFixe`.
            int index = (int)(Time.time * this.fps);
            index %= this.totalCells;
            Texture2D currentTexture = this.listImageFixe[index];
            this.GetComponent<Renderer>().material.mainTexture = currentTexture;
        }
    }

    public pinguAnimator()
    {
        this.fps = 12;
        this.loop = true;
        this.fixe = true;
    }
}
