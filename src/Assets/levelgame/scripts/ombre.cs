using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class ombre : MonoBehaviour
{
    private SpriteScript scSprite;
    private GameObject sprite;

    public virtual void Start()
    {
        this.sprite = global::UnityEngine.GameObject.Find("Sprite");
        this.scSprite = (SpriteScript)this.sprite.GetComponent(typeof(SpriteScript));
        int normalizar_per_1 = 1;
        Vector3 normalizar_temp_1 = this.transform.position;
        normalizar_temp_1.z = normalizar_per_1;
        this.transform.position = normalizar_temp_1;
    }

    public virtual void FixedUpdate()
    {
        if (this.scSprite.fly)
        {
            float distance = 10 - this.sprite.transform.position.y;
            if (!(distance <= 0))
            {
                if (!(distance / 10 <= 1))
                {
                    distance = 10;
                }
                float nScale = distance / 10;
                float normalizar_per_0 = nScale;
                Vector3 normalizar_temp_0 = this.transform.localScale;
                normalizar_temp_0.y = normalizar_per_0;
                this.transform.localScale = normalizar_temp_0;
                float normalizar_per_1 = nScale;
                Vector3 normalizar_temp_1 = this.transform.localScale;
                normalizar_temp_1.x = normalizar_per_1;
                this.transform.localScale = normalizar_temp_1;
            }
        }
        else
        {
            int defaultScale = 1;
            int normalizar_per_2 = defaultScale;
            Vector3 normalizar_temp_2 = this.transform.localScale;
            normalizar_temp_2.y = normalizar_per_2;
            this.transform.localScale = normalizar_temp_2;
            int normalizar_per_3 = defaultScale;
            Vector3 normalizar_temp_3 = this.transform.localScale;
            normalizar_temp_3.x = normalizar_per_3;
            this.transform.localScale = normalizar_temp_3;
        }
    }

    public ombre()
    {
    }
}
