/*
 * Spawns coins ahead of the sprite in a repeating loop: `isFlying` starts the `generateCoin`
 * coroutine, which ends by calling `reload`, then `launch`, which starts `generateCoin` again.
 * Each time `isFlying` runs while the sprite moves right, it starts another such loop. Each pass
 * spawns coins only when the sprite's horizontal speed is above 5. It places one to three coins in
 * two stacked rows, then waits a random 0.6 to 0.9 seconds before the next pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class moneyGenerator : MonoBehaviour
{
    public GameObject coin;

    private GameObject sprite;

    public virtual void Start()
    {
        this.sprite = global::UnityEngine.GameObject.Find("Sprite");
    }

    public virtual void isFlying(bool b)
    {
        // The bool argument is not read; only a positive x velocity of the sprite's Rigidbody
        // starts the loop.
        if (!(this.sprite.GetComponent<Rigidbody>().velocity.x <= 0))
        {
            StartCoroutine(this.generateCoin());
        }
    }

    public virtual IEnumerator generateCoin()
    {
        // At a horizontal speed of 5 or less nothing spawns, but the coroutine still waits and
        // schedules the next pass.
        if (!(this.sprite.GetComponent<Rigidbody>().velocity.x <= 5))
        {
            float positionYSprite = this.sprite.transform.position.y;
            // Sets the height floor to 15: a sprite at y 8 is treated as 15, so the row starts
            // somewhere in [5, 25].
            if (!(positionYSprite >= 15))
            {
                positionYSprite = 15;
            }
            float posYStart = UnityEngine.Random.Range((float)(positionYSprite - 10), (float)(positionYSprite + 10));
            // The integer overload excludes the upper bound, so this gives 1, 2 or 3 coins per
            // row.
            int nbCoins = UnityEngine.Random.Range(1, 4);
            int i = 0;
            while (i < nbCoins)
            {
                GameObject newCoin = UnityEngine.Object.Instantiate(this.coin, new Vector3(1000, 1000, 20), Quaternion.identity) as GameObject;
                // Coins sit 2 units apart from x 30, e.g. 30, 32, 34 for three, and are parented
                // to this generator.
                Vector3 newPosition = new Vector3((float)(30 + i * 2), posYStart, (float)0);
                newCoin.name = "coin";
                newCoin.transform.position = newPosition;
                newCoin.transform.parent = this.transform;
                i++;
            }
            int j = 0;
            while (j < nbCoins)
            {
                GameObject newCoin2 = UnityEngine.Object.Instantiate(this.coin, new Vector3(1000, 1000, 20), Quaternion.identity) as GameObject;
                // A second row with the same count and x positions, 1.3 units above the first.
                Vector3 newPosition2 = new Vector3((float)(30 + j * 2), posYStart + 1.3f, (float)0);
                newCoin2.name = "coin";
                newCoin2.transform.position = newPosition2;
                newCoin2.transform.parent = this.transform;
                j++;
            }
        }
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.6f, 0.9f));
        this.reload();
    }

    public virtual void reload()
    {
        this.launch();
    }

    public virtual void launch()
    {
        StartCoroutine(this.generateCoin());
    }

    public moneyGenerator()
    {
    }
}
