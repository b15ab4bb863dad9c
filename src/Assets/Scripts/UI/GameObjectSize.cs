/*
 * Rescales this object horizontally in Awake so its width follows the main camera's aspect ratio
 * relative to a reference aspect, with mirror producing the negated, horizontally flipped scale.
 */
using System;

[Serializable]
public class GameObjectSize : UnityEngine.MonoBehaviour
{
    public float baseAspect;

    private float aspect;

    public bool mirror;

    public GameObjectSize()
    {
        baseAspect = 1.5f;
    }

    public virtual void Awake()
    {
        aspect = UnityEngine.Camera.main.aspect;
        // taille is the screen aspect as a percentage of baseAspect, for example 1.78 against 1.5
        // gives about 118.5, so perc becomes about 0.815, or -0.815 when mirrored.
        float taille = 100 / baseAspect * aspect;
        if (!mirror)
        {
            float perc = 1 - (taille - 100) / 100;
            {
                var cached1_1 = transform;
                var cached1_2 = cached1_1.localScale;
                var cached2_1 = perc;
                cached1_2.x = cached2_1;
                cached1_1.localScale = cached1_2;
            }
        }
        else
        {
            float perc = -1 + (taille - 100) / 100;
            {
                var cached3_1 = transform;
                var cached3_2 = cached3_1.localScale;
                var cached4_1 = perc;
                cached3_2.x = cached4_1;
                cached3_1.localScale = cached3_2;
            }
        }
    }

    public virtual void Main()
    {
    }
}
