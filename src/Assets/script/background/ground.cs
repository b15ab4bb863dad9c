/*
 * Drives an endless horizontal scroller: each call to scroll moves a ground layer and three
 * background layers along x, keeping a current and a next tile per layer and spawning, swapping or
 * destroying tiles as they cross thresholds tied to the tile width. The ground pass also turns the
 * world offset into a travelled distance. That distance places the obstacle marker, the obstacles,
 * the record flag and the friend balloons, and drives the on-screen pointer and the music band.
 * Past flotteDistance the ground switches to empty tiles, the shadow is dropped and the sol object
 * scrolls away. Start must run before scroll, because it finds the scene objects and creates the
 * first tile of every layer that the build methods depend on.
 */
using System;

[System.Serializable]
public class ground : UnityEngine.MonoBehaviour
{
    public SpriteScript sprite;
    public UnityEngine.GameObject obSprite;
    /// <summary>
    /// Ground tile prefabs; index 0 is the first tile placed by Start, and getRandomBloc draws from
    /// the whole array.
    /// </summary>
    public UnityEngine.GameObject[] bloc;
    /// <summary>
    /// Prefab pools for the near, mountain and cloud layers; each layer's index 0 is used for its
    /// first tile.
    /// </summary>
    public UnityEngine.GameObject[] background;
    public UnityEngine.GameObject[] backgroundM;
    public UnityEngine.GameObject[] backgroundN;
    public UnityEngine.GameObject[] obstacles;
    public UnityEngine.GameObject cibleOb;
    /// <summary>
    /// Pointer textures indexed like distObstacles, shown on cibleOb when that obstacle comes into
    /// range.
    /// </summary>
    public UnityEngine.Texture2D[] cibleObstacles;
    /// <summary>
    /// Obstacle positions in the same units as distanceTravelled; multiplying by gameSpeedRatio
    /// turns them into world x.
    /// </summary>
    public Int32[] distObstacles;
    /// <summary>
    /// Five flags, one for each obstacle index from 0 to 4; an entry set to 1 by setDestruct stops
    /// that obstacle from being created again and hides the pointer for it.
    /// </summary>
    private UnityScript.Lang.Array listObstacleDestruct;
    
    public UnityEngine.GameObject bidonFuel;
    
    /// <summary>
    /// Tile widths in world units; a tile is spawned, swapped and recycled at fractions and
    /// multiples of its layer's width.
    /// </summary>
    public Int32 blocWidth;
    public Int32 bkgWidth;
    public Int32 bkgWidthM;
    public Int32 bkgWidthN;
    /// <summary>
    /// World units moved per scroll call; positive moves tiles toward negative x, negative reverses
    /// every rule below.
    /// </summary>
    public Single gameSpeed;
    /// <summary>
    /// World units per unit of distance; with 10, a scroll speed of 2 adds 0.2 to
    /// distanceTravelled.
    /// </summary>
    public Int32 gameSpeedRatio;
    public Boolean stop;
    public UnityEngine.GUIText compteur;
    public UnityEngine.GUIText compteurGold;

    public UnityEngine.Transform ombre;

    private UnityEngine.GameObject obstacle;
    /// <summary>
    /// Each layer keeps a current tile named like cBloc and a next tile named like nBloc; the swap
    /// branches find the old current again by that name.
    /// </summary>
    private UnityEngine.Vector3 currentBlocVector;
    private UnityEngine.GameObject currentBloc;
    private UnityEngine.GameObject nextBloc;
    private UnityEngine.Vector3 currentBlocVectorBkg;
    private UnityEngine.GameObject currentBlocBkg;
    private UnityEngine.GameObject nextBlocBkg;
    private UnityEngine.Vector3 currentBlocVectorBkgM;
    private UnityEngine.GameObject currentBlocBkgM;
    private UnityEngine.GameObject nextBlocBkgM;
    private UnityEngine.Vector3 currentBlocVectorBkgN;
    private UnityEngine.GameObject currentBlocBkgN;
    private UnityEngine.GameObject nextBlocBkgN;

    /// <summary>
    /// Advanced only in buildLevel, by gameSpeed divided by gameSpeedRatio per call.
    /// </summary>
    public Single distanceTravelled;
    /// <summary>
    /// Last index picked by any getRandom method; all four pickers share this one field.
    /// </summary>
    private Int32 lastRandom;
    /// <summary>
    /// Net count of ground tiles spawned: it rises when moving forward and falls when moving
    /// backward.
    /// </summary>
    private Int32 nbCreatedBloc;
    private Int32 currentBlocDist;
    /// <summary>
    /// Distance of the tracked obstacle, used for the distance label.
    /// </summary>
    private Int32 obstaclePos;

    private UnityEngine.GameObject UIcamera;
    private UnityEngine.GameObject distancer;
    private UnityEngine.TextMesh textDistancer;
    private UnityEngine.GameObject virtualObject;
    private UnityEngine.GameObject cibleur;
    private UnityEngine.GameObject objectCibleur;
    /// <summary>
    /// True while the pointer is faded in; cibleurLookAt tests it so that each fade starts only
    /// once per change.
    /// </summary>
    public Boolean cibleurIsVisible;

    private UnityEngine.GameObject musicPlayer;
    /// <summary>
    /// Current music band, 0, 1 or 2; speedometer sends messages only when it changes.
    /// </summary>
    private Int32 idMusic;
    private UnityEngine.GameObject speedEffect;
    /// <summary>
    /// Index into obstacles, distObstacles and listObstacleDestruct of the obstacle being handled.
    /// </summary>
    public Int32 idObstacle;
    
    /// <summary>
    /// Distance after which new ground tiles are empty and the shadow and sol are removed.
    /// </summary>
    private Int32 flotteDistance;
    /// <summary>
    /// Stored best distance plus 7, the distance at which the flag is placed.
    /// </summary>
    private Single myDistance;
    public UnityEngine.GameObject flag;
    public UnityEngine.GameObject flagFlotte;
    private UnityEngine.GameObject flagToMove;
    
