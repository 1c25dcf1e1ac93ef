/*
 * Lists the boss kinds in declaration order. Bunny is 0 and the default, so inserting members
 * shifts later values.
 */
using System;

[Serializable]
public enum BossType { Bunny, Witch, Meatloaf, Riptide, QPID, BoleMole, GORG, Doggo, Paper, Chronos, Sono, BdayMeatloaf, SpookyWitch, FrankPie, QPIDHeart, RipTideLucky, DoggoSnow, PaperScroll, Rabbit }
