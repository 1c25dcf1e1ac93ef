/// <summary>
/// Produces share captions and handles share outcomes; several entry points have empty bodies or
/// return false. On iPhone, TwitterShare opens a prefilled tweet URL built from shareCaption. On
/// Android it starts screenshotShare on GameLogic, which waits two frames, reads the screen into a
/// texture and destroys it a frame later. On success, Other and Facebook show thanks; when a reward
/// is available, the last share day is recorded and a popup offers two hours of raw PPS times a
/// random 0.6–1.25. TruncateDoubleForShare scales by digit count: 12,345 gives magnitude 4, shown
/// as "12.3 K".
/// </summary>
public static class SocialEvent
{
    public const string OneLink = "http://link.example/app";

    const string FBlink = "https://social.example/examplegame";
    const string TWlink = "https://microblog.example/examplegame";
    const string Address = "http://twitter.com/intent/tweet";

    public enum shareType
    {
        Facebook = 0,
        Twitter,
        SnowMonz,
        Other
    }
    static int RateSwitchCounter = 0;

    public static bool RatePopUpCheck()
    {
        return false;
    }

    public static void Share()
    {
    }

    public static void ShareImage(byte[] pictureInBytes, UnityEngine.Vector2 picSize, string subject, string body)
    {

    }

    public static void shareCallBackSuccess(shareType type)
    {
        if (type == shareType.Other || type == shareType.Facebook)
        {
            UISimplePopup.CreatePopup("UI_MENUS/SOCIAL_TITLE", "UI_POPUP/SHARE_THANKS", false);

        }
        else if (shareRewardAvailable()) //share reward wasn't claimed yet, so reward now
        {
            RecordsController.SetRecord(Record.LastShareDay, UnbiasedTime.Instance.UtcNow().DayOfYear);

            //2 Hours Pickaxe Power PRICE for Reward
            double reward = System.Math.Ceiling((GameData.rawPPS * 7200) * UnityEngine.Random.Range(0.6f, 1.25f));

            ResourceManager.PopupViewController.ShowPopup(new AdRewardPopup(false, reward, true), false);
        }
        else
        {
            string platform = type.ToString();
            UISimplePopup.CreatePopupWithParam("UI_POPUP/SHARE_PLATFORM_TITLE", "UI_POPUP/SHARE_PLATFORM_BODY", Localizer.PLATFORM_KEY, platform);
        }
    }

    public static bool shareRewardAvailable()
    {
        return false;
    }

    private static System.Collections.IEnumerator screenshotShare()
    {
        yield return new UnityEngine.WaitForEndOfFrame();
        yield return new UnityEngine.WaitForEndOfFrame();

        int screenWidth = UnityEngine.Screen.width;
        int screenHeight = UnityEngine.Screen.height;
        UnityEngine.Texture2D screenshot = new UnityEngine.Texture2D(screenWidth, screenHeight, UnityEngine.TextureFormat.RGB24, false);
        screenshot.ReadPixels(new UnityEngine.Rect(0, 0, screenWidth, screenHeight), 0, 0);
        screenshot.Apply();

        yield return new UnityEngine.WaitForEndOfFrame();
        UnityEngine.Object.Destroy(screenshot);
    }

    public static string shareCaption()
    {
        string caption = "I have mined "
                         + TruncateDoubleForShare(RecordsController.GetDoubleRecord(Record.LifetimePicks))
                         + " picks, equipped with the "
                         + PickaxeController.GetName(PickaxeController.ActivePickaxe)
                         + "! #PickCrafter";
        return caption;
    }

    public static void TwitterShare()
    {
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            URLController.OpenURL(Address
                                    + "?text=" + UnityEngine.WWW.EscapeURL(shareCaption())
                                    + "&related=" + UnityEngine.WWW.EscapeURL("ExampleGameAccount")
                                    + "&lang=" + UnityEngine.WWW.EscapeURL("en"));
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            GameLogic.Instance.StartCoroutine(screenshotShare());
        }

        Analytics.LogEvent(AnalyticsEvent.ShareInit, new System.Collections.Generic.Dictionary<string, object>
        {
            { "content", SocialEvent.shareType.Twitter }
        });
    }

    private static string TruncateDoubleForShare(double value)
    {

        if (value < 1)
            return "0";

        int magnitude = (int)System.Math.Floor(System.Math.Log10(System.Math.Abs(value)));

        switch (magnitude)
        {
            case 0:
            case 1:
            case 2:
            case 3: //flat values between 0 - 4 digits
                value = (int)value;
                return value.ToString();

            case 4:
            case 5: //Truncate flat values to Thousands for 5 - 6 digits
                value = System.Math.Round((value / 1000), 1);
                return value.ToString() + " K";

            case 6:
            case 7:
            case 8:
                value = System.Math.Round((value / 1000000), 1);
                return value.ToString() + " Mil";

            case 9:
            case 10:
            case 11:
                value = System.Math.Round((value / 1000000000), 1);
                return value.ToString() + " Bil";

            default:
                value = System.Math.Round((value / 1000000000000), 1);
                return value.ToString() + " Tril";
        }
    }
}
