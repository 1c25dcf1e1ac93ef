/*
 * Shows or hides a button's outline highlight and, when hasEliteSprites is set and the
 * subscription UI is shown, puts eliteSprite on both the button and outline images. Start
 * subscribes to subscription status changes only when hasEliteSprites is set, and each change
 * reapplies the current highlight with the new sprite choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDButtonHighlight : MonoBehaviour
{
    public Image buttonImage;
    public Image outlineImage;

    public bool hasEliteSprites;
    public Sprite eliteSprite;

    public bool HighlightOn = false;

    bool UseEliteSprites = false;

    public GameObject outlineRoot;

    void Start()
    {
        if(hasEliteSprites)
        {
            SubscriptionIAPController.OnSubStatusChanged += UpdateEliteSpriteStatus;
        }
    }

    public void SetHighlight(bool turnOn)
    {
        // Acts only on a real change of state; repeating the current value does nothing.
        if(turnOn && !HighlightOn)
        {
            outlineRoot.SetActive(turnOn);

            if(UseEliteSprites)
            {
                buttonImage.sprite = eliteSprite;
                outlineImage.sprite = eliteSprite;
            }
            HighlightOn = true;

        } else if(!turnOn && HighlightOn)
        { 
            if(UseEliteSprites)
            {
                buttonImage.sprite = eliteSprite;
                outlineImage.sprite = eliteSprite;
            }
            outlineRoot.SetActive(turnOn);
            HighlightOn = false;
        }
    }

    public void UpdateEliteSpriteStatus(){
				
        if(hasEliteSprites && SubscriptionIAPController.ShowSubscribedUI)
        {
            UseEliteSprites = true;
        } else {
            UseEliteSprites = false;
        }

        // Flipping HighlightOn and then requesting the opposite makes SetHighlight see a change
        // back to the original state, so it reapplies that state's outline and sprites without
        // changing it.
        HighlightOn = !HighlightOn;
        SetHighlight(!HighlightOn);
	}	
}
