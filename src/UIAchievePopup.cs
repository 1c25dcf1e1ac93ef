/*
 * Asks the player whether to sign in for achievements. Either answer records that the popup was
 * answered; yes starts the sign-in view, and no also turns achievement auth off.
 */
using UnityEngine;

public class UIAchievePopup : UIScreenManager.UIScreen
{
    public I2.Loc.LocalizationParamsManager bodyLocParams;

    private const string PLATFORM_KEY = "PLATFORM";
    
    void Awake()
	{
	    if ( bodyLocParams != null )
	    {
		    string platform = "platform";
		    bodyLocParams.SetParameterValue( PLATFORM_KEY, platform, true );
	    }

	}

    public void OnYes() 
    {
        GameData.AchievementPopUpReply = true;

        Achievements.View( Achievements.WorkerTask.SignIn );

        RemoveSelf();
    }

    public void OnNo()
    {
        GameData.UserAchievementAuth = false;
        GameData.AchievementPopUpReply = true;

        RemoveSelf();
    }
}
