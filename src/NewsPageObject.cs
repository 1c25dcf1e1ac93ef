/*
 * Holds per-language title, body and button text for a news entry, along with a remote image. Each
 * getter returns the text for the current localization language code. If that code is missing, it
 * falls back to whichever entry comes first in the dictionary's key enumeration.
 */
using System.Collections.Generic;
using System.Linq;

public struct NewsPageObject
{
    public Dictionary<string, string> title;
    public Dictionary<string, string> body;
    public RemoteImageObject image;
    public Dictionary<string, string> buttonText;

    public string GetTitleForCurrentLanguage()
    {
        string title = "";
        if (this.title.ContainsKey(I2.Loc.LocalizationManager.CurrentLanguageCode))
        {
            title = this.title[I2.Loc.LocalizationManager.CurrentLanguageCode];
        }
        else
        {
            // An empty dictionary makes index 0 throw here, and a null dictionary throws earlier
            // at ContainsKey.
            title = this.title[this.title.Keys.ToArray()[0]];
        }
        return title;
    }
    public string GetBodyForCurrentLanguage()
    {
        string body = "";
        if (this.body.ContainsKey(I2.Loc.LocalizationManager.CurrentLanguageCode))
        {
            body = this.body[I2.Loc.LocalizationManager.CurrentLanguageCode];
        }
        else
        {
            body = this.body[this.body.Keys.ToArray()[0]];
        }
        return body;
    }
    public string GetButtonTextForCurrentLanguage()
    {
        string buttonText = "";
        if (this.buttonText.ContainsKey(I2.Loc.LocalizationManager.CurrentLanguageCode))
        {
            buttonText = this.buttonText[I2.Loc.LocalizationManager.CurrentLanguageCode];
        }
        else
        {
            buttonText = this.buttonText[this.buttonText.Keys.ToArray()[0]];
        }
        return buttonText;
    }
}
