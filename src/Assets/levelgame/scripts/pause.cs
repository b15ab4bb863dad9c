/*
 * Runs the pause menu buttons. `OnGUI` marks a button pressed when the mouse goes down on it and
 * triggers it when the mouse is released over the same button. A triggered button first grows by
 * 10% and shrinks back through chained iTween callbacks (`buttonAnimation`, `outButton`, then
 * `actionBouton`). `actionBouton` then acts on the button's `GameObject` name. While `inAnimation`
 * is set, all clicks are ignored. The sound button keeps the "sound" preference, the global
 * `AudioListener` volume and the button texture in step.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class pause : MonoBehaviour
{
    private SpriteScript mainScript;
    private AudioListener generalSound;
    public GameObject btPlay;
    public GameObject btHome;
    public GameObject btReplay;
    public GameObject btHelp;
    public GameObject btSound;
    public Texture2D soundOff;
    public Texture2D soundOn;
    private bool onPlay;
    private bool onHome;
    private bool onReplay;
    private bool onHelp;
    private bool onSound;
    private bool inAnimation;
    private GameObject currentOb;
    private Vector3 obScale;
    private int sound;
    private GameObject fade;

    public virtual void Start()
    {
        this.fade = global::UnityEngine.GameObject.Find("fade");
        // A stored value of 0 means sound off; any other value, including a missing key, shows the
        // "on" texture.
        this.sound = PlayerPrefs.GetInt("sound");
        GameObject musicPlayer = global::UnityEngine.GameObject.Find("MusicPlayer");
        this.generalSound = (AudioListener)musicPlayer.GetComponent(typeof(AudioListener));
        if (this.sound == 0)
        {
            this.btSound.GetComponent<GUITexture>().texture = this.soundOff;
        }
        else
        {
            this.btSound.GetComponent<GUITexture>().texture = this.soundOn;
        }
        GameObject spriteOb = global::UnityEngine.GameObject.Find("Sprite");
        this.mainScript = (SpriteScript)spriteOb.GetComponent(typeof(SpriteScript));
    }

    public virtual void OnGUI()
    {
        if (!this.inAnimation)
        {
            // On press, only the first button hit in the order play, home, replay, help, sound is
            // marked.
            if (Input.GetMouseButtonDown(0))
            {
                if (this.btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onPlay)
                {
                    this.onPlay = true;
                }
                else
                {
                    if (this.btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onHome)
                    {
                        this.onHome = true;
                    }
                    else
                    {
                        if (this.btReplay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onReplay)
                        {
                            this.onReplay = true;
                        }
                        else
                        {
                            if (this.btHelp.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onHelp)
                            {
                                this.onHelp = true;
                            }
                            else
                            {
                                if (this.btSound.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !this.onSound)
                                {
                                    this.onSound = true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // On release, a button fires only if it was marked on press and the pointer is
                // still over it; this chain covers play, home, replay and sound.
                if (Input.GetMouseButtonUp(0))
                {
                    if (this.btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onPlay)
                    {
                        this.buttonAnimation(this.btPlay, true);
                        this.onPlay = false;
                    }
                    else
                    {
                        if (this.btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onHome)
                        {
                            this.buttonAnimation(this.btHome, true);
                            this.onHome = false;
                        }
                        else
                        {
                            if (this.btReplay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onReplay)
                            {
                                this.buttonAnimation(this.btReplay, true);
                                this.onReplay = false;
                            }
                            else
                            {
                                if (this.btSound.GetComponent<GUITexture>().HitTest(Input.mousePosition) && this.onSound)
                                {
                                    this.buttonAnimation(this.btSound, true);
                                    this.onSound = false;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The `animate` argument is not read. The object and its current scale are saved so
    /// `outButton` can restore them.
    /// </summary>
    public virtual void buttonAnimation(GameObject ob, bool animate)
    {
        this.currentOb = ob;
        this.obScale = ob.transform.localScale;
        // Blocks further input in `OnGUI` until the action handler clears the flag.
        this.inAnimation = true;
        iTween.setCallbackItem(this.gameObject);
        // With `ignoretimescale` set, the tween still runs when `timeScale` is 0. On completion it
        // calls `outButton` on this object, which appears to be why this object is handed to
        // `iTween.setCallbackItem` first.
        iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "ignoretimescale", true, "time", 0.1f, "oncomplete", "outButton"));
    }

    public virtual void outButton()
    {
        // Shrinks the button back to its saved scale, then chains to `actionBouton`.
        iTween.ScaleTo(this.currentOb, iTween.Hash("x", this.obScale.x, "y", this.obScale.y, "easeType", "linear", "ignoretimescale", true, "time", 0.1f, "oncomplete", "actionBouton"));
    }

    /// <summary>
    /// Dispatches on the `GameObject` name, so the scene's button names must match these strings
    /// exactly.
    /// </summary>
    public virtual void actionBouton()
    {
        iTween.setCallbackItem(null);
        string i = this.currentOb.name;
        if (i == "bt_play")
        {
            // Resumes the game and re-enables menu input.
            this.mainScript.unPaused();
            this.inAnimation = false;
            return;
        }
        if (i == "bt_home")
        {
            // Leaving the level: time is restored to 1 and the fade object receives "fadeIn" with
            // "newMap". `inAnimation` stays set, so the menu remains locked during the fade.
            PlayerPrefs.SetString("initMenu", "default");
            Time.timeScale = 1;
            this.fade.SendMessage("fadeIn", "newMap");
            return;
        }
        if (i == "bt_restart")
        {
            // Restores normal time before sending "fadeIn" with "Game"; input also stays locked
            // here.
            Time.timeScale = 1;
            this.fade.SendMessage("fadeIn", "Game");
            return;
        }
        if (i == "bt_help")
        {
            this.inAnimation = false;
            return;
        }
        if (i == "bt_son")
        {
            // Toggles between 0 and 1, updating the texture, the saved preference, the global
            // listener volume and the cached value together.
            if (this.sound == 0)
            {
                this.btSound.GetComponent<GUITexture>().texture = this.soundOn;
                PlayerPrefs.SetInt("sound", 1);
                AudioListener.volume = 1;
                this.sound = 1;
            }
            else
            {
                this.btSound.GetComponent<GUITexture>().texture = this.soundOff;
                PlayerPrefs.SetInt("sound", 0);
                AudioListener.volume = 0;
                this.sound = 0;
            }
            this.inAnimation = false;
            return;
        }
    }
}
