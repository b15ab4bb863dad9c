/*
 * Moves an object left at a rate tied to the sprite's horizontal speed and destroys it once it
 * leaves the x range from -25 to 45. When `magnetGold` was set on the sprite's `SpriteScript` at
 * `Awake`, any object within `magnetDistance` (5) is instead pulled toward the sprite. `posX` and
 * `posY` track the current position so the pull starts from where the object is.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class objectMover : MonoBehaviour
{
    private GameObject sprite;
    private float speedBase;
    private SpriteScript main;
    private bool magnet;
    private float magnetDistance;
    private float posX;
    private float posY;

    public virtual void Awake()
    {
        this.sprite = global::UnityEngine.GameObject.Find("Sprite");
        this.main = (SpriteScript)this.sprite.GetComponent(typeof(SpriteScript));
        this.magnet = this.main.magnetGold;
    }

    public virtual void Update()
    {
        // Nothing moves while time is stopped (`timeScale` 0).
        if (!(Time.timeScale <= 0))
        {
            float distance = Mathf.Abs(Vector3.Distance(this.sprite.transform.position, this.transform.position));
            // Magnet pull applies only within 5 units and only if the magnet flag was on at
            // `Awake`; it is not re-read later.
            if (!(distance > this.magnetDistance) && this.magnet)
            {
                // Detaching keeps any parent's movement from fighting the pull toward the sprite.
                this.transform.parent = null;
                // Eases a share of the remaining gap each frame: y at rate 25 and x at rate 15, so
                // the object closes in vertically faster.
                this.posY = Mathf.Lerp(this.posY, this.sprite.transform.position.y, 25 * Time.deltaTime);
                this.posX = Mathf.Lerp(this.posX, this.sprite.transform.position.x, 15 * Time.deltaTime);
                Vector3 position = this.transform.position;
                position.x = this.posX;
                position.y = this.posY;
                this.transform.position = position;
            }
            else
            {
                // Displacement is per frame, not per second: at a sprite x velocity of 30 the
                // object shifts 0.5 units left each frame.
                this.transform.Translate(-Vector3.right * (this.sprite.GetComponent<Rigidbody>().velocity.x / 60));
                // Keeps the lerp start point current, so a later magnet pull begins from the real
                // position.
                this.posY = this.transform.position.y;
                this.posX = this.transform.position.x;
                // Objects stay alive only while x is within [-25, 45]; past either edge they are
                // destroyed.
                if (!(this.transform.position.x < -25))
                {
                    if (this.transform.position.x <= 45)
                    {
                        return;
                    }
                }
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }

    public objectMover()
    {
        this.magnetDistance = 5;
    }
}
