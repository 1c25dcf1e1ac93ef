/*
 * Plays a potion's drink sequence. When the intro animation reports completion, a drink sound
 * plays. One second later a crit sound plays and the full bottle is swapped for the empty one, and
 * the object is destroyed five seconds after that swap.
 */
using UnityEngine;
using System.Collections;

public class Potion : MonoBehaviour
{

    public AudioClip InitialDrinkSound;
    public Transform EmptyBottle;
    public Transform FullBottle;

    void DrinkPotion()
    {
        AudioManager.Play(InitialDrinkSound, 0.3f);

        StartCoroutine(ThrowPotion());

    }

    IEnumerator ThrowPotion()
    {

        yield return new WaitForSeconds(1f);

        AudioManager.Play(ResourceManager.AudioLabel.CritActivate, 0.25f);

        EmptyBottle.gameObject.SetActive(true);
        FullBottle.gameObject.SetActive(false);

        Destroy(this.gameObject, 5f);
        yield break;

    }

    public void IntroAnimationComplete ()
    {
        DrinkPotion();
    }

}
