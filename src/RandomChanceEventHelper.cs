/*
 * Fires a UnityEvent only when a roll through ResourceManager.RollForChance succeeds.
 */
using UnityEngine;
using UnityEngine.Events;

public class RandomChanceEventHelper : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent EventToFire;
    public double ChanceToFireEvent = 1;

    public void RollChanceToFireEvent()
    {
        // ChanceToFireEvent goes to RollForChance unchanged.
        if(ResourceManager.RollForChance(ChanceToFireEvent))
        {
            EventToFire.Invoke();
        }
    }
}
