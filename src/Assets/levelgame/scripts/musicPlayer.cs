/*
 * Picks one of seven clip sets at random and gives each clip its own looping child AudioSource,
 * all started together but silent except the one at idMusic, which is 0 at first. changeMusic, run
 * as a coroutine, crossfades from the current source to another index with iTween, and inFade
 * makes overlapping requests wait their turn. The source and sourceOb arrays are filled in step,
 * so one index finds both an AudioSource and its GameObject. Start must run before changeMusic,
 * because only Start fills those arrays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class musicPlayer : MonoBehaviour
{
    private SpriteScript main;
    public AudioClip[] music1;
    public AudioClip[] music2;
    public AudioClip[] music3;
    public AudioClip[] music4;
    public AudioClip[] music5;
    public AudioClip[] music6;
    public AudioClip[] music7;
    public float volume;
    public float speedCrossFade;
    private UnityScript.Lang.Array source;
    private UnityScript.Lang.Array sourceOb;
    private int idMusic;
    private string typeFly;
    private AudioClip[] selectedMusic;
    private bool inFade;

    public virtual void Start()
    {
        GameObject spriteOb = global::UnityEngine.GameObject.Find("Sprite");
        this.main = (SpriteScript)spriteOb.GetComponent(typeof(SpriteScript));
        this.typeFly = this.main.flyType;
        // Range with int arguments leaves out the upper bound, so random is 0 to 6 and each value
        // picks exactly one of the seven clip arrays.
        int random = UnityEngine.Random.Range(0, 7);
        if (random == 0)
        {
            this.selectedMusic = this.music1;
            this.volume = 0.6f;
        }
        else
        {
            if (random == 1)
            {
                this.selectedMusic = this.music2;
                this.volume = 0.6f;
            }
            else
            {
                if (random == 2)
                {
                    this.selectedMusic = this.music3;
                    this.volume = 0.6f;
                }
                else
                {
                    if (random == 3)
                    {
                        this.selectedMusic = this.music4;
                        this.volume = 0.6f;
                    }
                    else
                    {
                        if (random == 4)
                        {
                            this.selectedMusic = this.music5;
                            this.volume = 0.6f;
                        }
                        else
                        {
                            if (random == 5)
                            {
                                this.selectedMusic = this.music6;
                                this.volume = 0.6f;
                            }
                            else
                            {
                                if (random == 6)
                                {
                                    this.selectedMusic = this.music7;
                                    this.volume = 0.6f;
                                }
                            }
                        }
                    }
                }
            }
        }
        this.volume = 0.6f;
        int i;
        // Every clip starts playing now at volume 0, so a later crossfade brings in a track that
        // is already running instead of starting it over.
        for (i = 0; i < this.selectedMusic.Length; i++)
        {
            GameObject audioSource = new GameObject();
            audioSource.name = "source" + i;
            audioSource.transform.parent = this.transform;
            AudioSource source = (AudioSource)audioSource.AddComponent(typeof(AudioSource));
            source.volume = 0;
            // A spatialBlend of 0 makes the sound fully 2D, so it does not change with the
            // listener's position.
            source.spatialBlend = 0;
            source.clip = this.selectedMusic[i];
            source.loop = true;
            // Both arrays are pushed in the same order, so the AudioSource and the GameObject for
            // clip i share index i.
            this.source.Push(source);
            this.sourceOb.Push(audioSource);
            source.Play();
        }
        // Only the current track is raised to the chosen volume, and the rest stay silent until
        // changeMusic fades one in.
        AudioSource temporalAS = (AudioSource)this.source[this.idMusic];
        temporalAS.volume = this.volume;
    }

    /// <summary>
    /// id must be a valid index into source. While a fade is running, the loop yields every frame,
    /// so calls run one after another.
    /// </summary>
    public virtual IEnumerator changeMusic(int id)
    {
        while (this.inFade)
        {
            yield return null;
        }
        int prevId = this.idMusic;
        this.inFade = true;
        this.idMusic = id;
        AudioSource temporalAS = (AudioSource)this.source[this.idMusic];
        AudioSource prevTemporalAS = (AudioSource)this.source[prevId];
        // Both tweens are linear and last speedCrossFade seconds. With 2 seconds and a volume of
        // 0.6, the old track goes from 0.6 to 0 while the new one goes from 0 to 0.6.
        iTween.AudioTo(((GameObject)this.sourceOb[prevId]), iTween.Hash("audiosource", prevTemporalAS, "volume", 0, "easeType", "linear", "time", this.speedCrossFade));
        iTween.AudioTo(((GameObject)this.sourceOb[this.idMusic]), iTween.Hash("audiosource", temporalAS, "volume", this.volume, "easeType", "linear", "time", this.speedCrossFade));
        // inFade is cleared only after the full fade time has passed.
        yield return new WaitForSeconds(this.speedCrossFade);
        this.inFade = false;
    }

    /// <summary>
    /// The arrays are created here so that Start has lists to push into.
    /// </summary>
    public musicPlayer()
    {
        this.source = new UnityScript.Lang.Array();
        this.sourceOb = new UnityScript.Lang.Array();
    }
}
