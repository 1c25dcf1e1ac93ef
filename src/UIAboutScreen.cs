/*
 * Fills the about text from a TextAsset, replacing placeholder tokens with the version, a build
 * description and the current year, and opens any link the player taps. Init runs once at the end
 * of the first frame after Start and again on every Show, so the text is rebuilt each time the
 * screen opens. Hide removes the screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fentetix;
using UnityEngine;
using TMPro;

public class UIAboutScreen : UIScreenManager.UIScreen
{
    public TextAsset textAsset;
    public TextMeshProUGUI mainText;

    void Start()
    {
        StartCoroutine(DelayInit());
    }

    public override void Show()
    {
        base.Show();
        Init();
    }
    public override void Hide()
    {
        base.Hide();
        RemoveSelf();
    }

    IEnumerator DelayInit()
    {
        // Defers Init to the end of the first frame instead of running it inside Start.
        yield return new WaitForEndOfFrame();

        Init();
    }

    private void Init()
    {
        const int fontSize = 14;
        
        string aboutText = textAsset.text;
        aboutText = aboutText.Replace("XversionstringX", "5.11.09");
        
        // The build line falls back to the platform build number when the data asset has none. The
        // commit, Unity and Xcode lines are appended, each on its own line, only when their values
        // are not blank.
        string buildString = "Build " +
                             (string.IsNullOrWhiteSpace( ScriptableSingleton<UCBDataSO>.Instance.BuildNumber ) ? 
                                  PlatformController.GetAppBuildNumber() : 
                                  ScriptableSingleton<UCBDataSO>.Instance.BuildNumber);
        
        if (!string.IsNullOrWhiteSpace( ScriptableSingleton<UCBDataSO>.Instance.CommitHashShort ))
        {
            buildString += $"\nCommit {ScriptableSingleton<UCBDataSO>.Instance.CommitHashShort}";
        }

        if ( !string.IsNullOrWhiteSpace( ScriptableSingleton<UCBDataSO>.Instance.unityBuildVersion ) )
        {
            buildString += $"\nUnity {ScriptableSingleton<UCBDataSO>.Instance.unityBuildVersion}";
        }

        if ( !string.IsNullOrWhiteSpace( ScriptableSingleton<UCBDataSO>.Instance.xcodeBuildVersion ) )
        {
            buildString += $"\nXCode {ScriptableSingleton<UCBDataSO>.Instance.xcodeBuildVersion}";
        }


        aboutText = aboutText.Replace( "XbuildstringX", buildString );

        // The year never goes below this floor. Server time is used once it is initialised;
        // otherwise the device's UTC clock is used.
        int currentYear = 2021;
        if ( PFServerTime.TimeInitalized )
        {
            currentYear = Math.Max( currentYear, PFServerTime.CurrentEstimatedServerDateTime.Year );
        }
        else
        {
            currentYear = Math.Max( currentYear, DateTime.UtcNow.Year );
        }
        aboutText = aboutText.Replace("XyearX", currentYear.ToString());

        mainText.fontSize = fontSize;
        mainText.text = aboutText;
    }
    
    public void OnClick()
    {
	    Vector3 mousePosition = Input.mousePosition;
	    // Finds the TextMeshPro link under the pointer as seen by the UI camera; -1 means no link
	    // was hit. The bounds check protects the link array before the link ID is opened as a URL.
	    int linkIndex = TMP_TextUtilities.FindIntersectingLink( mainText, mousePosition, UIMainCanvas.instance.uiCamera );
	    if ( linkIndex != -1 )
	    {
		    var linkInfos = mainText.textInfo.linkInfo;
		    if ( linkIndex >= 0 && linkIndex < linkInfos.Length )
		    {
			    TMP_LinkInfo linkInfo = mainText.textInfo.linkInfo[ linkIndex ];

			    var linkId = linkInfo.GetLinkID();
                
			    URLController.OpenURL ( linkId );
		    }
	    }
    }

    public void ContantUsAction()
    {
        URLController.OpenURL( GameData.SupportURL() );
    }
}