    public UnityEngine.GameObject sol;

    private parameterManager paramManager;

    private facebookAPI scFacebook;
    /// <summary>
    /// Maps the string keys "0", "1" and so on to distances, read for the balloon at the same index
    /// of arBallonFB.
    /// </summary>
    private System.Collections.Hashtable arPublicUserFacebook;
    private UnityScript.Lang.Array arPhotoFacebook;
    private UnityScript.Lang.Array arBallonFB;
    public UnityEngine.GameObject ballonFB;
    
    //drop bidon parameters
    private Int32 dropRateBidon;
    
    /// <summary>
    /// Index of the obstacle within 250 of the current distance, or -1 when none is.
    /// </summary>
    private Int32 idComingObject;
    
    public ground()
    {
        // Five zero entries, so obstacle indexes 0 to 4 start as not destroyed; flotteDistance
        // starts at 3450.
        this.listObstacleDestruct = new UnityScript.Lang.Array(new System.Object[]{0, 0, 0, 0, 0});
        this.flotteDistance = 3450;
        this.arPublicUserFacebook = new System.Collections.Hashtable();
        this.arPhotoFacebook = new UnityScript.Lang.Array();
        this.arBallonFB = new UnityScript.Lang.Array();
    }
    
    public virtual void Start()
    {
        UnityEngine.GameObject mancha;
        // Scene objects are looked up by name; if one is missing, the reference stays null and
        // throws on its first use.
        mancha = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("parameterManager")))));
        this.paramManager = ((parameterManager)(mancha.GetComponent(typeof(parameterManager))));
        UnityEngine.GameObject facebookObject;
        facebookObject = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("FACEBOOK")))));
        this.scFacebook = ((facebookAPI)(facebookObject.GetComponent(typeof(facebookAPI))));
        // The fuel drop rate depends on the sprite's moreFuel flag and is read only once, here.
        if (this.sprite.moreFuel) {
            this.dropRateBidon = this.paramManager.dropBidonBonus;
        } else {
            this.dropRateBidon = this.paramManager.dropBidon;
        }
        this.gameSpeedRatio = this.paramManager.gamespeed;
        // PlayerPrefs.GetInt returns 0 for a missing key, so with no record the flag distance is
        // 7.
        this.myDistance = (UnityEngine.PlayerPrefs.GetInt("maxDistance") + 7);
        this.UIcamera = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("CameraUI")))));
        this.distancer = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("objectDistance")))));
        this.cibleur = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("cibleur")))));
        this.objectCibleur = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("objectDistance")))));
        this.musicPlayer = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("MusicPlayer")))));
        this.speedEffect = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("speedEffect")))));
        this.textDistancer = ((UnityEngine.TextMesh)(((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("distancerText"))))).GetComponent(typeof(UnityEngine.TextMesh))));
        // The first tile of every layer sits at x 0, at its layer depth (z 0, 0, 3 and 5),
        // parented to this object and named as the current tile.
        this.currentBloc = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.bloc[0], new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity)));
        this.currentBloc.transform.parent = this.transform;
        this.currentBloc.name = "cBloc";
        this.currentBlocBkg = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.background[0], new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity)));
        this.currentBlocBkg.transform.parent = this.transform;
        this.currentBlocBkg.name = "cBlocBkg";
        this.currentBlocBkgM = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.backgroundM[0], new UnityEngine.Vector3(0, 0, 3), UnityEngine.Quaternion.identity)));
        this.currentBlocBkgM.transform.parent = this.transform;
        this.currentBlocBkgM.name = "cBlocBkgM";
        this.currentBlocBkgN = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.backgroundN[0], new UnityEngine.Vector3(0, 0, 5), UnityEngine.Quaternion.identity)));
        this.currentBlocBkgN.transform.parent = this.transform;
        this.currentBlocBkgN.name = "cBlocBkgN";
        // Distance starts at 0, so the marker's world x is the obstacle distance times
        // gameSpeedRatio; for example 500 times 10 gives 5000.
        this.obstaclePos = (Int32)(this.distObstacles[this.idObstacle]);
        this.virtualObject = new UnityEngine.GameObject();
        this.virtualObject.name = "virtualObject";
        UnityEngine.Vector3 virtualPosition = this.virtualObject.transform.position;
        virtualPosition.x = ((Single)((this.obstaclePos * this.gameSpeedRatio)));
        this.virtualObject.transform.position = virtualPosition;
        this.flagToMove = this.flag;
        // myDistance is at least 7 whenever the stored record is not negative, so this branch
        // normally sets the flag's x to myDistance times gameSpeedRatio and its y to 0.
        if ((this.myDistance > 0))
        {
            // flagToMove switches to flagFlotte when the record is past flotteDistance; the flag
            // object itself is placed either way.
            if ((this.myDistance > this.flotteDistance))
            {
                this.flagToMove = this.flagFlotte;
            }
            UnityEngine.Vector3 flagPosition = this.flag.transform.position;
            flagPosition.x = ((Single)((this.myDistance * this.gameSpeedRatio)));
            this.flag.transform.position = flagPosition;
            flagPosition = this.flag.transform.position;
            flagPosition.y = ((Single)(0));
            this.flag.transform.position = flagPosition;
        }
        // The pointer starts off-screen at local x -100 and is faded to zero alpha over 0.05
        // seconds, so cibleurLookAt can fade it in later.
        UnityEngine.Vector3 cibleurPosition = this.objectCibleur.transform.localPosition;
        cibleurPosition.x = ((Single)(-100));
        this.objectCibleur.transform.localPosition = cibleurPosition;
        System.Object[] hashArgs;
        hashArgs = new System.Object[6]{"alpha", ((Single)(0)), "easeType", "linear", "time", 0.05f};
        iTween.FadeTo(this.objectCibleur, iTween.Hash(hashArgs));
    }
    
    /// <summary>
    /// Returns true with a chance of dropRateBidon percent: integer Random.Range gives 0 to 99, so
    /// a rate of 25 succeeds for the 25 values 0 to 24, a rate of 0 or less never succeeds and 100
    /// or more always does.
    /// </summary>
    public virtual System.Boolean dropBidon()
    {
        Int32 rnd;
        rnd = ((Int32)(UnityEngine.Random.Range(0, 100)));
        return ((Boolean)((rnd < this.dropRateBidon)));
    }
    
    /// <summary>
    /// Nothing moves while Time.timeScale is 0, so pausing also freezes distance. The ground goes
    /// first because it updates distance and obstacles; the backgrounds follow at one half, one
    /// quarter and one eighth of the speed for parallax.
    /// </summary>
    public virtual void scroll(System.Single speed)
    {
        if ((UnityEngine.Time.timeScale > 0))
        {
            this.gameSpeed = speed;
            this.buildLevel();
            this.buildBackground();
            this.buildMountainBackground();
            this.buildNuageBackground();
        }
    }
    
    /// <summary>
    /// Cloud layer at depth 5, moving at one eighth of gameSpeed, with the same spawn, swap and
    /// recycle cycle as the ground but no distance or pickups.
    /// </summary>
    public virtual void buildNuageBackground()
    {
        if (this.currentBlocBkgN)
        {
            // Moving forward, a next tile is spawned one width to the right once the current
            // tile's x drops below half a width; moving backward, one width to the left once x is
            // above 0.
            if (((Single)(this.currentBlocBkgN.transform.position.x)) < (this.bkgWidthN / 2) && ((UnityEngine.Object)((UnityEngine.Object)(this.nextBlocBkgN))) == null && this.gameSpeed > 0)
            {
                this.nextBlocBkgN = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.getRandomBkgN(), new UnityEngine.Vector3(this.currentBlocBkgN.transform.position.x + this.bkgWidthN, 0, 5), UnityEngine.Quaternion.identity)));
                this.nextBlocBkgN.transform.parent = this.transform;
                this.nextBlocBkgN.name = "nBlocBkgN";
            }
            else
            {
                if (((Single)(this.currentBlocBkgN.transform.position.x)) > 0 && ((UnityEngine.Object)((UnityEngine.Object)(this.nextBlocBkgN))) == null && this.gameSpeed < 0)
                {
                    this.nextBlocBkgN = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.getRandomBkgN(), new UnityEngine.Vector3(this.currentBlocBkgN.transform.position.x - this.bkgWidthN, 0, 5), UnityEngine.Quaternion.identity)));
                    this.nextBlocBkgN.transform.parent = this.transform;
                    this.nextBlocBkgN.name = "nBlocBkgN";
                }
            }
            // When the current tile is a full width past the origin in the direction of travel, it
            // is destroyed and next becomes current.
            if (((Single)(this.currentBlocBkgN.transform.position.x)) < (-(this.bkgWidthN)) && this.gameSpeed > 0)
            {
                UnityEngine.Object.Destroy(((UnityEngine.Object)(this.currentBlocBkgN)));
                this.currentBlocBkgN = this.nextBlocBkgN;
                this.currentBlocBkgN.name = "cBlocBkgN";
                this.nextBlocBkgN = ((UnityEngine.GameObject)(null));
            }
            else
            {
                if (((Single)(this.currentBlocBkgN.transform.position.x)) > this.bkgWidthN && this.gameSpeed < 0)
                {
                    UnityEngine.Object.Destroy(((UnityEngine.Object)(this.currentBlocBkgN)));
                    this.currentBlocBkgN = this.nextBlocBkgN;
                    this.currentBlocBkgN.name = "cBlocBkgN";
                    this.nextBlocBkgN = ((UnityEngine.GameObject)(null));
                }
                else
                {
                    // When the current tile crosses 0 toward the direction of travel, the two
                    // tiles swap roles; the old current is still named cBlocBkgN, so Find returns
                    // it as the new next before both names are reset.
                    if (((Single)(this.currentBlocBkgN.transform.position.x)) > 0 && this.gameSpeed < 0)
                    {
                        this.currentBlocBkgN = this.nextBlocBkgN;
                        this.nextBlocBkgN = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("cBlocBkgN")))));
                        this.nextBlocBkgN.name = "nBlocBkgN";
                        this.currentBlocBkgN.name = "cBlocBkgN";
                    }
                    else
                    {
                        if (((Single)(this.currentBlocBkgN.transform.position.x)) < 0 && this.gameSpeed > 0)
                        {
                            this.currentBlocBkgN = this.nextBlocBkgN;
                            this.nextBlocBkgN = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("cBlocBkgN")))));
                            this.nextBlocBkgN.name = "nBlocBkgN";
                            this.currentBlocBkgN.name = "cBlocBkgN";
                        }
                    }
                }
            }
        }
        // Both tiles move by the same amount each call, so they stay exactly one width apart.
        if (((UnityEngine.Object)((UnityEngine.Object)(this.currentBlocBkgN))))
        {
            UnityEngine.Vector3 currentPosition = this.currentBlocBkgN.transform.position;
            currentPosition.x = this.currentBlocBkgN.transform.position.x - (this.gameSpeed / 8);
            this.currentBlocBkgN.transform.position = currentPosition;
        }
        if (((UnityEngine.Object)((UnityEngine.Object)(this.nextBlocBkgN))))
        {
            UnityEngine.Vector3 nextPosition = this.nextBlocBkgN.transform.position;
            nextPosition.x = this.nextBlocBkgN.transform.position.x - (this.gameSpeed / 8);
            this.nextBlocBkgN.transform.position = nextPosition;
        }
    }
    
    /// <summary>
    /// Mountain layer at depth 3, moving at one quarter of gameSpeed, with the same cycle as the
    /// cloud layer.
    /// </summary>
    public virtual void buildMountainBackground()
    {
        if (this.currentBlocBkgM)
        {
            if (((Single)(this.currentBlocBkgM.transform.position.x)) < (this.bkgWidthM / 2) && ((UnityEngine.Object)((UnityEngine.Object)(this.nextBlocBkgM))) == null && this.gameSpeed > 0)
            {
                // Spawning at current x plus bkgWidthM places the new tile edge to edge with the
                // current one.
                this.nextBlocBkgM = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.getRandomBkgM(), new UnityEngine.Vector3(this.currentBlocBkgM.transform.position.x + this.bkgWidthM, 0, 3), UnityEngine.Quaternion.identity)));
                this.nextBlocBkgM.transform.parent = this.transform;
                this.nextBlocBkgM.name = "nBlocBkgM";
            }
            else
            {
                if (((Single)(this.currentBlocBkgM.transform.position.x)) > 0 && ((UnityEngine.Object)((UnityEngine.Object)(this.nextBlocBkgM))) == null && this.gameSpeed < 0)
                {
                    this.nextBlocBkgM = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.getRandomBkgM(), new UnityEngine.Vector3(this.currentBlocBkgM.transform.position.x - this.bkgWidthM, 0, 3), UnityEngine.Quaternion.identity)));
                    this.nextBlocBkgM.transform.parent = this.transform;
                    this.nextBlocBkgM.name = "nBlocBkgM";
                }
            }
            if (((Single)(this.currentBlocBkgM.transform.position.x)) < (-(this.bkgWidthM)) && this.gameSpeed > 0)
            {
                UnityEngine.Object.Destroy(((UnityEngine.Object)(this.currentBlocBkgM)));
                this.currentBlocBkgM = this.nextBlocBkgM;
                this.currentBlocBkgM.name = "cBlocBkgM";
                this.nextBlocBkgM = ((UnityEngine.GameObject)(null));
            }
            else
            {
                if (((Single)(this.currentBlocBkgM.transform.position.x)) > this.bkgWidthM && this.gameSpeed < 0)
                {
                    UnityEngine.Object.Destroy(((UnityEngine.Object)(this.currentBlocBkgM)));
                    this.currentBlocBkgM = this.nextBlocBkgM;
                    this.currentBlocBkgM.name = "cBlocBkgM";
                    this.nextBlocBkgM = ((UnityEngine.GameObject)(null));
                }
                else
                {
                    if (((Single)(this.currentBlocBkgM.transform.position.x)) > 0 && this.gameSpeed < 0)
                    {
                        this.currentBlocBkgM = this.nextBlocBkgM;
                        this.nextBlocBkgM = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("cBlocBkgM")))));
                        this.nextBlocBkgM.name = "nBlocBkgM";
                        this.currentBlocBkgM.name = "cBlocBkgM";
                    }
                    else
                    {
                        if (((Single)(this.currentBlocBkgM.transform.position.x)) < 0 && this.gameSpeed > 0)
                        {
                            this.currentBlocBkgM = this.nextBlocBkgM;
                            this.nextBlocBkgM = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("cBlocBkgM")))));
                            this.nextBlocBkgM.name = "nBlocBkgM";
                            this.currentBlocBkgM.name = "cBlocBkgM";
                        }
                    }
                }
            }
        }
        if (((UnityEngine.Object)((UnityEngine.Object)(this.currentBlocBkgM))))
        {
            UnityEngine.Vector3 currentPosition = this.currentBlocBkgM.transform.position;
            currentPosition.x = this.currentBlocBkgM.transform.position.x - (this.gameSpeed / 4);
            this.currentBlocBkgM.transform.position = currentPosition;
        }
        if (((UnityEngine.Object)((UnityEngine.Object)(this.nextBlocBkgM))))
        {
            UnityEngine.Vector3 nextPosition = this.nextBlocBkgM.transform.position;
            nextPosition.x = this.nextBlocBkgM.transform.position.x - (this.gameSpeed / 4);
            this.nextBlocBkgM.transform.position = nextPosition;
        }
    }
    
    /// <summary>
    /// Near background layer at depth 0, moving at half of gameSpeed, with the same spawn, swap and
    /// recycle rules as the other layers.
    /// </summary>
    public virtual void buildBackground()
    {
        if (this.currentBlocBkg)
        {
            if (((Single)(this.currentBlocBkg.transform.position.x)) < (this.bkgWidth / 2) && ((UnityEngine.Object)((UnityEngine.Object)(this.nextBlocBkg))) == null && this.gameSpeed > 0)
            {
                // Spawning at current x plus bkgWidth places the new tile edge to edge with the
                // current one.
                this.nextBlocBkg = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.getRandomBkg(), new UnityEngine.Vector3(this.currentBlocBkg.transform.position.x + this.bkgWidth, 0, 0), UnityEngine.Quaternion.identity)));
                this.nextBlocBkg.transform.parent = this.transform;
                this.nextBlocBkg.name = "nBlocBkg";
            }
            else
            {
                if (((Single)(this.currentBlocBkg.transform.position.x)) > 0 && ((UnityEngine.Object)((UnityEngine.Object)(this.nextBlocBkg))) == null && this.gameSpeed < 0)
                {
                    this.nextBlocBkg = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.getRandomBkg(), new UnityEngine.Vector3(this.currentBlocBkg.transform.position.x - this.bkgWidth, 0, 0), UnityEngine.Quaternion.identity)));
                    this.nextBlocBkg.transform.parent = this.transform;
                    this.nextBlocBkg.name = "nBlocBkg";
                }
            }
            if (((Single)(this.currentBlocBkg.transform.position.x)) < (-(this.bkgWidth)) && this.gameSpeed > 0)
            {
                UnityEngine.Object.Destroy(((UnityEngine.Object)(this.currentBlocBkg)));
                this.currentBlocBkg = this.nextBlocBkg;
                this.currentBlocBkg.name = "cBlocBkg";
                this.nextBlocBkg = ((UnityEngine.GameObject)(null));
            }
            else
            {
                if (((Single)(this.currentBlocBkg.transform.position.x)) > this.bkgWidth && this.gameSpeed < 0)
                {
                    UnityEngine.Object.Destroy(((UnityEngine.Object)(this.currentBlocBkg)));
                    this.currentBlocBkg = this.nextBlocBkg;
                    this.currentBlocBkg.name = "cBlocBkg";
                    this.nextBlocBkg = ((UnityEngine.GameObject)(null));
                }
                else
                {
                    if (((Single)(this.currentBlocBkg.transform.position.x)) > 0 && this.gameSpeed < 0)
                    {
                        this.currentBlocBkg = this.nextBlocBkg;
                        this.nextBlocBkg = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("cBlocBkg")))));
                        this.nextBlocBkg.name = "nBlocBkg";
                        this.currentBlocBkg.name = "cBlocBkg";
                    }
                    else
                    {
                        if (((Single)(this.currentBlocBkg.transform.position.x)) < 0 && this.gameSpeed > 0)
                        {
                            this.currentBlocBkg = this.nextBlocBkg;
                            this.nextBlocBkg = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("cBlocBkg")))));
                            this.nextBlocBkg.name = "nBlocBkg";
                            this.currentBlocBkg.name = "cBlocBkg";
                        }
                    }
                }
            }
        }
        if (((UnityEngine.Object)((UnityEngine.Object)(this.currentBlocBkg))))
        {
            UnityEngine.Vector3 currentPosition = this.currentBlocBkg.transform.position;
            currentPosition.x = this.currentBlocBkg.transform.position.x - (this.gameSpeed / 2);
            this.currentBlocBkg.transform.position = currentPosition;
        }
        if (((UnityEngine.Object)((UnityEngine.Object)(this.nextBlocBkg))))
        {
            UnityEngine.Vector3 nextPosition = this.nextBlocBkg.transform.position;
            nextPosition.x = this.nextBlocBkg.transform.position.x - (this.gameSpeed / 2);
            this.nextBlocBkg.transform.position = nextPosition;
        }
    }
    
    /// <summary>
    /// Marks the obstacle at idObstacle as destroyed; generateObstacle and cibleurLookAt then skip
    /// it, and nothing in this class clears the mark.
    /// </summary>
    public virtual void setDestruct()
    {
        this.listObstacleDestruct[this.idObstacle] = 1;
    }
    
    /// <summary>
    /// Creates the obstacle at idObstacle only if no live obstacle exists and that index is not
    /// marked destroyed. Unity's null comparison treats a destroyed object as null, so an obstacle
    /// removed by checkDistanceObstacle can be created again when it comes back into range.
    /// </summary>
    public virtual void generateObstacle()
    {
        if (((UnityEngine.Object)this.obstacle) == null && !System.Object.Equals(this.listObstacleDestruct[this.idObstacle], 1))
        {
            UnityEngine.Vector3 positionObstacle;
            positionObstacle = this.virtualObject.transform.position;
            // Keeps the marker's x and y but uses depth 1.
            positionObstacle.z = 1;
            this.obstacle = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.obstacles[this.idObstacle], positionObstacle, UnityEngine.Quaternion.identity)));
            // The clone takes the prefab's name in place of the name with (Clone) that Instantiate
            // gives it.
            this.obstacle.name = this.obstacles[this.idObstacle].name;
        }
    }
    
    /// <summary>
    /// Tracks the first obstacle within 250 of distanceTravelled: the marker goes to (obstacle
    /// distance minus distance) times gameSpeedRatio, for example (1000 - 900) * 10 = 1000 world
    /// units ahead, and the obstacle is created or moved to that x. If no obstacle is in range, any
    /// live obstacle is destroyed and idComingObject becomes -1.
    /// </summary>
    public virtual void checkDistanceObstacle()
    {
        Int32 i;
        i = 0;
        while (i < this.distObstacles.Length)
        {
            // Both halves use strict comparisons, so a distance exactly equal to distObstacles[i]
            // does not match index i.
            if ((this.distanceTravelled > (this.distObstacles[i] - 250) && this.distanceTravelled < this.distObstacles[i]) || (this.distanceTravelled < (this.distObstacles[i] + 250) && this.distanceTravelled > this.distObstacles[i]))
            {
                this.idComingObject = i;
                this.idObstacle = i;
                this.obstaclePos = (Int32)(this.distObstacles[this.idObstacle]);
                UnityEngine.Vector3 virtualPosition = this.virtualObject.transform.position;
                virtualPosition.x = ((Single)(((this.obstaclePos - this.distanceTravelled) * this.gameSpeedRatio)));
                this.virtualObject.transform.position = virtualPosition;
                this.generateObstacle();
                if (this.obstacle != ((UnityEngine.GameObject)(null)))
                {
                    UnityEngine.Vector3 obstaclePosition = this.obstacle.transform.position;
                    obstaclePosition.x = this.virtualObject.transform.position.x;
                    this.obstacle.transform.position = obstaclePosition;
                }
                // Returning here keeps the first match, so where windows overlap the lower index
                // wins.
                return;
            }
            i++;
        }
        if (this.obstacle != ((UnityEngine.GameObject)(null)))
        {
            UnityEngine.Object.Destroy(((UnityEngine.Object)(this.obstacle)));
        }
        this.idComingObject = -1;
    }
    
    /// <summary>
    /// Fades the pointer in when an obstacle is in range and not destroyed, and fades it out when
    /// none is in range or the tracked one is destroyed; while it is visible, it aims at the
    /// marker.
    /// </summary>
    public virtual void cibleurLookAt()
    {
        if (((UnityEngine.Object)this.virtualObject) != null)
        {
            // The visibility flag guards both fades, so each starts once per change and not on
            // every frame.
            if (!this.cibleurIsVisible && this.idComingObject != -1 && !System.Object.Equals(this.listObstacleDestruct[this.idComingObject], 1))
            {
                UnityEngine.Vector3 cibleurPosition = this.objectCibleur.transform.localPosition;
                cibleurPosition.x = 0;
                this.objectCibleur.transform.localPosition = cibleurPosition;
                // The texture index follows idComingObject, so cibleObstacles is read at the same
                // index as distObstacles.
                this.cibleOb.GetComponent<UnityEngine.Renderer>().material.mainTexture = ((UnityEngine.Texture)(this.cibleObstacles[this.idComingObject]));
                System.Object[] showArgs;
                showArgs = new System.Object[6]{"alpha", 1, "easeType", "linear", "time", 0.3f};
                iTween.FadeTo(this.objectCibleur, iTween.Hash(showArgs));
                this.cibleurIsVisible = true;
            }
            else
            {
                if ((this.cibleurIsVisible && this.idComingObject == -1) || (this.idComingObject != -1 && System.Object.Equals(this.listObstacleDestruct[this.idComingObject], 1) && this.cibleurIsVisible))
                {
                    System.Object[] hideArgs;
                    hideArgs = new System.Object[6]{"alpha", ((Single)(0)), "easeType", "linear", "time", 0.2f};
                    iTween.FadeTo(this.objectCibleur, iTween.Hash(hideArgs));
                    this.cibleurIsVisible = false;
                }
            }
            // LookAt aims the pointer, then the y and z Euler angles are forced to 90 when the
            // marker is more than 15 units to the right and to 270 otherwise.
            if (this.cibleurIsVisible)
            {
                this.cibleur.transform.LookAt(this.virtualObject.transform);
                UnityEngine.Vector3 cibleurAngles;
                if (((Single)(this.virtualObject.transform.position.x)) > 15)
                {
                    cibleurAngles = this.cibleur.transform.eulerAngles;
                    cibleurAngles.y = 90;
                    this.cibleur.transform.eulerAngles = cibleurAngles;
                    cibleurAngles = this.cibleur.transform.eulerAngles;
                    cibleurAngles.z = 90;
                    this.cibleur.transform.eulerAngles = cibleurAngles;
                }
                else
                {
                    cibleurAngles = this.cibleur.transform.eulerAngles;
                    cibleurAngles.y = 270;
                    this.cibleur.transform.eulerAngles = cibleurAngles;
                    cibleurAngles = this.cibleur.transform.eulerAngles;
                    cibleurAngles.z = 270;
                    this.cibleur.transform.eulerAngles = cibleurAngles;
                }
            }
        }
    }

    /// <summary>
    /// Ground layer plus per-frame bookkeeping. With blocWidth 100 and speed 2, a current tile at 0
    /// spawns a next tile at 100. The frame after current passes 0, the two swap, so current
    /// becomes the right tile. When that one passes 0 they swap back, and once the left tile is
    /// past -100 it is destroyed, the right one is promoted, and a new next tile is spawned.
    /// </summary>
    public virtual void buildLevel()
    {
        if (this.currentBloc)
        {
            if (((Single)(this.currentBloc.transform.position.x)) < (this.blocWidth / 2) && ((UnityEngine.Object)((UnityEngine.Object)(this.nextBloc))) == null && this.gameSpeed > 0)
            {
                this.nbCreatedBloc += 1;
                // Distance to the end of the newest tile; for example 5 tiles of 200 at ratio 10
                // gives 100.
                this.currentBlocDist = ((Int32)(((this.nbCreatedBloc * this.blocWidth) / this.gameSpeedRatio)));
                // Before flotteDistance a random tile is used and may carry a fuel can; afterwards
                // every new tile is the emptyGround prefab from Resources, with no can.
                if (this.distanceTravelled < this.flotteDistance)
                {
                    this.nextBloc = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.getRandomBloc(), new UnityEngine.Vector3(this.currentBloc.transform.position.x + this.blocWidth, 0, 0), UnityEngine.Quaternion.identity)));
                    if (this.dropBidon())
                    {
                        UnityEngine.GameObject bidon;
                        // The can lands 10 up to bkgWidth - 11 units past the new tile's left
                        // edge, at height 4 or 5 because integer Range excludes the upper bound,
                        // at z -0.1; parenting it to the tile makes it scroll and be destroyed
                        // with that tile.
                        bidon = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.bidonFuel, new UnityEngine.Vector3(this.currentBloc.transform.position.x + (this.blocWidth + UnityEngine.Random.Range(10, (this.bkgWidth - 10))), UnityEngine.Random.Range(4, 6), -0.1f), UnityEngine.Quaternion.identity)));
                        bidon.transform.parent = this.nextBloc.transform;
                        bidon.name = "bidon";
                    }
                }
                else
                {
                    this.nextBloc = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(((UnityEngine.GameObject)(UnityEngine.Resources.Load("Prefabs/bloc/emptyGround", typeof(UnityEngine.GameObject)))), new UnityEngine.Vector3(this.currentBloc.transform.position.x + this.blocWidth, 0, 0), UnityEngine.Quaternion.identity)));
                }
                this.nextBloc.transform.parent = this.transform;
                this.nextBloc.name = "nBloc";
            }
            else
            {
                if (((Single)(this.currentBloc.transform.position.x)) > 0 && ((UnityEngine.Object)((UnityEngine.Object)(this.nextBloc))) == null && this.gameSpeed < 0)
                {
                    // Moving backward lowers the tile count and spawns the next tile to the left.
                    this.nbCreatedBloc -= 1;
                    this.currentBlocDist = ((Int32)(((this.nbCreatedBloc * this.blocWidth) / this.gameSpeedRatio)));
                    if (this.distanceTravelled < this.flotteDistance)
                    {
                        this.nextBloc = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.getRandomBloc(), new UnityEngine.Vector3(this.currentBloc.transform.position.x - this.blocWidth, 0, 0), UnityEngine.Quaternion.identity)));
                        if (this.dropBidon())
                        {
                            UnityEngine.GameObject bidon;
                            bidon = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.bidonFuel, new UnityEngine.Vector3(this.currentBloc.transform.position.x - (this.bkgWidth + UnityEngine.Random.Range(10, (this.bkgWidth - 10))), UnityEngine.Random.Range(4, 6), -0.1f), UnityEngine.Quaternion.identity)));
                            bidon.transform.parent = this.nextBloc.transform;
                            bidon.name = "bidon";
                        }
                    }
                    else
                    {
                        this.nextBloc = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(((UnityEngine.GameObject)(UnityEngine.Resources.Load("Prefabs/bloc/emptyGround", typeof(UnityEngine.GameObject)))), new UnityEngine.Vector3(this.currentBloc.transform.position.x - this.blocWidth, 0, 0), UnityEngine.Quaternion.identity)));
                    }
                    this.nextBloc.transform.parent = this.transform;
                    this.nextBloc.name = "nBloc";
                }
            }
            // Unlike the background layers, these checks also require a next tile, so current is
            // never replaced by null.
            if (((Single)(this.currentBloc.transform.position.x)) < (-(this.blocWidth)) && ((UnityEngine.Object)((UnityEngine.Object)(this.nextBloc))) != null && this.gameSpeed > 0)
            {
                UnityEngine.Object.Destroy(((UnityEngine.Object)(this.currentBloc)));
                this.currentBloc = this.nextBloc;
                this.currentBloc.name = "cBloc";
                this.nextBloc = ((UnityEngine.GameObject)(null));
            }
            else
            {
                if (((Single)(this.currentBloc.transform.position.x)) > this.blocWidth && ((UnityEngine.Object)((UnityEngine.Object)(this.nextBloc))) != null && this.gameSpeed < 0)
                {
                    UnityEngine.Object.Destroy(((UnityEngine.Object)(this.currentBloc)));
                    this.currentBloc = this.nextBloc;
                    this.currentBloc.name = "cBloc";
                    this.nextBloc = ((UnityEngine.GameObject)(null));
                }
                else
                {
                    if (((Single)(this.currentBloc.transform.position.x)) > 0 && ((UnityEngine.Object)((UnityEngine.Object)(this.nextBloc))) != null && this.gameSpeed < 0)
                    {
                        this.currentBloc = this.nextBloc;
                        this.nextBloc = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("cBloc")))));
                        this.nextBloc.name = "nBloc";
                        this.currentBloc.name = "cBloc";
                    }
                    else
                    {
                        if (((Single)(this.currentBloc.transform.position.x)) < 0 && ((UnityEngine.Object)((UnityEngine.Object)(this.nextBloc))) != null && this.gameSpeed > 0)
                        {
                            this.currentBloc = this.nextBloc;
                            this.nextBloc = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find(((System.String)("cBloc")))));
                            this.nextBloc.name = "nBloc";
                            this.currentBloc.name = "cBloc";
                        }
                    }
                }
            }
        }
        if (((UnityEngine.Object)((UnityEngine.Object)(this.currentBloc))))
        {
            UnityEngine.Vector3 currentPosition = this.currentBloc.transform.position;
            currentPosition.x = this.currentBloc.transform.position.x - this.gameSpeed;
            this.currentBloc.transform.position = currentPosition;
        }
        if (((UnityEngine.Object)((UnityEngine.Object)(this.nextBloc))))
        {
            UnityEngine.Vector3 nextPosition = this.nextBloc.transform.position;
            nextPosition.x = this.nextBloc.transform.position.x - this.gameSpeed;
            this.nextBloc.transform.position = nextPosition;
        }
        // Distance grows by gameSpeed / gameSpeedRatio, for example 3 / 10 = 0.3 per call, and
        // falls when speed is negative; the marker moves with the ground so it stays at the
        // obstacle's world x.
        this.distanceTravelled += ((this.gameSpeed / this.gameSpeedRatio));
        if (((UnityEngine.Object)this.virtualObject) != null)
        {
            UnityEngine.Vector3 virtualPosition = this.virtualObject.transform.position;
            virtualPosition.x = this.virtualObject.transform.position.x - this.gameSpeed;
            this.virtualObject.transform.position = virtualPosition;
        }
        // Runs after distance is updated, so the marker and obstacle use this frame's distance.
        this.checkDistanceObstacle();
        Int32 distObst;
        // Remaining distance to the tracked obstacle, truncated toward zero; the label shows its
        // absolute value, so it counts back up after the obstacle is passed.
        distObst = (Int32)((this.obstaclePos - this.distanceTravelled));
        UnityEngine.Vector3 flagPosition = this.flag.transform.position;
        // The flag's x is recomputed each call as (myDistance - distance) times gameSpeedRatio, so
        // it stays in step with the scrolled ground.
        flagPosition.x = ((this.myDistance - this.distanceTravelled) * this.gameSpeedRatio);
        this.flag.transform.position = flagPosition;
        Int32 i;
        i = 0;
        // Balloon i is placed like the flag, at its stored distance plus 7 read under the string
        // key for i, and one unit above the sprite's height.
        while (i < this.arBallonFB.length)
        {
            UnityEngine.GameObject ballonFBObject;
            ballonFBObject = ((UnityEngine.GameObject)(this.arBallonFB[i]));
            Int32 currentDist;
            currentDist = ((Int32)(this.arPublicUserFacebook[i + ""]));
            UnityEngine.Vector3 ballonPosition = ballonFBObject.transform.position;
            ballonPosition.x = ((currentDist + 7 - this.distanceTravelled) * this.gameSpeedRatio);
            ballonFBObject.transform.position = ballonPosition;
            ballonPosition = ballonFBObject.transform.position;
            ballonPosition.y = this.obSprite.transform.position.y + 1;
            ballonFBObject.transform.position = ballonPosition;
            i++;
        }
        // Runs after checkDistanceObstacle so that the pointer reacts to this frame's
        // idComingObject.
        this.cibleurLookAt();
        if (this.cibleurIsVisible)
        {
            this.textDistancer.text = (System.Math.Abs(distObst) + " M");
        }
        // Fifteen units past flotteDistance the shadow is moved to y -100; the y > -5 test makes
        // this happen only once.
        if (this.distanceTravelled > (this.flotteDistance + 15))
        {
            if (this.ombre.position.y > -5)
            {
                UnityEngine.Vector3 ombrePosition = this.ombre.position;
                ombrePosition.y = -100;
                this.ombre.position = ombrePosition;
            }
        }
        // Past flotteDistance the sol object scrolls with the ground and is destroyed once it is a
        // full tile width past the origin; Unity's null comparison then skips it.
        if (((UnityEngine.Object)((UnityEngine.Object)(this.sol))) != null && this.distanceTravelled > this.flotteDistance)
        {
            UnityEngine.Vector3 solPosition = this.sol.transform.position;
            solPosition.x = this.sol.transform.position.x - this.gameSpeed;
            this.sol.transform.position = solPosition;
            if (this.sol.transform.position.x < (-(this.blocWidth)))
            {
                UnityEngine.Object.Destroy(((UnityEngine.Object)(this.sol)));
            }
        }
        this.speedometer();
    }
    
    /// <summary>
    /// Picks a music band from the sprite's speed, taken as velocity magnitude times 3 and
    /// truncated, so 40 gives 120 and band 1. Below 90 is band 0, 90 to 149 is band 1, and 150 and
    /// up is band 2, which also turns the speed effect on. Messages go out only when the band
    /// changes; idMusic starts at 0, so nothing is sent until the speed first reaches 90.
    /// </summary>
    public virtual void speedometer()
    {
        Int32 vitesse;
        vitesse = ((Int32)((this.sprite.GetComponent<UnityEngine.Rigidbody>().velocity.magnitude * 3)));
        if (vitesse < 90 && this.idMusic != 0)
        {
            this.idMusic = 0;
            this.musicPlayer.SendMessage("changeMusic", this.idMusic);
            this.speedEffect.SendMessage("effect", false);
        }
        else
        {
            if (vitesse >= 90 && vitesse < 150 && this.idMusic != 1)
            {
                this.idMusic = 1;
                this.musicPlayer.SendMessage("changeMusic", this.idMusic);
                this.speedEffect.SendMessage("effect", false);
            }
            else
            {
                if (vitesse >= 150 && this.idMusic != 2)
                {
                    this.idMusic = 2;
                    this.musicPlayer.SendMessage("changeMusic", this.idMusic);
                    this.speedEffect.SendMessage("effect", true);
                }
            }
        }
    }
    
    /// <summary>
    /// Sets the public stop flag, which play clears.
    /// </summary>
    public virtual void stopAll()
    {
        this.stop = true;
    }
    
    public virtual void play()
    {
        this.stop = false;
    }
    
    /// <summary>
    /// Picks a random ground prefab and rerolls while the pick equals lastRandom, as long as there
    /// is more than one choice. Because lastRandom is shared by all four pickers, the excluded
    /// index is whichever one any pool picked last.
    /// </summary>
    public virtual UnityEngine.GameObject getRandomBloc()
    {
        Int32 rnd;
        rnd = ((Int32)(UnityEngine.Random.Range(0, this.bloc.Length)));
        while (rnd == this.lastRandom && this.bloc.Length > 1)
        {
            rnd = ((Int32)(UnityEngine.Random.Range(0, this.bloc.Length)));
        }
        this.lastRandom = rnd;
        return ((UnityEngine.GameObject)(this.bloc[rnd]));
    }
    
    /// <summary>
    /// Same rule for the near background pool, using the shared lastRandom.
    /// </summary>
    public virtual UnityEngine.GameObject getRandomBkg()
    {
        Int32 rnd;
        rnd = ((Int32)(UnityEngine.Random.Range(0, this.background.Length)));
        while (rnd == this.lastRandom && this.background.Length > 1)
        {
            rnd = ((Int32)(UnityEngine.Random.Range(0, this.background.Length)));
        }
        this.lastRandom = rnd;
        return ((UnityEngine.GameObject)(this.background[rnd]));
    }
    
    /// <summary>
    /// Same rule for the mountain pool, using the shared lastRandom.
    /// </summary>
    public virtual UnityEngine.GameObject getRandomBkgM()
    {
        Int32 rnd;
        rnd = ((Int32)(UnityEngine.Random.Range(0, this.backgroundM.Length)));
        while (rnd == this.lastRandom && this.backgroundM.Length > 1)
        {
            rnd = ((Int32)(UnityEngine.Random.Range(0, this.backgroundM.Length)));
        }
        this.lastRandom = rnd;
        return ((UnityEngine.GameObject)(this.backgroundM[rnd]));
    }
    
    /// <summary>
    /// Same rule for the cloud pool, using the shared lastRandom.
    /// </summary>
    public virtual UnityEngine.GameObject getRandomBkgN()
    {
        Int32 rnd;
        rnd = ((Int32)(UnityEngine.Random.Range(0, this.backgroundN.Length)));
        while (rnd == this.lastRandom && this.backgroundN.Length > 1)
        {
            rnd = ((Int32)(UnityEngine.Random.Range(0, this.backgroundN.Length)));
        }
        this.lastRandom = rnd;
        return ((UnityEngine.GameObject)(this.backgroundN[rnd]));
    }
}
