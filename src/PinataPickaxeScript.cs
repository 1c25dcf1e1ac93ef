/*
 * Counts pickaxe hits on a pinata and raises each of three events on the hit that first pushes the
 * count past that event's requirement.
 */
using UnityEngine;
using UnityEngine.Events;

public class PinataPickaxeScript : MonoBehaviour
{
    public UnityEvent pinataHit1;
    public UnityEvent pinataHit2;
    public UnityEvent pinataHit3;

    public int Level1Requirement;
    public int Level2Requirements;
    public int Level3Requirement;

    int currentHits;
    int lastHitCount;

    public void HitPinataPickaxe()
    {
        lastHitCount = currentHits;
        currentHits++;

        // With Level1Requirement set to 3, the event fires only on the fourth hit (3 to 4); it can
        // fire again only after ResetPinataHitCounts.
        if(lastHitCount <= Level1Requirement && currentHits > Level1Requirement)
        {
            pinataHit1.Invoke();
        }
        if (lastHitCount <= Level2Requirements && currentHits > Level2Requirements)
        {
            pinataHit2.Invoke();
        }
        if (lastHitCount <= Level3Requirement && currentHits > Level3Requirement)
        {
            pinataHit3.Invoke();
        }
    }

    public void ResetPinataHitCounts()
    {
        currentHits = 0;
    }
}
