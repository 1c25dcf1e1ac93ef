using System;
using UnityEngine;

/// <summary>The prestige effect shown after the pickaxe's spin; callback runs when it has played (duration seconds).</summary>
public class PrestigeEffectScript : MonoBehaviour
{
    public Action callback;
    public float duration = 2f;

    void Start()
    {
        Invoke("EffectComplete", duration);
    }

    void EffectComplete()
    {
        if (callback != null)
            callback();
        Destroy(gameObject);
    }
}
