/// <summary>
/// The game's social pages and friend invites. The addresses are placeholders on example
/// domains, in the form SocialEvent uses.
/// </summary>
public static class SocialInvitesController
{
    public const string TwitterURL = "https://microblog.example/examplegame";
    public const string InstagramURL = "https://photos.example/examplegame";
    public const string FacebookURL = "https://social.example/examplegame";
    public const string DiscordURL = "https://chat.example/examplegame";
    public const string RedditURL = "https://forum.example/r/examplegame";
    public const string DoggoURL = "https://store.example/app/doggo";
    public const string CoffeeCrazeURL = "https://store.example/app/coffeecraze";
    public const string MergeCrafterURL = "https://store.example/app/mergecrafter";
    public const string MergeCrafterSteamURL = "https://steam.example/app/mergecrafter";
    public const string NimrodsSteamURL = "https://steam.example/app/nimrods";
    public const string MeatloafGiveawayURL = "https://giveaway.example/meatloaf";
    public const string FriendInviteURL = "https://invite.example/examplegame";

    /// <summary>Opens the page that invites the player's friends to the game.</summary>
    public static void ShowFriendInvite()
    {
        URLController.OpenURL(FriendInviteURL);
    }
}
