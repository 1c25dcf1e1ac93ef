/*
 * A news entry with pages of content; it counts as expired only when hasExpirationTime is set and
 * server Unix time is past expirationTime.
 */
using System;
using System.Collections.Generic;


public class NewsMessage 
{
    [NonSerialized]
    public string id;
    public bool usePopup;
    public DateTime dateOfNewsItem;
    public long expirationTime;
    public bool hasExpirationTime;
    public List<NewsPageObject> content;

    public bool IsExpired()
    {
    return PFServerTime.PFUnixTime > expirationTime && hasExpirationTime;
    }
}
