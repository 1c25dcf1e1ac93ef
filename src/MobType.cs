/// <summary>
/// Lists mob kinds, numbered from 0 in declaration order. Creep is 0, so an unset MobType field
/// reads as Creep. Inserting or reordering members shifts the integer value of every later member,
/// so new kinds are best appended at the end.
/// </summary>
public enum MobType { Creep, CreepBunny, CreepAstronaut, CreepChest, Tumbleweed, Guardian, Starfish, Ocelot, Asteroid, GingerbreadMan, CreepWitch, Leaf, CreepTurkey, TurkeyMob, Potato, Discovery, GingerbreadAstronaut, IronCreep, GoldCreep, DiamondCreep, CreepQPIDMatch1, CreepQPIDMatch2, CreepQPIDMatch3, MeatloafCreep, MeatloafAstronautCreep, CreepToyTundra, CreepToyCave, CreepToyForest, CreepToyVolcano, CreepHeart, CreepHeartGolden, LuckyCreep, FentetixMob, VolcanoBat, ClockMob, CometMob, SquirrelDawn, SquirrelDusk, CoffeeMob, Martian, Enderman, VoidWalker, Bee, QueenBee, FancyCreep}
