/*
 * Fades this object to half opacity over 0.3 seconds and keeps it there for `timeVisible` (3)
 * seconds. It then fades it out to 0 over 0.3 seconds. `restart` and `relaunch` each start one
 * such cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class routineRecord : MonoBehaviour
{
    private float timeBetween;
    private float timeVisible;
    private float myScaleY;
    public Texture2D whiteScore;

    public virtual void Start()
    {
        this.myScaleY = this.transform.localScale.y;
    }

    public virtual IEnumerator launch()
    {
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0.5f, "easeType", "linear", "time", 0.3f));
        // Counting starts when the fade-in begins, so the object sits at 0.5 alpha for about 2.7
        // seconds.
        yield return new WaitForSeconds(this.timeVisible);
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0f, "easeType", "linear", "time", 0.3f));
    }

    public virtual void restart()
    {
        this.relaunch();
    }

    public virtual void relaunch()
    {
        StartCoroutine(this.launch());
    }

    public routineRecord()
    {
        this.timeBetween = 10;
        this.timeVisible = 3;
    }
}
