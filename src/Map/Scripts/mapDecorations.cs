/*
 * Animates the map's scenery with iTween: clouds that sway while on screen, clouds sent away and
 * brought back, a shark that swims off and returns, a shimmering sea, a rocking ocean and objects
 * that pop in. Most of these start looping ping-pong tweens and later reset the transform or
 * alpha, because iTween.Stop ends every tween on the object at once. nuageLeave works with nuage:
 * it removes that component for the trip and adds a fresh one afterwards.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class nuage : MonoBehaviour {
    private bool visible;
    private Vector3 initSize;
    private Texture2D myTexture;

    public nuage() {
    }

    public virtual void Awake() {
        // Kept so OnBecameInvisible can undo the shrink, since the ping-pong scale tween never
        // ends by itself.
        initSize = transform.localScale;
        myTexture = (Texture2D)GetComponent<Renderer>().material.mainTexture;
    }

    public virtual void OnBecameVisible() {
        float num = UnityEngine.Random.Range(3f, 5f);
        float num2 = UnityEngine.Random.Range(3f, 5f);
        float num3 = UnityEngine.Random.Range(0.1f, 0.3f);
        // Swings to 95% width and 90% height and back, e.g. a scale x of 2 moves between 2 and
        // 1.9; random times keep clouds out of step.
        iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x * 0.95f, "y", transform.localScale.y * 0.9f, "easeType", "easeInOutSine", "loopType", "pingPong", "time", num));
        iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x + num3, "easeType", "easeInOutSine", "loopType", "pingPong", "time", num2));
    }

    public virtual void OnBecameInvisible() {
        iTween.Stop(gameObject);
        transform.localScale = initSize;
    }
}

[Serializable]
public class nuageLeave : MonoBehaviour {
    public float xx;
    public float yy;
    public float time;
    private Vector3 initSize;
    private Vector3 initPos;

    public nuageLeave() {
    }

    public virtual void Awake() {
        initSize = transform.localScale;
        initPos = transform.localPosition;
    }

    public virtual IEnumerator initLeave() {
        // These locals hide the Awake fields, so the cloud returns to where it stood when this
        // trip began.
        Vector3 initSize = transform.localScale;
        Vector3 initPos = transform.localPosition;
        nuage component = (nuage)gameObject.GetComponent(typeof(nuage));
        // Removed so nuage's visibility callbacks cannot restart the sway mid-trip.
        UnityEngine.Object.Destroy(component);
        iTween.Stop(gameObject);
        iTween.MoveTo(gameObject, iTween.Hash("x", initPos.x + xx, "y", initPos.y + yy, "easeType", "easeInOutSine", "islocal", true, "time", time));
        // The extra 0.2 s lets the move finish before the snap back.
        yield return new WaitForSeconds(time + 0.2f);
        transform.localScale = initSize;
        transform.localPosition = initPos;
        // The new nuage resumes the sway, and its Awake takes the restored scale as its rest size.
        gameObject.AddComponent(typeof(nuage));
    }
}

[Serializable]
public class rendererOrNot : MonoBehaviour {
    private bool visible;

    public rendererOrNot() => visible = true;

    public virtual void FixedUpdate() {
        float num = Vector3.Distance(transform.position, UnityEngine.Camera.main.gameObject.transform.position);
        // Within 10 units of the main camera (10 itself included) the renderer shows; the flag
        // makes each branch fire only on crossing, e.g. going from 9 to 11 units hides it once.
        if (!(num > 10) && !visible) {
            GetComponent<Renderer>().enabled = true;
            visible = true;
        }
        else if (!(num <= 10) && visible) {
            GetComponent<Renderer>().enabled = false;
            visible = false;
        }
    }
}

[Serializable]
public class requin : MonoBehaviour {
    private Vector3 initPosition;
    public int direction;

    public requin() => direction = -1;

    public virtual void Start() {
        initPosition = transform.position;
        moveLeft();
    }

    public virtual void moveLeft() {
        gameObject.SendMessage("setAnimation", 0);
        // With direction -1 it goes one unit left and half a unit up in 3 to 5 s; reInit then
        // waits 5 to 8 s, resets and swims again, endlessly.
        iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x + direction, "y", transform.position.y + 0.5f, "easeType", "linear", "time", UnityEngine.Random.Range(3f, 5f), "oncomplete", "reInit"));
    }

    public virtual IEnumerator reInit() {
        yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 8f));
        transform.position = initPosition;
        moveLeft();
    }
}

[Serializable]
public class shinySea : MonoBehaviour {
    private bool visible;

    public shinySea() {
    }

    public virtual void Awake() {
    }

    public virtual void OnBecameVisible() {
        float num = UnityEngine.Random.Range(3f, 5f);
        float num2 = UnityEngine.Random.Range(0f, 1f);
        // Fades toward a random alpha in 0 to 1 and back; leaving view snaps it to opaque with a
        // zero-time fade.
        iTween.FadeTo(gameObject, iTween.Hash("alpha", num2, "easeType", "easeInOutSine", "loopType", "pingPong", "time", num));
    }

    public virtual void OnBecameInvisible() {
        iTween.Stop(gameObject);
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "easeType", "easeInOutSine", "time", 0));
    }
}

[Serializable]
public class soundBubbleBoat : MonoBehaviour {
    public AudioClip[] sonsBulle;

    public soundBubbleBoat() {
    }

    public virtual void playSound(int id) {
        // id must index sonsBulle; Play restarts the source with the new clip.
        GetComponent<AudioSource>().clip = sonsBulle[id];
        GetComponent<AudioSource>().Play();
    }
}

[Serializable]
public class yoyoOcean : MonoBehaviour {
    private Vector3 initRotation;

    public yoyoOcean() {
    }

    public virtual void Start() {
        initRotation = transform.localEulerAngles;
        iTween.RotateTo(gameObject, iTween.Hash("x", initRotation.x - 15, "easeType", "EaseInOutSine", "loopType", "pingPong", "islocal", true, "time", 5));
    }
}

[Serializable]
public class zoomInElastic : MonoBehaviour {
    private Vector3 size;

    public zoomInElastic() {
    }

    public virtual void Awake() {
        size = transform.localScale;
        // Shrunk almost to nothing before the first frame; Start, which runs after Awake, grows it
        // back to the saved size with an elastic overshoot.
        transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
    }

    public virtual void Start() => iTween.ScaleTo(gameObject, iTween.Hash("x", size.x, "y", size.y, "easeType", "easeOutElastic", "islocal", true, "time", 0.8f));
}
