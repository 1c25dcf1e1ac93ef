using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An object that grows while it is raw; baking it stops the growth, raises OnBaked and removes it
/// after a moment.
/// </summary>
public class ExpandingObject : MonoBehaviour
{
    public float ExpandPerSecond = 0.1f;
    public float SecondsShownBaked = 1f;
    public UnityEvent OnBaked = new UnityEvent();

    public bool IsBaked { get; private set; }

    private void Update()
    {
        if (!IsBaked)
            transform.localScale += Vector3.one * (ExpandPerSecond * Time.deltaTime);
    }

    /// <summary>Bakes the object (once), then removes it.</summary>
    public IEnumerator ChangeToBaked()
    {
        if (IsBaked)
            yield break;
        IsBaked = true;
        OnBaked.Invoke();
        yield return new WaitForSeconds(SecondsShownBaked);
        Destroy(gameObject);
    }
}
