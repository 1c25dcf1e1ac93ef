/// <summary>
/// Lists the conditional call-to-action kinds, numbered from 0 in declaration order. SocialTwitter
/// is the default, and appending new members at the end keeps existing values stable.
/// </summary>
public enum ConditionalCTA
{
    SocialTwitter,
    SocialInstagram,
    SocialFacebook,
    SocialDiscord,
    SocialReddit,
    InviteFriend,
    SocialDoggo,
    InviteFriendsPickaxe,
    SpecialOfferNew,
    SocialCoffeeCraze,
    SocialMergeCrafter,
    SocialMergeCrafterPreReg,
    EmailLink,
    SocialMergeCrafterWishlist,
    SocialMergeCrafterSteamReview,
    SocialNimrodsWishlist,
    MeatloafGiveaway
}
