/// <summary>
/// Lists emoji names in lowercase, numbered from 0 in declaration order. ToString returns the
/// lowercase name as written, pickaxe is the default, and reordering changes every later member's
/// integer value.
/// </summary>
public enum Emoji { pickaxe, crossedfingers, hourglass, think, shrugm, shrugf, clock, fear, fearscream, free, party, gift, package, hundred, okay, bicep, fourclock, clover, scroll, magicball, magem, magef, snowman, snowflake, crown, hearta, heartb, heartpurple, moneyface, moneybag, gem, sunglasses, potato, fire, worldmap, arrowup, trophy, bomb, skull, skullbones, fireworks, sparkler, alienmon, lightbulb, dice, medal, medalmilitary, medal1, medal2, medal3, collision, shield, monocle, zap, fastforward, endarrow }
