/*
 * Holds the game's tunable balance data as one serializable object: per-pickaxe blueprints,
 * per-biome block tables with spawn weights and health, biome unlock costs, and a long run of
 * scalar costs, timers, weights and caps, most mapped to short JSON keys. A static instance built
 * from these field defaults is live at start, and CheckLocalBalance or CheckCloudBalance can
 * replace it with a copy read from gb.json under GameData.StoragePath or returned by the
 * RetrieveGameBalance PlayFab cloud script. Both paths end in InitGameBalance. It accepts a copy
 * only if the "seed" hash stored in it matches one recomputed from its own serialized JSON and its
 * major version string equals the compiled one. It then swaps the copy in, refreshes the state of
 * the systems that read it, and raises OnGameBalanceRefreshed. An accepted cloud copy is rehashed
 * and written to gb.json, while a local copy is only loaded, and every read, write and hash goes
 * through the same Json.NET settings.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Threading;
using System.IO;
using Newtonsoft.Json;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;

using PlayFab.ClientModels;
using PlayFab.DataModels;
using static ItemCostTiers;

using static ItemCatalog;

//Model for Game Balance
public class GameBalance {
	/// <summary>
	/// The live balance every other system reads. It starts as the default instance made in the
	/// static constructor and is reassigned only inside InitGameBalance, after a candidate has
	/// passed the hash and version checks.
	/// </summary>
	public static GameBalance gameBalance;
	/// <summary>
	/// Compiled major version. InitGameBalance rejects any loaded copy whose
	/// GameBalanceVersionString differs from this exact string, so a cloud or file copy built for
	/// "45" is ignored by a build holding "46".
	/// </summary>
	public static string CurrentGameBalanceVersionString = "46";
	/// <summary>
	/// Compiled minor version. It is copied into each new instance and sent to the cloud script,
	/// but InitGameBalance never compares it, so a copy with a different minor number is still
	/// accepted.
	/// </summary>
	public static int CurrentGameBalanceMinorVersionNumber = 2;
	/// <summary>
	/// Raised with no arguments as the last step of a successful InitGameBalance, after the static
	/// field is swapped and every dependent cache and stat has been refreshed. A handler added
	/// after a load has finished will not see that load. The null-conditional call means no
	/// subscribers is fine.
	/// </summary>
	public static Action OnGameBalanceRefreshed;
	/// <summary>
	/// The single converter lets the anti-cheat ObscuredInt fields be written to and read from
	/// JSON, so the cost fields declared with that type survive a save, a load and the hash round
	/// trip.
	/// </summary>
	[NonSerialized]
	protected static JsonConverter[] jsonConverters = new JsonConverter[] { new ObscuredValueConverter() };
	/// <summary>
	/// Shared by deserialization, saving and hashing so all three see the same JSON shape.
	/// ObjectCreationHandling.Replace makes each dictionary, list, array or nested object read from
	/// JSON replace the default built by the field initializer instead of being filled into it. A
	/// cloud dictionary that lists three pickaxes therefore leaves exactly three, not three merged
	/// into the defaults, and a JSON BossRotationDefault list is not appended to the six defaults.
	/// A field whose key is absent keeps its initializer value.
	/// </summary>
	protected static JsonSerializerSettings jsonSettings = new JsonSerializerSettings() { ObjectCreationHandling = ObjectCreationHandling.Replace, Converters = jsonConverters };

	/// <summary>
	/// Static field initializers run before this body, so gameBalance is still null here and the
	/// check always passes on first use of the type. The default instance then serves as the live
	/// balance until a loaded copy is accepted.
	/// </summary>
	static GameBalance() {
		if (gameBalance == null) {
			gameBalance = new GameBalance();
		}
	}

	/// <summary>
	/// Each new instance, including the one Json.NET creates before filling it, starts with the
	/// compiled version. The field has no JsonProperty, so its JSON key is its C# name. A stored
	/// copy that lacks that key keeps this default and therefore passes the version test in
	/// InitGameBalance.
	/// </summary>
	public string GameBalanceVersionString = CurrentGameBalanceVersionString;
	/// <summary>
	/// Same pattern as the major version. The value is serialized under its field name and sent to
	/// the cloud script, but InitGameBalance does not check it.
	/// </summary>
	public int GameBalanceMinorVersionNumber = CurrentGameBalanceMinorVersionNumber;

	/// <summary>
	/// Stored in JSON as "seed", the hash that IsValid compares against. A default-constructed
	/// instance has an empty string here, which IsValid rejects at its first test. A cloud copy
	/// must therefore arrive already carrying a matching value, and SaveGameBalanceData recomputes
	/// it before writing to disk.
	/// </summary>
	[JsonProperty("seed")]
	public string gameBalanceHash = "";

	#region Definitions

	#region PickaxeDef
	//Define pick definitions, indexing pick type to pick data
	public Dictionary<Pickaxe, PickaxeController.PickaxeBlueprint> PickaxeDef = new Dictionary<Pickaxe, PickaxeController.PickaxeBlueprint> {
		{ Pickaxe.Wood, //Wood
			new PickaxeController.PickaxeBlueprint(Pickaxe.Wood) {
				baseDamage = 10,
				critChance = 0.01f,
				blockCost = 25
			}
		},
		{ Pickaxe.Clay, //Clay Pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Clay) {
				baseDamage = 15,
				critChance = 0.01f,
				blockCost = 75
			}
		},
		{ Pickaxe.Cactus, //Cactus Pic
			new PickaxeController.PickaxeBlueprint(Pickaxe.Cactus) {
				baseDamage = 20,
				critChance = 0.02f,
				blockCost = 100
			}
		},
		{ Pickaxe.Sandstone, //Sandstone pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Sandstone) {
				baseDamage = 28,
				critChance = 0.025f,
				blockCost = 500
			}
		},
		{ Pickaxe.Birchwood, //Birch
			new PickaxeController.PickaxeBlueprint(Pickaxe.Birchwood) {
				baseDamage = 37,
				critChance = 0.025f,
				blockCost = 500
			}
		},
		{ Pickaxe.Ice, //Ice pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Ice) {
				baseDamage = 49,
				critChance = 0.025f,
				blockCost = 500
			}
		},
		{ Pickaxe.Sapphire, //Sapphire
			new PickaxeController.PickaxeBlueprint(Pickaxe.Sapphire) {
				baseDamage = 58,
				critChance = 0.035f,
				blockCost = 200
			}
		},
		{ Pickaxe.Stone, //Stone Pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Stone) {
				baseDamage = 64,
				critChance = 0.03f,
				blockCost = 500
			}
		},
		{ Pickaxe.Iron, //Iron Pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Iron) {
				baseDamage = 72,
				critChance = 0.03f,
				blockCost = 300
			}
		},
		{ Pickaxe.Lapis, //Lapis
			new PickaxeController.PickaxeBlueprint(Pickaxe.Lapis) {
				baseDamage = 80,
				critChance = 0.03f,
				blockCost = 500
			}
		},
		{ Pickaxe.Gold, //Gold Pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Gold) {
				baseDamage = 88,
				critChance = 0.035f,
				blockCost = 150
			}
		},
		{ Pickaxe.Diamond, //Diamond Pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Diamond) {
				baseDamage = 96,
				critChance = 0.04f,
				blockCost = 250
			}
		},
		{ Pickaxe.Emerald, //Emerald
			new PickaxeController.PickaxeBlueprint(Pickaxe.Emerald) {
				baseDamage = 102,
				critChance = 0.04f,
				blockCost = 100
			}
		},
		{ Pickaxe.Glowstone, //Glowstone pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Glowstone) {
				baseDamage = 109,
				critChance = 0.043f,
				blockCost = 100
			}
		},
		{ Pickaxe.Ruby, //Ruby pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Ruby) {
				baseDamage = 146,
				critChance = 0.045f,
				blockCost = 100
			}
		},
		{ Pickaxe.RedSandstone, //Red sandstone
			new PickaxeController.PickaxeBlueprint(Pickaxe.RedSandstone) {
				baseDamage = 183,
				critChance = 0.05f,
				blockCost = 500
			}
		},
		{ Pickaxe.RedCactus, //Red cactus pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.RedCactus) {
				baseDamage = 214,
				critChance = 0.053f,
				blockCost = 300
			}
		},
		{ Pickaxe.Topaz, //Topaz pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Topaz) {
				baseDamage = 244,
				critChance = 0.055f,
				blockCost = 100
			}
		},
		{ Pickaxe.Flower, //Flower pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Flower) {
				baseDamage = 305,
				critChance = 0.06f,
				blockCost = 250
			}
		},
		{ Pickaxe.Jade, //Jade pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Jade) {
				baseDamage = 406,
				critChance = 0.06f,
				blockCost = 100
			}
		},	
		{ Pickaxe.Trident, //Trident pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Trident) {
				baseDamage = 507,
				critChance = 0.07f,
				blockCost = 500
			}
		},
		{ Pickaxe.Coral, //Coral pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Coral) {
				baseDamage = 618,
				critChance = 0.065f,
				blockCost = 500
			}
		},
		{ Pickaxe.Pearl, //Pearl pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Pearl) {
				baseDamage = 729,
				critChance = 0.075f,
				blockCost = 100
			}
		},
		{ Pickaxe.Moon, //Moon pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Moon) {
				baseDamage = 840,
				critChance = 0.08f,
				blockCost = 500
			}
		},
		{ Pickaxe.Asteroid, //Asteroid pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Asteroid) {
				baseDamage = 1023,
				critChance = 0.09f,
				blockCost = 200
			}
		},
		{ Pickaxe.Alien, //Alien pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Alien) {
				baseDamage = 1206,
				critChance = 0.1f,
				blockCost = 250
			}
		},
		{ Pickaxe.Martian, //Martian
			new PickaxeController.PickaxeBlueprint(Pickaxe.Martian) {
				baseDamage = 1389,
				critChance = 0.11f,
				blockCost = 500
			}
		},
		{ Pickaxe.Opal, //Opal
			new PickaxeController.PickaxeBlueprint(Pickaxe.Opal) {
				baseDamage = 1843,
				critChance = 0.11f,
				blockCost = 250
			}
		},
		{ Pickaxe.Basalt, //Basalt
			new PickaxeController.PickaxeBlueprint(Pickaxe.Basalt) {
				baseDamage = 2296,
				critChance = 0.12f,
				blockCost = 500
			}
		},
		{ Pickaxe.Cinnabar, //Cinnabar
			new PickaxeController.PickaxeBlueprint(Pickaxe.Cinnabar) {
				baseDamage = 3045,
				critChance = 0.12f,
				blockCost = 250
			}
		},
		{ Pickaxe.Molten, //Molten
			new PickaxeController.PickaxeBlueprint(Pickaxe.Molten) {
				blockCost = 1000
			}
		},
		{ Pickaxe.Mushroom, //Mushroom
			new PickaxeController.PickaxeBlueprint(Pickaxe.Mushroom) {
				baseDamage = 3791,
				critChance = 0.12f,
				blockCost = 500
			}
		},
		{ Pickaxe.Amber, //Amber
			new PickaxeController.PickaxeBlueprint(Pickaxe.Amber) {
				baseDamage = 5025,
				critChance = 0.13f,
				blockCost = 250
			}
		},
		{ Pickaxe.Chorus, //Chorus
			new PickaxeController.PickaxeBlueprint(Pickaxe.Chorus) {
				baseDamage = 6000,
				critChance = 0.14f,
				blockCost = 250
			}
		},
		{ Pickaxe.Purpur, //Purpur
			new PickaxeController.PickaxeBlueprint(Pickaxe.Purpur) {
				baseDamage = 6259,
				critChance = 0.14f,
				blockCost = 500
			}
		},
		{ Pickaxe.Endstone, //Endstone
			new PickaxeController.PickaxeBlueprint(Pickaxe.Endstone) {
				baseDamage = 7000,
				critChance = 0.14f,
				blockCost = 500
			}
		},
		{ Pickaxe.Amethyst, //Amethyst
			new PickaxeController.PickaxeBlueprint(Pickaxe.Amethyst) {
				baseDamage = 7500,
				critChance = 0.15f,
				blockCost = 250
			}
		},
		{ Pickaxe.Enderium, //Enderium
			new PickaxeController.PickaxeBlueprint(Pickaxe.Enderium) {
				baseDamage = 8000,
				critChance = 0.15f,
				blockCost = 250
			}
		},
		{ Pickaxe.StarCore, //Star Core
			new PickaxeController.PickaxeBlueprint(Pickaxe.StarCore) {
				baseDamage = 9000,
				critChance = 0.15f,
				blockCost = 250
			}
		},
		{ Pickaxe.Plasma, //Plasma
			new PickaxeController.PickaxeBlueprint(Pickaxe.Plasma) {
				baseDamage = 10000,
				critChance = 0.15f,
				blockCost = 500
			}
		},
		{ Pickaxe.Tritium, //Tritium
			new PickaxeController.PickaxeBlueprint(Pickaxe.Tritium) {
				baseDamage = 11000,
				critChance = 0.15f,
				blockCost = 1000
			}
		},
		{ Pickaxe.ChronosLair, //ChronosLair
			new PickaxeController.PickaxeBlueprint(Pickaxe.ChronosLair) {
				baseDamage = 12000,
				critChance = 0.15f,
				blockCost = 250
			}
		},
		{ Pickaxe.ClockGear, //ClockGear
			new PickaxeController.PickaxeBlueprint(Pickaxe.ClockGear) {
				baseDamage = 14000,
				critChance = 0.15f,
				blockCost = 1000
			}
		},
		{ Pickaxe.Enum, //Enum
			new PickaxeController.PickaxeBlueprint(Pickaxe.Enum) {
				baseDamage = 20000,
				critChance = 0.16f,
				blockCost = 1000
			}
		},
		{ Pickaxe.Struct, //Struct
			new PickaxeController.PickaxeBlueprint(Pickaxe.Struct) {
				baseDamage = 25000,
				critChance = 0.16f,
				blockCost = 5500
			}
		},
		{ Pickaxe.Null, //Null
			new PickaxeController.PickaxeBlueprint(Pickaxe.Null) {
				baseDamage = 30000,
				critChance = 0.16f,
				blockCost = 7500
			}
		},
		{ Pickaxe.Pumpkin, //Pumpkin
			new PickaxeController.PickaxeBlueprint(Pickaxe.Pumpkin) {
				blockCost = 50
			}
		},
		{ Pickaxe.Obsidian, //Obsidian
			new PickaxeController.PickaxeBlueprint(Pickaxe.Obsidian) {
				blockCost = 250
			}
		},
		{ Pickaxe.Bedrock, //Bedrock Bash
			new PickaxeController.PickaxeBlueprint(Pickaxe.Bedrock) {
				blockCost = 100
			}
		},
		{ Pickaxe.Bone, //Bone
			new PickaxeController.PickaxeBlueprint(Pickaxe.Bone) {
				blockCost = 10
			}
		},

		{ Pickaxe.BlackAndWhite, //Black and White
			new PickaxeController.PickaxeBlueprint(Pickaxe.BlackAndWhite) {
				blockCost = 15
			}
		},
		
		{ Pickaxe.Chest, //Chest Pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Chest) {
				blockCost = 10
			}
		},

		{ Pickaxe.Torch, //Torch Pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Torch) {
				blockCost = 10
			}
		},
		{ Pickaxe.CookieStaff, //Cookie Staff Pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.CookieStaff) {
				blockCost = 15
			}
		},
		{ Pickaxe.Creep, //Creep
			new PickaxeController.PickaxeBlueprint(Pickaxe.Creep) {
				blockCost = 300
			}
		},
		{ Pickaxe.Fire, //Flame pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Fire) {
				blockCost = 20
			}
		},
		{ Pickaxe.Glass, //Glass
			new PickaxeController.PickaxeBlueprint(Pickaxe.Glass) {
				blockCost = 100
			}
		},

		{ Pickaxe.Candy, //Candy Hammer
			new PickaxeController.PickaxeBlueprint(Pickaxe.Candy) {
				blockCost = 15
			}
		},

		{ Pickaxe.Lightning, //Lightning pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Lightning) {
				blockCost = 10
			}
		},
		{ Pickaxe.Laser, //Laser pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Laser) {
				blockCost = 20
			}
		},
		{ Pickaxe.Rainbow, //Rainbow pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Rainbow) {
				blockCost = 15
			}
		},
		{ Pickaxe.MythicHammer, //Mythic hammer
			new PickaxeController.PickaxeBlueprint(Pickaxe.MythicHammer) {
				blockCost = 15
			}
		},
		{ Pickaxe.Retro, //Retro game pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Retro) {
				blockCost = 15
			}
		},
		{ Pickaxe.PaintBrush, //Paint brush pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.PaintBrush) {
				blockCost = 15
			}
		},
		{ Pickaxe.CopperShard, //Copper shard pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.CopperShard) {
				blockCost = 15
			}
		},
		{ Pickaxe.Firework, //Firework pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Firework) {
				blockCost = 20
			}
		},
		{ Pickaxe.Heart, //Heart pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Heart) {
				blockCost = 15
			}
		},
		{ Pickaxe.Transport, //Transport pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Transport) {
				blockCost = 15,
				dropTier = 2
			}
		},
		{ Pickaxe.Yogg, //Yogg pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Yogg) {
				blockCost = 20,
				dropTier = 2
			}
		},
		{ Pickaxe.Potofgold, //Golden pots pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.Potofgold) {
				blockCost = 15
			}
		},
		{ Pickaxe.CelticStaff, //Celtic Staff pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.CelticStaff) {
				blockCost = 15
			}
		},
		{ Pickaxe.CloverWand, //Clover Wand pick
			new PickaxeController.PickaxeBlueprint(Pickaxe.CloverWand) {
				blockCost = 20
			}
		},
		{ Pickaxe.Bunny, //Bunny
			new PickaxeController.PickaxeBlueprint(Pickaxe.Bunny) {
				blockCost = 20
			}
		},
		{ Pickaxe.EggTech, //EggTech
			new PickaxeController.PickaxeBlueprint(Pickaxe.EggTech) {
				blockCost = 20
			}
		},
		{ Pickaxe.SpookyLantern, //SpookyLantern
			new PickaxeController.PickaxeBlueprint(Pickaxe.SpookyLantern) {
				blockCost = 10
			}
		},
		{ Pickaxe.Candle, //Candle
			new PickaxeController.PickaxeBlueprint(Pickaxe.Candle) {
				blockCost = 20
			}
		},
		{ Pickaxe.Scarecrow, //Scarecrow
			new PickaxeController.PickaxeBlueprint(Pickaxe.Scarecrow) {
				blockCost = 15,
				dropTier = 1
			}
		},
		{ Pickaxe.Time, //Chrono
			new PickaxeController.PickaxeBlueprint(Pickaxe.Time) {
				blockCost = 20
			}
		},
		{ Pickaxe.Sono, //Sono
			new PickaxeController.PickaxeBlueprint(Pickaxe.Sono) {
				blockCost = 20
			}
		},
		{ Pickaxe.Rockshield, //Rockshield
			new PickaxeController.PickaxeBlueprint(Pickaxe.Rockshield) {
				blockCost = 20
			}
		},
		{ Pickaxe.Glitch, //8bit glitch
			new PickaxeController.PickaxeBlueprint(Pickaxe.Glitch) {
				blockCost = 20
			}
		},
		{ Pickaxe.Leaf, //Leaf
			new PickaxeController.PickaxeBlueprint(Pickaxe.Leaf) {
				blockCost = 15
			}
		},
		{ Pickaxe.HarvestDinner, //HarvestDinner
			new PickaxeController.PickaxeBlueprint(Pickaxe.HarvestDinner) {
				blockCost = 15
			}
		},
		{ Pickaxe.Divine, //HolyEvent
			new PickaxeController.PickaxeBlueprint(Pickaxe.Divine) {
				blockCost = 20,
				dropTier = 2
			}
		},
		{ Pickaxe.Unstable, //Unstable
			new PickaxeController.PickaxeBlueprint(Pickaxe.Unstable) {
				blockCost = 20,
				dropTier = 2
			}
		},
		{ Pickaxe.AntiChronos, //AntiChronos
			new PickaxeController.PickaxeBlueprint(Pickaxe.AntiChronos) {
				blockCost = 20,
				dropTier = 2
			}
		},
		{ Pickaxe.FlameHammer, //FlameHammer
			new PickaxeController.PickaxeBlueprint(Pickaxe.FlameHammer) {
				blockCost = 20,
				dropTier = 2
			}
		},
		{ Pickaxe.MagicWand, //MagicWand
			new PickaxeController.PickaxeBlueprint(Pickaxe.MagicWand) {
				blockCost = 250
			}
		},
		{ Pickaxe.Circadian, //Circadian
			new PickaxeController.PickaxeBlueprint(Pickaxe.Circadian) {
				blockCost = 100
			}
		},
		{ Pickaxe.Aether, //Aether
			new PickaxeController.PickaxeBlueprint(Pickaxe.Aether) {
				blockCost = 250
			}
		},		
		{ Pickaxe.Radioactive, //Radioactive
			new PickaxeController.PickaxeBlueprint(Pickaxe.Radioactive) {
				blockCost = 100
			}
		},
		{ Pickaxe.Cursed, //Cursed
			new PickaxeController.PickaxeBlueprint(Pickaxe.Cursed) {
				blockCost = 250
			}
		},
		{ Pickaxe.Runic, //Runic
			new PickaxeController.PickaxeBlueprint(Pickaxe.Runic) {
				blockCost = 1 //1 for terminal purposes
			}
		},
		{ Pickaxe.Gingerbread, //Gingerbread
			new PickaxeController.PickaxeBlueprint(Pickaxe.Gingerbread) {
				blockCost = 10
			}
		},		
		{ Pickaxe.XmasTree, //XmasTree
			new PickaxeController.PickaxeBlueprint(Pickaxe.XmasTree) {
				blockCost = 15
			}
		},
		{ Pickaxe.Tumbleweed, //Tumbleweed
			new PickaxeController.PickaxeBlueprint(Pickaxe.Tumbleweed) {
				blockCost = 300
			}
		},
		{ Pickaxe.Solar, //Solar
			new PickaxeController.PickaxeBlueprint(Pickaxe.Solar) {
				blockCost = 10
			}
		},		
		{ Pickaxe.Lunar, //Lunar
			new PickaxeController.PickaxeBlueprint(Pickaxe.Lunar) {
				blockCost = 10
			}
		},
		{ Pickaxe.Clover, //Clover
			new PickaxeController.PickaxeBlueprint(Pickaxe.Clover) {
				blockCost = 10
			}
		},	
		{ Pickaxe.MagicPencil, //MagicPencil
			new PickaxeController.PickaxeBlueprint(Pickaxe.MagicPencil) {
				blockCost = 75
			}
		},	
		{ Pickaxe.WonderFizz, //WonderFizz
			new PickaxeController.PickaxeBlueprint(Pickaxe.WonderFizz) {
				blockCost = 10
			}
		},
		{ Pickaxe.FishWand, //FishWand
			new PickaxeController.PickaxeBlueprint(Pickaxe.FishWand) {
				blockCost = 2500
			}
		},
		{ Pickaxe.Bonefish, //Bonefish
			new PickaxeController.PickaxeBlueprint(Pickaxe.Bonefish) {
				blockCost = 10
			}
		},
		{ Pickaxe.Doggo, //Doggo
			new PickaxeController.PickaxeBlueprint(Pickaxe.Doggo) {
				blockCost = 50
			}
		},
		{ Pickaxe.Palladium, //Palladium
			new PickaxeController.PickaxeBlueprint(Pickaxe.Palladium) {
				blockCost = 10
			}
		},
		{ Pickaxe.DarkMagicPencil, //DarkMagic Pencil
			new PickaxeController.PickaxeBlueprint(Pickaxe.DarkMagicPencil) {
				blockCost = 20
			}
		},
		{ Pickaxe.Acid, //Acid
			new PickaxeController.PickaxeBlueprint(Pickaxe.Acid) {
				blockCost = 10
			}
		},
		{ Pickaxe.Turbine, //Turbine
			new PickaxeController.PickaxeBlueprint(Pickaxe.Turbine) {
				blockCost = 15
			}
		},
		{ Pickaxe.Enderchest, //Enderchest
			new PickaxeController.PickaxeBlueprint(Pickaxe.Enderchest) {
				blockCost = 20,
				dropTier = 2
			}
		},
		{ Pickaxe.SonoChron, //SonoChron
			new PickaxeController.PickaxeBlueprint(Pickaxe.SonoChron) {
				blockCost = 25
			}
		},
		{ Pickaxe.AntiSono, //AntiSono
			new PickaxeController.PickaxeBlueprint(Pickaxe.AntiSono) {
				blockCost = 15
			}
		},
		{ Pickaxe.Cake, //Cake
			new PickaxeController.PickaxeBlueprint(Pickaxe.Cake) {
				blockCost = 20
			}
		},
		{ Pickaxe.Present, //Present
			new PickaxeController.PickaxeBlueprint(Pickaxe.Present) {
				blockCost = 15
			}
		},
		{ Pickaxe.Broom, //Broom
			new PickaxeController.PickaxeBlueprint(Pickaxe.Broom) {
				blockCost = 50
			}
		},
		{ Pickaxe.Fork, //Fork
			new PickaxeController.PickaxeBlueprint(Pickaxe.Fork) {
				blockCost = 20
			}
		},
		{ Pickaxe.FrankPie, //FrankPie
			new PickaxeController.PickaxeBlueprint(Pickaxe.FrankPie) {
				blockCost = 50
			}
		},
		{ Pickaxe.PapaKlawz, //PKlawz
			new PickaxeController.PickaxeBlueprint(Pickaxe.PapaKlawz) {
				blockCost = 15
			}
		},
		{ Pickaxe.WinterBerry, //WinterBerry
			new PickaxeController.PickaxeBlueprint(Pickaxe.WinterBerry) {
				blockCost = 10
			}
		},
		{ Pickaxe.QpidBow, //Qpid
			new PickaxeController.PickaxeBlueprint(Pickaxe.QpidBow) {
				blockCost = 50
			}
		},
		{ Pickaxe.RipTide, //Riptide
			new PickaxeController.PickaxeBlueprint(Pickaxe.RipTide) {
				blockCost = 50
			}
		},
		{ Pickaxe.Disdain, //Disdain
			new PickaxeController.PickaxeBlueprint(Pickaxe.Disdain) {
				blockCost = 50
			}
		},
		{ Pickaxe.Zeal, //Zeal
			new PickaxeController.PickaxeBlueprint(Pickaxe.Zeal) {
				blockCost = 50
			}
		},
		{ Pickaxe.Anchor, //Anchor
			new PickaxeController.PickaxeBlueprint(Pickaxe.Anchor) {
				blockCost = 20
			}
		},
		{ Pickaxe.Meatloaf, //Meatloaf
			new PickaxeController.PickaxeBlueprint(Pickaxe.Meatloaf) {
				blockCost = 50
			}
		},
		{ Pickaxe.MegaTrident, //MegaTrident
			new PickaxeController.PickaxeBlueprint(Pickaxe.MegaTrident) {
				blockCost = 15
			}
		},
		{ Pickaxe.Fentetix, //Fentetix
			new PickaxeController.PickaxeBlueprint(Pickaxe.Fentetix) {
				blockCost = 20
			}
		},
		{ Pickaxe.Pinata, //Pinata
			new PickaxeController.PickaxeBlueprint(Pickaxe.Pinata) {
				blockCost = 20
			}
		},
		{ Pickaxe.SpookyPumpkin, //SpookyPumpkin
			new PickaxeController.PickaxeBlueprint(Pickaxe.SpookyPumpkin) {
				blockCost = 10,
				dropTier = 1
			}
		},
		{ Pickaxe.DarkPumpkin, //DarkPumpkin
			new PickaxeController.PickaxeBlueprint(Pickaxe.DarkPumpkin) {
				blockCost = 15,
				dropTier = 1
			}
		},
		{ Pickaxe.DeathSquid, //DeathSquid
			new PickaxeController.PickaxeBlueprint(Pickaxe.DeathSquid) {
				blockCost = 15,
				dropTier = 1
			}
		},
		{ Pickaxe.Coffee, //Coffee
			new PickaxeController.PickaxeBlueprint(Pickaxe.Coffee) {
				blockCost = 15
			}
		},
		{ Pickaxe.MergeCrafter, //MergeCrafter
			new PickaxeController.PickaxeBlueprint(Pickaxe.MergeCrafter) {
				blockCost = 15
			}
		},
		{ Pickaxe.Formal, //Formal
			new PickaxeController.PickaxeBlueprint(Pickaxe.Formal) {
				blockCost = 15
			}
		},
		{ Pickaxe.Alpha, //Alpha
			new PickaxeController.PickaxeBlueprint(Pickaxe.Alpha) {
				blockCost = 15,
				dropTier = 2
			}
		},
		{ Pickaxe.Honey, //Honey
			new PickaxeController.PickaxeBlueprint(Pickaxe.Honey) {
				blockCost = 15
			}
		},
		{ Pickaxe.Bamboo, //Bamboo
			new PickaxeController.PickaxeBlueprint(Pickaxe.Bamboo) {
				blockCost = 15
			}
		},
		{ Pickaxe.Scroll, //Scroll
			new PickaxeController.PickaxeBlueprint(Pickaxe.Scroll) {
				blockCost = 10
			}
		},
		{ Pickaxe.Beast, //Beast
			new PickaxeController.PickaxeBlueprint(Pickaxe.Beast) {
				blockCost = 15
			}
		},
		{ Pickaxe.RedstoneMech, //RedstoneMech
			new PickaxeController.PickaxeBlueprint(Pickaxe.RedstoneMech) {
				blockCost = 15
			}
		}
	};

	#endregion

	#region BiomeDef
	//Holds static block definitions
	public Dictionary<Biomes, Dictionary<BlockIndex, Block>> BiomeDef = new Dictionary<Biomes, Dictionary<BlockIndex, Block>> {
		{ Biomes.Plain,
			new Dictionary<BlockIndex, Block>()
			{
				{ BlockIndex.Dirt,
					new Block() {
						BlockType = BlockIndex.Dirt,
						BlockBaseWeight = 44000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 40
					}
				},
				{ BlockIndex.Wood,
					new Block() {
						BlockType = BlockIndex.Wood,
						BlockBaseWeight = 30000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 50
					}
				},
				{ BlockIndex.Pumpkin,
					new Block() {
						BlockType = BlockIndex.Pumpkin,
						BlockBaseWeight = 3000,
						BlockBaseLuckWeight = 100f,
						BlockBaseHealth = 50
					}
				},
				{ BlockIndex.Clay,
					new Block() {
						BlockType = BlockIndex.Clay,
						BlockBaseWeight = 23000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 40
					}
				}
			} },
			{ Biomes.Desert,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.Sand,
					new Block() {
						BlockType = BlockIndex.Sand,
						BlockBaseWeight = 57000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 80
					}
				},
				{ BlockIndex.Cactus,
					new Block() {
						BlockType = BlockIndex.Cactus,
						BlockBaseWeight = 20000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 60
					}
				},
				{ BlockIndex.Sandstone,
					new Block() {
						BlockType = BlockIndex.Sandstone,
						BlockBaseWeight = 20000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 100
					}
				},
				{ BlockIndex.Glass,
					new Block() {
						BlockType = BlockIndex.Glass,
						BlockBaseWeight = 3000,
						BlockBaseLuckWeight = 100f,
						BlockBaseHealth = 40
					}
				}
			} },
			{ Biomes.Snow,
			new Dictionary<BlockIndex, Block> {
				{ BlockIndex.Snow,
					new Block() {
						BlockType = BlockIndex.Snow,
						BlockBaseWeight = 50000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 146
					}
				},
				{ BlockIndex.Ice,
					new Block() {
						BlockType = BlockIndex.Ice,
						BlockBaseWeight = 30000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 110
					}
				},
				{ BlockIndex.Birchwood,
					new Block() {
						BlockType = BlockIndex.Birchwood,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 25f,
						BlockBaseHealth = 256
					}
				},
				{ BlockIndex.Sapphire,
					new Block() {
						BlockType = BlockIndex.Sapphire,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 100f,
						BlockBaseHealth = 256
					}
				}
			} },
			{ Biomes.Cave,
			new Dictionary<BlockIndex, Block> {
				{ BlockIndex.Bedrock,
					new Block() {
						BlockType = BlockIndex.Bedrock,
						BlockBaseWeight = 2000,
						BlockBaseLuckWeight = 50f,
						BlockBaseHealth = 2230
					}
				},
				{ BlockIndex.Gravel,
					new Block() {
						BlockType = BlockIndex.Gravel,
						BlockBaseWeight = 12000,
						BlockBaseLuckWeight = 25f,
						BlockBaseHealth = 319
					}
				},
				{ BlockIndex.Coal,
					new Block() {
						BlockType = BlockIndex.Coal,
						BlockBaseWeight = 12000,
						BlockBaseLuckWeight = 25f,
						BlockBaseHealth = 510
					}
				},
				{ BlockIndex.Diamond,
					new Block() {
						BlockType = BlockIndex.Diamond,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 50f,
						BlockBaseHealth = 510
					}
				},
				{ BlockIndex.Emerald,
					new Block() {
						BlockType = BlockIndex.Emerald,
						BlockBaseWeight = 3000,
						BlockBaseLuckWeight = 50f,
						BlockBaseHealth = 510
					}
				},
				{ BlockIndex.Gold,
					new Block() {
						BlockType = BlockIndex.Gold,
						BlockBaseWeight = 7000,
						BlockBaseLuckWeight = 40f,
						BlockBaseHealth = 510
					}
				},
				{ BlockIndex.Iron,
					new Block() {
						BlockType = BlockIndex.Iron,
						BlockBaseWeight = 14000,
						BlockBaseLuckWeight = 25f,
						BlockBaseHealth = 510
					}
				},
				{ BlockIndex.Redstone,
					new Block() {
						BlockType = BlockIndex.Redstone,
						BlockBaseWeight = 7000,
						BlockBaseLuckWeight = 30f,
						BlockBaseHealth = 510
					}
				},
				{ BlockIndex.Lapis,
					new Block() {
						BlockType = BlockIndex.Lapis,
						BlockBaseWeight = 12000,
						BlockBaseLuckWeight = 25f,
						BlockBaseHealth = 510
					}
				},
				{ BlockIndex.Stone,
					new Block() {
						BlockType = BlockIndex.Stone,
						BlockBaseWeight = 22000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 382
					}
				},
				{ BlockIndex.Obsidian,
					new Block() {
						BlockType = BlockIndex.Obsidian,
						BlockBaseWeight = 6000,
						BlockBaseLuckWeight = 35f,
						BlockBaseHealth = 1275
					}
				}
			} },
			{ Biomes.Nether,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.Netherquartz,
					new Block() {
						BlockType = BlockIndex.Netherquartz,
						BlockBaseWeight = 11000,
						BlockBaseLuckWeight = 25f,
						BlockBaseHealth = 761
					}
				},
				{ BlockIndex.Netherbrick,
					new Block() {
						BlockType = BlockIndex.Netherbrick,
						BlockBaseWeight = 10000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 869
					}
				},
				{ BlockIndex.Netherrack,
					new Block() {
						BlockType = BlockIndex.Netherrack,
						BlockBaseWeight = 24000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 869
					}
				},
				{ BlockIndex.Soulsand,
					new Block() {
						BlockType = BlockIndex.Soulsand,
						BlockBaseWeight = 32500,
						BlockBaseLuckWeight = 30f,
						BlockBaseHealth = 652
					}
				},
				{ BlockIndex.Glowstone,
					new Block() {
						BlockType = BlockIndex.Glowstone,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 435
					}
				},
				{ BlockIndex.Ruby,
					new Block() {
						BlockType = BlockIndex.Ruby,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 50f,
						BlockBaseHealth = 978
					}
				}
			} },
			{ Biomes.Mesa,
			new Dictionary<BlockIndex, Block> {
				{ BlockIndex.Redsand,
					new Block() {
						BlockType = BlockIndex.Redsand,
						BlockBaseWeight = 28000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 914
					}
				},
				{ BlockIndex.Redsandstone,
					new Block() {
						BlockType = BlockIndex.Redsandstone,
						BlockBaseWeight = 20000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 1279
					}
				},
				{ BlockIndex.Hardenedclay,
					new Block() {
						BlockType = BlockIndex.Hardenedclay,
						BlockBaseWeight = 25000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 1097
					}
				},
				{ BlockIndex.RedCactus,
					new Block() {
						BlockType = BlockIndex.RedCactus,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 914
					}
				},
				{ BlockIndex.Topaz,
					new Block() {
						BlockType = BlockIndex.Topaz,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 25f,
						BlockBaseHealth = 1645
					}
				}
			} },
			{ Biomes.Jungle,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.Coffeebeans,
					new Block() {
						BlockType = BlockIndex.Coffeebeans,
						BlockBaseWeight = 24000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 2135
					}
				},
				{ BlockIndex.Dandelion,
					new Block() {
						BlockType = BlockIndex.Dandelion,
						BlockBaseWeight = 28000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 2441
					}
				},
				{ BlockIndex.Podzol,
					new Block() {
						BlockType = BlockIndex.Podzol,
						BlockBaseWeight = 20000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 1525
					}
				},
				{ BlockIndex.Junglelog,
					new Block() {
						BlockType = BlockIndex.Junglelog,
						BlockBaseWeight = 14000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 2746
					}
				},
				{ BlockIndex.Orchid,
					new Block() {
						BlockType = BlockIndex.Orchid,
						BlockBaseWeight = 10000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 2441
					}
				},
				{ BlockIndex.Jade,
					new Block() {
						BlockType = BlockIndex.Jade,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 40f,
						BlockBaseHealth = 2135
					}
				}
			} },
			{ Biomes.Ocean,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.Sponge,
					new Block() {
						BlockType = BlockIndex.Sponge,
						BlockBaseWeight = 20000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 3041
					}
				},
				{ BlockIndex.Coral,
					new Block() {
						BlockType = BlockIndex.Coral,
						BlockBaseWeight = 27000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 3548
					}
				},
				{ BlockIndex.OceanSand,
					new Block() {
						BlockType = BlockIndex.OceanSand,
						BlockBaseWeight = 20000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 2534
					}
				},
				{ BlockIndex.Prismarine,
					new Block() {
						BlockType = BlockIndex.Prismarine,
						BlockBaseWeight = 10000,
						BlockBaseLuckWeight = 25f,
						BlockBaseHealth = 3548
					}
				},
				{ BlockIndex.Liverock,
					new Block() {
						BlockType = BlockIndex.Liverock,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 4055
					}
				},
				{ BlockIndex.Pearl,
					new Block() {
						BlockType = BlockIndex.Pearl,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 30f,
						BlockBaseHealth = 4562
					}
				}
			} },
			{ Biomes.Moon,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.Moonrock,
					new Block() {
						BlockType = BlockIndex.Moonrock,
						BlockBaseWeight = 32000,
						BlockBaseLuckWeight = 1f,
						BlockBaseHealth = 5879
					}
				},
				{ BlockIndex.Aluminum,
					new Block() {
						BlockType = BlockIndex.Aluminum,
						BlockBaseWeight = 30000,
						BlockBaseLuckWeight = 1f,
						BlockBaseHealth = 6719
					}
				},
				{ BlockIndex.Diorite,
					new Block() {
						BlockType = BlockIndex.Diorite,
						BlockBaseWeight = 20000,
						BlockBaseLuckWeight = 1f,
						BlockBaseHealth = 4199
					}
				},
				{ BlockIndex.Alienooze,
					new Block() {
						BlockType = BlockIndex.Alienooze,
						BlockBaseWeight = 4000,
						BlockBaseLuckWeight = 5f,
						BlockBaseHealth = 7558
					}
				},
				{ BlockIndex.Meteor,
					new Block() {
						BlockType = BlockIndex.Meteor,
						BlockBaseWeight = 7500,
						BlockBaseLuckWeight = 5f,
						BlockBaseHealth = 5879
					}
				},
				{ BlockIndex.Cheese,
					new Block() {
						BlockType = BlockIndex.Cheese,
						BlockBaseWeight = 1,
						BlockBaseLuckWeight = 2f,
						BlockBaseHealth = 12597
					}
				}
			} },
			{ Biomes.Mars,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.Opal,
					new Block() {
						BlockType = BlockIndex.Opal,
						BlockBaseWeight = 6000,
						BlockBaseLuckWeight = 40f,
						BlockBaseHealth = 9724
					}
				},
				{ BlockIndex.AlienCrystal,
					new Block() {
						BlockType = BlockIndex.AlienCrystal,
						BlockBaseWeight = 4000,
						BlockBaseLuckWeight = 50f,
						BlockBaseHealth = 11114
					}
				},
				{ BlockIndex.CarbonIce,
					new Block() {
						BlockType = BlockIndex.CarbonIce,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 4168
					}
				},
				{ BlockIndex.CarbonSnow,
					new Block() {
						BlockType = BlockIndex.CarbonSnow,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 6946
					}
				},
				{ BlockIndex.MartianSoil,
					new Block() {
						BlockType = BlockIndex.MartianSoil,
						BlockBaseWeight = 32000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 8335
					}
				},
				{ BlockIndex.Granite,
					new Block() {
						BlockType = BlockIndex.Granite,
						BlockBaseWeight = 20000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 9724
					}
				}
			} },
			{ Biomes.Volcano,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.Rhyolite,
					new Block() {
						BlockType = BlockIndex.Rhyolite,
						BlockBaseWeight = 11000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 13774
					}
				},
				{ BlockIndex.Pumice,
					new Block() {
						BlockType = BlockIndex.Pumice,
						BlockBaseWeight = 11000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 13774
					}
				},
				{ BlockIndex.Andesite,
					new Block() {
						BlockType = BlockIndex.Andesite,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 13774
					}
				},
				{ BlockIndex.Basalt,
					new Block() {
						BlockType = BlockIndex.Basalt,
						BlockBaseWeight = 10000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 16070
					}
				},
				{ BlockIndex.MagmaBlock,
					new Block() {
						BlockType = BlockIndex.MagmaBlock,
						BlockBaseWeight = 32000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 16070
					}
				},
				{ BlockIndex.VolcanicQuartz,
					new Block() {
						BlockType = BlockIndex.VolcanicQuartz,
						BlockBaseWeight = 4000,
						BlockBaseLuckWeight = 50f,
						BlockBaseHealth = 16070
					}
				},
				{ BlockIndex.Cinnabar,
					new Block() {
						BlockType = BlockIndex.Cinnabar,
						BlockBaseWeight = 6000,
						BlockBaseLuckWeight = 40f,
						BlockBaseHealth = 18365
					}
				}
			} },
			{ Biomes.TwilightForest,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.Amber,
					new Block() {
						BlockType = BlockIndex.Amber,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 50f,
						BlockBaseHealth = 30331
					}
				},
				{ BlockIndex.DawnStone,
					new Block() {
						BlockType = BlockIndex.DawnStone,
						BlockBaseWeight = 7000,
						BlockBaseLuckWeight = 50f,
						BlockBaseHealth = 26539
					}
				},
				{ BlockIndex.DuskStone,
					new Block() {
						BlockType = BlockIndex.DuskStone,
						BlockBaseWeight = 7000,
						BlockBaseLuckWeight = 50f,
						BlockBaseHealth = 26539
					}
				},
				{ BlockIndex.RedMushroom,
					new Block() {
						BlockType = BlockIndex.RedMushroom,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 22748
					}
				},
				{ BlockIndex.GreenMushroom,
					new Block() {
						BlockType = BlockIndex.GreenMushroom,
						BlockBaseWeight = 1000,
						BlockBaseLuckWeight = 25f,
						BlockBaseHealth = 22748
					}
				},
				{ BlockIndex.BrownMushroom,
					new Block() {
						BlockType = BlockIndex.BrownMushroom,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 22748
					}
				},
				{ BlockIndex.CursedEarth,
					new Block() {
						BlockType = BlockIndex.CursedEarth,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 40f,
						BlockBaseHealth = 18957
					}
				},
				{ BlockIndex.Mycelium,
					new Block() {
						BlockType = BlockIndex.Mycelium,
						BlockBaseWeight = 30000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 18957
					}
				},
				{ BlockIndex.AcaciaWood,
					new Block() {
						BlockType = BlockIndex.AcaciaWood,
						BlockBaseWeight = 30000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 22748
					}
				}
			} },
			{ Biomes.TheEnd,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.Purpur,
					new Block() {
						BlockType = BlockIndex.Purpur,
						BlockBaseWeight = 22000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 37555
					}
				},
				{ BlockIndex.Endstone,
					new Block() {
						BlockType = BlockIndex.Endstone,
						BlockBaseWeight = 35000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 43815
					}
				},
				{ BlockIndex.EndstoneBricks,
					new Block() {
						BlockType = BlockIndex.EndstoneBricks,
						BlockBaseWeight = 30000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 43815
					}
				},
				{ BlockIndex.ChorusFlower,
					new Block() {
						BlockType = BlockIndex.ChorusFlower,
						BlockBaseWeight = 22000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 37555
					}
				},
				{ BlockIndex.ChorusPlant,
					new Block() {
						BlockType = BlockIndex.ChorusPlant,
						BlockBaseWeight = 25000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 37555
					}
				},
				{ BlockIndex.Amethyst,
					new Block() {
						BlockType = BlockIndex.Amethyst,
						BlockBaseWeight = 10000,
						BlockBaseLuckWeight = 25f,
						BlockBaseHealth = 43815
					}
				},
				{ BlockIndex.Enderium,
					new Block() {
						BlockType = BlockIndex.Enderium,
						BlockBaseWeight = 6000,
						BlockBaseLuckWeight = 30f,
						BlockBaseHealth = 43815
					}
				}
			} },
			{ Biomes.Void,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.Uranium,
					new Block() {
						BlockType = BlockIndex.Uranium,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 900
					}
				},
				{ BlockIndex.Saltpeter,
					new Block() {
						BlockType = BlockIndex.Saltpeter,
						BlockBaseWeight = 20000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 800
					}
				},
				{ BlockIndex.Thorium,
					new Block() {
						BlockType = BlockIndex.Thorium,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 800
					}
				},
				{ BlockIndex.NuclearWaste,
					new Block() {
						BlockType = BlockIndex.NuclearWaste,
						BlockBaseWeight = 0,
						BlockBaseLuckWeight = 0,
						BlockBaseHealth = 800
					}
				},
				{ BlockIndex.DilutedWaste,
					new Block() {
						BlockType = BlockIndex.DilutedWaste,
						BlockBaseWeight = 0,
						BlockBaseLuckWeight = 0,
						BlockBaseHealth = 800
					}
				}
			} },
			{ Biomes.Sky,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.SkyDust,
					new Block() {
						BlockType = BlockIndex.SkyDust,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 900
					}
				},
				{ BlockIndex.SkyShard,
					new Block() {
						BlockType = BlockIndex.SkyShard,
						BlockBaseWeight = 20000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 800
					}
				},
				{ BlockIndex.SkyStone,
					new Block() {
						BlockType = BlockIndex.SkyStone,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 800
					}
				},
				{ BlockIndex.EtherealPlanks,
					new Block() {
						BlockType = BlockIndex.EtherealPlanks,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 200f,
						BlockBaseHealth = 800
					}
				}
			} },
			{ Biomes.TheVoid,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.Book,
					new Block() {
						BlockType = BlockIndex.Book,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 900
					}
				},
				{ BlockIndex.CursedBook,
					new Block() {
						BlockType = BlockIndex.CursedBook,
						BlockBaseWeight = 2000,
						BlockBaseLuckWeight = 50f,
						BlockBaseHealth = 800
					}
				},
				{ BlockIndex.SearedBrick,
					new Block() {
						BlockType = BlockIndex.SearedBrick,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 800
					}
				},
				{ BlockIndex.Midori,
				new Block() {
						BlockType = BlockIndex.Midori,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 800
					}
				}
			} },
			{ Biomes.Clover,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.Clover,
					new Block() {
						BlockType = BlockIndex.Clover,
						BlockBaseWeight = 5000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 90
					}
				},
				{ BlockIndex.RainbowDiamond,
					new Block() {
						BlockType = BlockIndex.RainbowDiamond,
						BlockBaseWeight = 2000,
						BlockBaseLuckWeight = 50f,
						BlockBaseHealth = 80
					}
				},
				{ BlockIndex.ShamrockStone,
					new Block() {
						BlockType = BlockIndex.ShamrockStone,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 80
					}
				},
				{ BlockIndex.YellowStone,
					new Block() {
						BlockType = BlockIndex.YellowStone,
						BlockBaseWeight = 15000,
						BlockBaseLuckWeight = 15f,
						BlockBaseHealth = 80
					}
				}
			} },
			{ Biomes.Sun2,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.SunStone,
					new Block() {
						BlockType = BlockIndex.SunStone,
						BlockBaseWeight = 40000,
						BlockBaseLuckWeight = 5f,
						BlockBaseHealth = 56000
					}
				},
				{ BlockIndex.Sunspot,
					new Block() {
						BlockType = BlockIndex.Sunspot,
						BlockBaseWeight = 40000,
						BlockBaseLuckWeight = 5f,
						BlockBaseHealth = 45000
					}
				},
				{ BlockIndex.Plasma,
					new Block() {
						BlockType = BlockIndex.Plasma,
						BlockBaseWeight = 10000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 45000
					}
				},
				{ BlockIndex.StarCore,
					new Block() {
						BlockType = BlockIndex.StarCore,
						BlockBaseWeight = 10000,
						BlockBaseLuckWeight = 20f,
						BlockBaseHealth = 56000
					}
				}
			} },
			{ Biomes.ChronosLair,
			new Dictionary<BlockIndex, Block>() {
				{ BlockIndex.ChronosBook,
					new Block() {
						BlockType = BlockIndex.ChronosBook,
						BlockBaseWeight = 28000,
						BlockBaseLuckWeight = 6f,
						BlockBaseHealth = 70000
					}
				},
				{ BlockIndex.ChronosBookRare,
					new Block() {
						BlockType = BlockIndex.ChronosBookRare,
						BlockBaseWeight = 10000,
						BlockBaseLuckWeight = 8f,
						BlockBaseHealth = 70000
					}
				},
				{ BlockIndex.ClockGear,
					new Block() {
						BlockType = BlockIndex.ClockGear,
						BlockBaseWeight = 30000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 70000
					}
				},
				{ BlockIndex.TimeStone,
					new Block() {
						BlockType = BlockIndex.TimeStone,
						BlockBaseWeight = 2000,
						BlockBaseLuckWeight = 3f,
						BlockBaseHealth = 84000
					}
				},
				{ BlockIndex.SandClock,
					new Block() {
						BlockType = BlockIndex.SandClock,
						BlockBaseWeight = 30000,
						BlockBaseLuckWeight = 10f,
						BlockBaseHealth = 56000
					}
				}
			} },
			{ Biomes.TheUngulf,
				new Dictionary<BlockIndex, Block>() {
					{ BlockIndex.Static,
						new Block() {
							BlockType = BlockIndex.Static,
							BlockBaseWeight = 35000,
							BlockBaseLuckWeight = 5,
							BlockBaseHealth = 100000
						}
					},
					{ BlockIndex.Null,
						new Block() {
							BlockType = BlockIndex.Null,
							BlockBaseWeight = 30000,
							BlockBaseLuckWeight = 5,
							BlockBaseHealth = 100000
						}
					},
					{ BlockIndex.Struct,
						new Block() {
							BlockType = BlockIndex.Struct,
							BlockBaseWeight = 20000,
							BlockBaseLuckWeight = 10,	
							BlockBaseHealth = 100000
						}
					},
					{ BlockIndex.EnumStone,
						new Block() {
							BlockType = BlockIndex.EnumStone,
							BlockBaseWeight = 5000,
							BlockBaseLuckWeight = 20,
							BlockBaseHealth = 100000
						}
					},
					{ BlockIndex.BoolBlock,
						new Block() {
							BlockType = BlockIndex.BoolBlock,
							BlockBaseWeight = 10000,
							BlockBaseLuckWeight = 10,
							BlockBaseHealth = 120000
						}
					}
				}
			}
		};
	#endregion
	#region BiomeCost
	//These are days of production... they aren't actually renewing costs - this dictionary is from when they were.
	public Dictionary<Biomes, ItemCost> BiomeCost = new Dictionary<Biomes, ItemCost>() {
		{ Biomes.Desert, new ItemCost(BlockIndex.Dirt, 200) },
		{ Biomes.Snow, new ItemCost(BlockIndex.Sandstone, 200) },
		{ Biomes.Cave, new ItemCost(BlockIndex.Ice, 350) },
		{ Biomes.Nether, new ItemCost(BlockIndex.Obsidian, 400) },
		{ Biomes.Mesa, new ItemCost(BlockIndex.Netherbrick, 450) },
		{ Biomes.Jungle, new ItemCost(BlockIndex.Redsandstone, 500) },
		{ Biomes.Ocean, new ItemCost(BlockIndex.Junglelog, 550) },
		{ Biomes.Moon, new ItemCost(BlockIndex.Prismarine, 600) },
		{ Biomes.Mars, new ItemCost(BlockIndex.Diorite, 650) },
		{ Biomes.Volcano, new ItemCost(BlockIndex.Granite, 700) },
		{ Biomes.TwilightForest, new ItemCost(BlockIndex.Pumice, 750) },
		{ Biomes.TheEnd, new ItemCost(BlockIndex.Amber, 800) },
		{ Biomes.Sun, new ItemCost(BlockIndex.RocketFuel, 50, false, false) },
		{ Biomes.ChronosLair, new ItemCost(BlockIndex.ChronosKey, 1, false, false) },
		{ Biomes.TheVoid, new ItemCost(BlockIndex.Graviton, 350, false, false) }
	};
	#endregion
	#endregion

	#region Properties
	

	#region Runic & Ender
	//How long should people get for rewarded ad boosts?
	[JsonProperty("adBrew")]
	public int AdBoostRewardSeconds = 4 * 60 * 60;
	//What's the max rank
	[JsonProperty("adBmax")]
	public int AdBoostMaxLevel = 5;

	/// <summary>
	/// Ad reward for the runic machine. The elite value below is five times this one (5 against 1).
	/// </summary>
	[JsonProperty("adRMn")]
	public int RunicMachineReward = 1;

	/// <summary>
	/// Elite counterpart of RunicMachineReward, keyed "adRMe". Both values are plain ints, so the
	/// cloud copy can change either one independently.
	/// </summary>
	[JsonProperty("adRMe")]
	public int RunicMachineRewardElite = 5;

	/// <summary>
	/// Watch limit of 30 for the runic machine, keyed "adRMl". Changing the key name would stop
	/// stored and cloud copies from setting it; the field would fall back to 30.
	/// </summary>
	[JsonProperty("adRMl")]
	public int RunicMachineWatchLimit = 30;

	/// <summary>
	/// 30 * 60 = 1800 seconds, that is 30 minutes, for the chest timer ad boost.
	/// </summary>
	[JsonProperty("adCTr")]
	public int AdBoostChestTimerSeconds = 30 * 60;


	/// <summary>
	/// Invite count tied to the friend-invite pickaxe named on the next field.
	/// </summary>
	[JsonProperty("fPir")]
	public int FriendPickaxeInviteReq = 5;

	/// <summary>
	/// Written as an enum value. jsonSettings adds no string-enum converter, so Json.NET stores the
	/// underlying number. Reordering or inserting members in Pickaxe before Heart would make stored
	/// and cloud copies name a different pickaxe, and would also change the hash text.
	/// </summary>
	[JsonProperty("fPip")]
	public Pickaxe FriendInvitePickaxe = Pickaxe.Heart;

	/// <summary>
	/// ObscuredInt converts implicitly from the int literal and is stored in an obscured form in
	/// memory. It goes through the ObscuredValueConverter in jsonSettings when serialized.
	/// </summary>
	[JsonProperty("PFeRC")]
	public ObscuredInt PickaxeFeatureRunicCost = 500;
	#endregion

	#region Content

	//Unused property, not removed to avoid deserialization errors.
	[JsonProperty("pPcS")]
	public double PrestigePicksCostSeconds = 24 * 60 * 60;

	/// <summary>
	/// Written as 1d / 10d so the division is done in double and yields 0.1. Integer division 1 /
	/// 10 would give 0.
	/// </summary>
	[JsonProperty("pPcP")]
	public double PickaxePicksUpgradeCostScalar = 1d / 10d;

	#endregion

	#region Cost curves

	/// <summary>
	/// Numerator, scalar and exponent for biome costs, kept as three separate JSON keys ("bcNum",
	/// "bcSca", "bcExp") so each can be tuned from the cloud copy.
	/// </summary>
	[JsonProperty("bcNum")]
	public float BiomeCostCurveNumerator = 18f;

	/// <summary>
	/// Scalar 715 of the biome cost curve, paired with the numerator above and the negative
	/// exponent below.
	/// </summary>
	[JsonProperty("bcSca")]
	public float BiomeCostCurveScalar = 715f;

	/// <summary>
	/// Negative exponent, -0.12. Its sign is part of the default curve, so a cloud value must keep
	/// it unless the curve is meant to change shape.
	/// </summary>
	[JsonProperty("bcExp")]
	public float BiomeCostCurveExponent = -.12f;

	/// <summary>
	/// The item cost curve starts with the same three defaults as the biome curve (18, 715, -0.12)
	/// but under its own "ic" keys, so the two curves can diverge in a cloud copy without touching
	/// each other.
	/// </summary>
	[JsonProperty("icNum")]
	public float ItemCostCurveNumerator = 18f;

	/// <summary>
	/// Item curve scalar, same default as BiomeCostCurveScalar but read from "icSca".
	/// </summary>
	[JsonProperty("icSca")]
	public float ItemCostCurveScalar = 715f;

	/// <summary>
	/// Item curve exponent. It is kept independent of BiomeCostCurveExponent even though the
	/// default value matches.
	/// </summary>
	[JsonProperty("icExp")]
	public float ItemCostCurveExponent = -.12f;
	#endregion

	#region Skill Costs
	//Not lowering skill transcend cost automatically because of skill upgrade prestige cost. will adjust when/if skill tree time is displayed
	[JsonProperty("stC")]
	public float SkillTranscendScalar = 1f;

	/// <summary>
	/// Caps the transcend cost at 15, alongside SkillTranscendScalar above, which defaults to 1 (no
	/// scaling).
	/// </summary>
	[JsonProperty("stCc")]
	public int SkillTranscendCostCap = 15;

	#endregion

	#region Scaling Skill Points

	/// <summary>
	/// Skill point scaling parameters come in early, mid and late sets, each an exponent with an
	/// integer offset, plus an early scalar and two crossover levels. They are all separate JSON
	/// keys beginning "sp".
	/// </summary>
	[JsonProperty("spEs")]
	public double EarlyScalar = 6;

	/// <summary>
	/// Early-phase exponent, 3.5, paired with EarlyScalar 6 and EarlyOffset 2.
	/// </summary>
	[JsonProperty("spEe")]
	public double EarlyExp = 3.5;

	/// <summary>
	/// Early offset, held as an int while the exponents are doubles.
	/// </summary>
	[JsonProperty("spEo")]
	public int EarlyOffset = 2;

	/// <summary>
	/// Mid-phase exponent, 5.5, the largest of the three phase exponents (3.5, 5.5, 4.3).
	/// </summary>
	[JsonProperty("spMe")]
	public double MidExp = 5.5;

	/// <summary>
	/// Mid offset is negative (-2), unlike the early (2) and late (220) offsets.
	/// </summary>
	[JsonProperty("spMo")]
	public int MidOffset = -2;

	/// <summary>
	/// Late-phase exponent, 4.3, sitting between the early and mid exponents.
	/// </summary>
	[JsonProperty("spLe")]
	public double LateExp = 4.3;

	/// <summary>
	/// Late offset, 220, by far the largest of the three offsets.
	/// </summary>
	[JsonProperty("spLo")]
	public int LateOffset = 220;

	/// <summary>
	/// Crossover from the early set, 11. It is smaller than the late crossover of 90 below.
	/// </summary>
	[JsonProperty("spEc")]
	public int EarlyGameCrossover = 11;

	/// <summary>
	/// Crossover into the late set, 90. Because InitGameBalance calls
	/// SkillController.Instance.RefreshSkillPointCost after a swap, new values take effect on the
	/// next accepted load.
	/// </summary>
	[JsonProperty("spLc")]
	public int LateGameCrossover = 90;
	#endregion

	#region Analytics
	//Central feature flag for disabling Amplitude (and other enabled services in future)
	[JsonProperty("aPlat")] 
	public EnabledAnalyticsPlatforms AnalyticsPlatforms = new EnabledAnalyticsPlatforms() { facebookEnabled = true, amplitudeEnabled = true, unityEnabled = false, firebaseEnabled = true, kochavaEnabled = false, applovinEnabled = false };
	#endregion
	#region Furnace
	//Scalar for timer, Not Used
	[JsonProperty("fTiSc")]
	public float FurnaceTimerScalar = 1f;

	//Adjust weightings to the odds that each duration's bonus will have basically

	[JsonProperty("fAdW")]
	public int[] FurnaceAdBoostWeights = {
			5, //10 min. 39%
			5, //30 min. 1.5, 39%
			2, //60 min. 1.25, 15.5%
			1  //120 min. 1.5 7.7%
		};
	#endregion

	#region Boss
	//Cost for runic reset button
	[JsonProperty("bossResR")]
	public int BossRunicResetCost = 10;

	/// <summary>
	/// Boss block requirement of 100, keyed "bossBlReq".
	/// </summary>
	[JsonProperty("bossBlReq")]
	public int BossBlockRequirement = 100;

	/// <summary>
	/// 60 * 180 = 10800 seconds, that is three hours.
	/// </summary>
	[JsonProperty("bossTimeBase")]
	public int BossTimerBase = 60 * 180;

	/// <summary>
	/// Base item cost of 25, with the level increase base and scaling below.
	/// </summary>
	[JsonProperty("bossItemBaseCost")]
	public int BossItemBaseCost = 25;

	/// <summary>
	/// Level increase base, an int of 1, paired with the float scaling factor on the next field.
	/// </summary>
	[JsonProperty("bossItemLevelIncreaseBase")]
	public int BossItemLevelIncreaseBase = 1;

	/// <summary>
	/// Scaling factor 0.2, serialized as "bossItemLevelIncreaseScaling" whatever the C# field is
	/// called.
	/// </summary>
	[JsonProperty("bossItemLevelIncreaseScaling")]
	public float BossItemLevelInceraseScaling = .2f;

	/// <summary>
	/// Production per level for each boss item. Under ObjectCreationHandling.Replace, a cloud copy
	/// of this dictionary replaces the eleven defaults entirely, so any item left out of it is
	/// absent, not defaulted. Defaults run from 800 to 1500.
	/// </summary>
	[JsonProperty("bossItemPPS")]
	public Dictionary<Struts.BossPPSItem, double> BossItemPPSPerLevel = new Dictionary<Struts.BossPPSItem, double>() {
		{ Struts.BossPPSItem.BunnyItem, 1500 },
		{ Struts.BossPPSItem.WitchItem, 1200 },
		{ Struts.BossPPSItem.MeatloafItem, 800 },
		{ Struts.BossPPSItem.RiptideItem, 800 },
		{ Struts.BossPPSItem.QPIDItem, 1500 },
		{ Struts.BossPPSItem.BoleMoleItem, 1500 },
		{ Struts.BossPPSItem.GORGItem, 800 },
		{ Struts.BossPPSItem.DoggoItem, 1200 },
		{ Struts.BossPPSItem.PaperItem, 900 },
		{ Struts.BossPPSItem.ChronosItem, 1500 },
		{ Struts.BossPPSItem.SonoItem, 1500 }
	};

	//Cost for carrot reset
	[JsonProperty("bossCarrotResetCost")]
	public int bossCarrotResetCost = 50;

	/// <summary>
	/// Six bosses in the default rotation. Each entry is serialized as the enum's underlying
	/// number, and a JSON list replaces this one rather than being appended to it. InitGameBalance
	/// calls BossControllerNew.UpdateBossList after a swap.
	/// </summary>
	[JsonProperty("bossRotDefault")]
	public List<BossType> BossRotationDefault = new List<BossType>() { BossType.Sono, BossType.BoleMole, BossType.Riptide, BossType.Meatloaf, BossType.GORG, BossType.Witch };
	#endregion

	#region Seasonal Bosses
	/// <summary>
	/// Kill count for the seasonal boss quest, 50. Like the reward below, it is an ObscuredInt
	/// handled by the converter in jsonSettings.
	/// </summary>
	[JsonProperty("sBossKCnt")]
	public ObscuredInt SeasonalBossKillQuest = 50;

	/// <summary>
	/// Reward for the seasonal boss quest, also 50 by default but keyed separately as "sBossRew".
	/// </summary>
	[JsonProperty("sBossRew")]
	public ObscuredInt SeasonalBossQuestReward = 50;
	#endregion

	#region Chests
	/// <summary>
	/// No JsonProperty, so the key is "ChestDef". The whole ChestDrops object is replaced, not
	/// merged, when a JSON copy carries it.
	/// </summary>
	public ChestDrops ChestDef = new ChestDrops();

	/// <summary>
	/// Sync blocks per chest, 100. It is an ObscuredInt, unlike the double and int sink fields that
	/// follow.
	/// </summary>
	[JsonProperty("pSyncPCh")]
	public ObscuredInt pickSyncBlocksPerChest = 100;

	/// <summary>
	/// Double holding 50 blocks left for the pickaxe sink.
	/// </summary>
	[JsonProperty("pSinkBLft")]
	public double pickSinkBlocksLeft = 50;
	//This triggers the pickaxesync popup occasionally
	[JsonProperty("pSinkFrRfl")]
	public int pickSinkFreeRefills = 3;

	/// <summary>
	/// 12 * 60 * 60 = 43200 seconds, that is twelve hours, stored as a double.
	/// </summary>
	[JsonProperty("pSinkRflTm")]
	public double pickSinkRefillTime = 12 * 60 * 60;

	/// <summary>
	/// Chest multiplier, default 1.
	/// </summary>
	[JsonProperty("cMultVal")]
	public int ChestMultValue = 1;

	/// <summary>
	/// Premium chest costs: gold 150, diamond 500 and super magical 800, while each seasonal or
	/// event chest below defaults to 400. All are ObscuredInt.
	/// </summary>
	[JsonProperty("gLgChCost")]
	public ObscuredInt GoldPremiumChestCost = 150; 

	/// <summary>
	/// Diamond premium chest, 500, keyed "dLgChCost".
	/// </summary>
	[JsonProperty("dLgChCost")]
	public ObscuredInt DiamondPremiumChestCost = 500;

	/// <summary>
	/// Super magical premium chest, 800, the highest of the premium costs.
	/// </summary>
	[JsonProperty("SMLgChCost")]
	public ObscuredInt SuperMagicalPremiumChestCost = 800;

	/// <summary>
	/// Pumpkin premium chest, 400.
	/// </summary>
	[JsonProperty("PmpkLgChCost")]
	public ObscuredInt PumpkinPremiumChestCost = 400;

	/// <summary>
	/// Harvest premium chest, 400.
	/// </summary>
	[JsonProperty("HrvstLgChCost")]
	public ObscuredInt HarvestPremiumChestCost = 400;

	/// <summary>
	/// Winter premium chest, 400.
	/// </summary>
	[JsonProperty("WntrLgChCost")]
	public ObscuredInt WinterPremiumChestCost = 400;

	/// <summary>
	/// Easter premium chest, 400.
	/// </summary>
	[JsonProperty("EstrLgChCost")]
	public ObscuredInt EasterPremiumChestCost = 400;
	
	/// <summary>
	/// Boss rush premium chest, 400.
	/// </summary>
	[JsonProperty("BrusLgChCost")]
	public ObscuredInt BossRushPremiumChestCost = 400;

	/// <summary>
	/// Premium chest keyed "MLPLgChCost", 400.
	/// </summary>
	[JsonProperty("MLPLgChCost")]
	public ObscuredInt MLPartyPremiumChestCost = 400;

	/// <summary>
	/// Unlike the other premium chest costs, this has no JsonProperty, so it is written under its
	/// C# name. Renaming the field changes its key and the hashed text.
	/// </summary>
	public ObscuredInt HeartLargePremiumChestCost = 400;
	#endregion

	#region Tutorial
	/// <summary>
	/// Tutorial thresholds: pick counts are doubles (100 to open the store, 10 to buy a block),
	/// while the block counts for chest and boss are ints of 10.
	/// </summary>
	[JsonProperty("pCntOpenStr")]
	public double tutPickCountOpenStore = 100;
	/// <summary>
	/// Second tutorial pick count, 10, keyed "pCntBuyBlock".
	/// </summary>
	[JsonProperty("pCntBuyBlock")]
	public double tutPickCountBuyBlock = 10;
	/// <summary>
	/// Blocks required before the tutorial chest, 10.
	/// </summary>
	[JsonProperty("blksReq4Chst")]
	public int tutBlocksRequiredForChest = 10;
	/// <summary>
	/// Blocks required before the tutorial boss, 10, keyed "blks4boss".
	/// </summary>
	[JsonProperty("blks4boss")]
	public int tutBlocksRequiredForBoss = 10;
	#endregion

	#region Game Balance
	/// <summary>
	/// Chest memory values come in organic and IAP pairs: organic 200 and IAP 10, with the same two
	/// numbers repeated for event pickaxes under separate keys.
	/// </summary>
	[JsonProperty("ChMemOP")]
	public int ChestMemoryOrganicPickaxe = 200;

	/// <summary>
	/// IAP counterpart of the organic value above, 10.
	/// </summary>
	[JsonProperty("ChMemIP")]
	public int ChestMemoryIAPPickaxe = 10;

	/// <summary>
	/// Event version of the organic value, 200, keyed "ChMemEvOP".
	/// </summary>
	[JsonProperty("ChMemEvOP")]
	public int ChestMemoryOrganicEventPickaxe = 200;

	/// <summary>
	/// Event version of the IAP value, 10, keyed "ChMemEvIP".
	/// </summary>
	[JsonProperty("ChMemEvIP")]
	public int ChestMemoryIAPEventPickaxe = 10;

	//How many blocks does it take to get chest discovery
	[JsonProperty("chDisCt")]
	public int chestDiscoveryBlockCounter = 1000;

	/// <summary>
	/// The five chest weights sum to 120 + 18 + 4 + 1 + 0 = 143. Iron's 120 is about 84% of that
	/// total, silver about 12.6%, gold about 2.8% and diamond about 0.7%.
	/// </summary>
	[JsonProperty("chIw")]
	public int ironChestWeight = 120;

	/// <summary>
	/// Silver weight, 18 of the 143 total.
	/// </summary>
	[JsonProperty("chSw")]
	public int silverChestWeight = 18;

	/// <summary>
	/// Gold weight, 4 of the 143 total.
	/// </summary>
	[JsonProperty("chGw")]
	public int goldChestWeight = 4;

	/// <summary>
	/// Diamond weight, 1, the smallest non-zero weight.
	/// </summary>
	[JsonProperty("chDw")]
	public int diamondChestWeight = 1;

	/// <summary>
	/// Zero weight. It contributes nothing to the 143 total.
	/// </summary>
	[JsonProperty("chSMw")]
	public int supmagChestWeight = 0;


	//Timeout between consiecutive Present visits
	[JsonProperty("ppkvcd")]
	public int papaKlausVisitCooldown = 30 * 60;

	#endregion
	#region Boss Rush constants
	/// <summary>
	/// Boss rush timers are in seconds: the cooldown and the loss cooldown are both 30 * 60 = 1800,
	/// and the increase is 10 * 60 = 600.
	/// </summary>
	[JsonProperty("bossrushcd")]
	public int bossRushCooldown = 30 * 60;

	/// <summary>
	/// Cooldown after a loss, 1800 seconds by default, the same as the base cooldown but keyed
	/// separately.
	/// </summary>
	[JsonProperty("bossrushcdloss")]
	public int bossRushCooldownLoss = 30 * 60;

	/// <summary>
	/// Cooldown increase of 600 seconds, that is ten minutes.
	/// </summary>
	[JsonProperty("bossrushcdinc")]
	public int bossRushCooldownIncrease = 10 * 60;

	/// <summary>
	/// Runic cost for boss rush, 10, keyed "bossrushrncost".
	/// </summary>
	[JsonProperty("bossrushrncost")]
	public int bossRushRunicCost = 10;

	/// <summary>
	/// Time increase, 15, a bare int with no unit multiplication, unlike the cooldowns above.
	/// </summary>
	[JsonProperty("bossrushtimeinc")]
	public int bossRushTimeIncrease = 15;
	#endregion

	#region Offerwall
	/// <summary>
	/// Ten entries summing to 6, non-zero only at indices 0, 3 and 7 (1, 2 and 3). As an array it
	/// is always replaced whole from JSON.
	/// </summary>
	[JsonProperty("fChRcy")]
	public int[] FreeRunicCycle = { 1, 0, 0, 2, 0, 0, 0, 3, 0, 0 };

	/// <summary>
	/// 7 * 24 * 60 * 60 = 604800 seconds, that is seven days, as the maximum background production
	/// span.
	/// </summary>
	[JsonProperty("bkprodmax")]
	public int MaxBackgroundProductionSeconds = 7 * 24 * 60 * 60;

	/// <summary>
	/// Offerwall override, true by default.
	/// </summary>
	[JsonProperty("owoverride")]
	public bool offerwallOverride = true;

	/// <summary>
	/// Mob roll interval, a float of 30.
	/// </summary>
	[JsonProperty("mobInt")]
	public float mobRollInterval = 30f;

	/// <summary>
	/// Roll chance held as a fraction, 0.25, next to a chest mob chance of 0.05.
	/// </summary>
	[JsonProperty("mobR")]
	public double mobRollChance = 0.25;

	/// <summary>
	/// Chest mob chance, 0.05, one fifth of mobRollChance.
	/// </summary>
	[JsonProperty("chMobR")]
	public double chestMobChance = 0.05;

	/// <summary>
	/// Block progress requirement of 10000, keyed "discB".
	/// </summary>
	[JsonProperty("discB")]
	public int discBlockProgressReq = 10000;

	/// <summary>
	/// 4 * 60 * 60 = 14400 seconds, that is four hours, stored as a double.
	/// </summary>
	[JsonProperty("discR")]
	public double discPassiveReset = 4 * 60 * 60;
	#endregion

	#region Runic Purchase Packs
	//How many runic do you get
	[JsonProperty("rC_xs")]
	public int RunicCount_XSmall = 30;

	/// <summary>
	/// Pack sizes rise through 30, 100, 330, 800, 2150 and 4800 from extra small to extra extra
	/// large, with a separate free amount of 60.
	/// </summary>
	[JsonProperty("rC_s")]
	public int RunicCount_Small = 100;

	/// <summary>
	/// Medium pack, 330.
	/// </summary>
	[JsonProperty("rC_m")]
	public int RunicCount_Med = 330;
	
	/// <summary>
	/// Large pack, 800.
	/// </summary>
	[JsonProperty("rC_l")]
	public int RunicCount_Large = 800;
	
	/// <summary>
	/// Extra large pack, 2150.
	/// </summary>
	[JsonProperty("rC_xl")]
	public int RunicCount_XLarge = 2150;

	/// <summary>
	/// Extra extra large pack, 4800, the largest count.
	/// </summary>
	[JsonProperty("rC_xxl")]
	public int RunicCount_XXLarge = 4800;

	/// <summary>
	/// Free grant, 60, keyed "rC_fg".
	/// </summary>
	[JsonProperty("rC_fg")]
	public int RunicCount_Free = 60;
	#endregion

	#region Ender Costs
	/// <summary>
	/// Ender chest cost, 3, keyed "eChCost".
	/// </summary>
	[JsonProperty("eChCost")]
	public int enderChestCost = 3;

	/// <summary>
	/// Ability slot cost of 10, the same as the artifact slot cost below.
	/// </summary>
	[JsonProperty("aSlotCost")]
	public int abilitySlotEnderCost = 10;

	/// <summary>
	/// Amulet cost, 15, the highest of the ender costs in this group.
	/// </summary>
	[JsonProperty("eAmuletCost")]
	public int enderAmuletEnderCost = 15;

	/// <summary>
	/// Artifact slot ender cost, 10. It is separate from ArtifactSlotRunicCost, which is 100.
	/// </summary>
	[JsonProperty("artSlotCost")]
	public int artifactSlotEnderCost = 10;

	/// <summary>
	/// Skill tree transcend cost, 1.
	/// </summary>
	[JsonProperty("treeTranCost")]
	public int skillTreeTranscendEnderCost = 1;
	#endregion

	#region Runic Costs
	/// <summary>
	/// Cost of 25 for the pickaxe keyed "ePickCost".
	/// </summary>
	[JsonProperty("ePickCost")]
	public int eyeEnderPickaxeEnderCost = 25;

	/// <summary>
	/// Mob summon cost, 5.
	/// </summary>
	[JsonProperty("sMsum")]
	public int mobSummonCost = 5;

	/// <summary>
	/// Cooldown refresh cost, 25.
	/// </summary>
	[JsonProperty("sCDr")]
	public int cooldownRefreshCost = 25;

	/// <summary>
	/// Skill tree reset cost, 30.
	/// </summary>
	[JsonProperty("sSRe")]
	public int skillTreeResetCost = 30;

	/// <summary>
	/// Artifact slot runic cost, 100, ten times the ender slot cost above.
	/// </summary>
	[JsonProperty("aScR")]
	public int ArtifactSlotRunicCost = 100;
	#endregion
	#region Artifact Values
	/// <summary>
	/// Default artifact skill weight, 100, keyed "artDweight".
	/// </summary>
	[JsonProperty("artDweight")]
	public int DefaultArtifactSkillWeight = 100;

	/// <summary>
	/// No JsonProperty, so the key is "ArtifactSkillWeight". It holds a single entry, BlockAdder at
	/// 30, and a JSON copy replaces the whole dictionary.
	/// </summary>
	public Dictionary<SkillType, int> ArtifactSkillWeight = new Dictionary<SkillType, int>() {
		{ SkillType.BlockAdder, 30 }
	};

	/// <summary>
	/// Artifact costs come in scalar, exponent, offset and cap groups for upgrade, reroll and
	/// trash. The upgrade group has the steepest exponent (1.8 against 1.4 and 1.2) and the highest
	/// cap (1000 against 150 and 100). InitGameBalance clears the artifact cost cache so new values
	/// apply.
	/// </summary>
	[JsonProperty("aUpSc")]
	public double ArtifactUpgradeScalar = 1.20d;

	/// <summary>
	/// Upgrade exponent, 1.8, the steepest of the three groups.
	/// </summary>
	[JsonProperty("aUpExp")]
	public double ArtifactUpgradeExp = 1.8d;

	/// <summary>
	/// Upgrade offset, 1. The reroll and trash offsets default to 0.
	/// </summary>
	[JsonProperty("aUpOff")]
	public int ArtifactUpgradeOffset = 1;		
	/// <summary>
	/// The underscore is a digit separator, so this is 1000.
	/// </summary>
	[JsonProperty("aUpCap")]
	public int ArtifactUpgradeCap = 1_000;

	/// <summary>
	/// Reroll scalar, 1.
	/// </summary>
	[JsonProperty("aRollSc")]
	public double ArtifactRerollScalar = 1d;

	/// <summary>
	/// Reroll exponent, 1.4.
	/// </summary>
	[JsonProperty("aRollExp")]
	public double ArtifactRerollExp = 1.4d;

	/// <summary>
	/// Reroll offset, 0.
	/// </summary>
	[JsonProperty("aRollOff")]
	public int ArtifactRerollOffset = 0;
	/// <summary>
	/// Reroll cap, 150.
	/// </summary>
	[JsonProperty("aRollCap")]
	public int ArtifactRerollCap = 150;

	/// <summary>
	/// Trash scalar, 1.
	/// </summary>
	[JsonProperty("aTraSc")]
	public double ArtifactTrashScalar = 1d;

	/// <summary>
	/// Trash exponent, 1.2, the shallowest of the three groups.
	/// </summary>
	[JsonProperty("aTraExp")]
	public double ArtifactTrashExp = 1.2d;

	/// <summary>
	/// Trash offset, 0.
	/// </summary>
	[JsonProperty("aTraOff")]
	public int ArtifactTrashOffset = 0;
	/// <summary>
	/// Trash cap, 100, the lowest of the three caps.
	/// </summary>
	[JsonProperty("aTraCap")]
	public int ArtifactTrashCap = 100;
	#endregion

	#region Subscription Values
	/// <summary>
	/// Subscription drip of 20 against a cap of 1000, so 50 drips reach the cap from zero.
	/// </summary>
	[JsonProperty("subRncDrip")]
	public ObscuredInt SubscriptionRunicDrip = 20;

	/// <summary>
	/// Subscription cap, 1000, an ObscuredInt like the drip.
	/// </summary>
	[JsonProperty("subRncCap")]
	public ObscuredInt SubscriptionRunicCap = 1000;
	#endregion

	#region Misc
	/// <summary>
	/// Auto pick time, 0.35, a float.
	/// </summary>
	[JsonProperty("autoPkTime")]
	public float AutoPickTime = .35f;

	/// <summary>
	/// Wave timer of 5, keyed "frankPieBossWaveTimer".
	/// </summary>
	[JsonProperty("frankPieBossWaveTimer")]
	public float frankPieWaveTime = 5f;

	/// <summary>
	/// Held as a float, 20, though it names a count of mobs.
	/// </summary>
	[JsonProperty("harvestPickaxeMobsToSummon")]
	public float harvestPickaxesMobsToSummon = 20f;
	#endregion
	#region Team Quest
	/// <summary>
	/// Team quest select and reroll each cost 25 runic, or 5 by the ad route.
	/// </summary>
	[JsonProperty("tSelectRCost")]
	public int teamSelectRunicCost = 25; //cost to select team quest

	/// <summary>
	/// Team quest reroll by runic, 25.
	/// </summary>
	[JsonProperty("tResetRCost")]
	public int teamResetRunicCost = 25; //cost to reroll team quest

	/// <summary>
	/// Team quest reroll by ad, 5.
	/// </summary>
	[JsonProperty("tResetACost")]
	public int teamResetAdCost = 5; //ad cost to reroll team quest
	#endregion
	/// <summary>
	/// This field and the four after it, the fish quest values and several tables below have no
	/// JsonProperty. They are written under their C# names, so renaming any of them changes both
	/// its JSON key and the hashed text.
	/// </summary>
	public int rerollGoalsCost = 5;
	public int goldCoinsPotCost = 15;
	public int potTotalCoinsRequirement = 100;
	public int luckyBiomeSeconds = 90;
	/// <summary>
	/// A float multiplier, 1.15, as opposed to the flat int costs around it.
	/// </summary>
	public float baseMultiplierPartUpgradeCost = 1.15f;
	#region Fish Quest
	/// <summary>
	/// Fish coin cost, 10.
	/// </summary>
	public int fishCoinCost = 10;
	/// <summary>
	/// Rod multiplier exponent, an int of 10.
	/// </summary>
	public int fishRodMultiplierExp = 10;
	/// <summary>
	/// Base rod wait time, 30.
	/// </summary>
	public int baseWaitTimeFishRod = 30;

	//Special event actual values -> block index
	public Dictionary<SpecialEvent, ItemCostGameBalance> teamItemCostToContribute = new Dictionary<SpecialEvent, ItemCostGameBalance>() {
		{SpecialEvent.TeamEliteEvent, new ItemCostGameBalance(){blockCost=BlockIndex.EnchantArrow,costInt=25}},
	};

	/// <summary>
	/// Max rod level calculation, 100.
	/// </summary>
	public int maxRodLevelCalculation = 100;
	#endregion

	#region Buff Quest
	/// <summary>
	/// Buff quest selection costs 25 runic, but the field on the next line holds a separate
	/// non-mobile cost of 5, and that one has no JSON key other than its C# name.
	/// </summary>
	[JsonProperty("bSelect")]
	public int buffSelectRunicCost = 25; //cost to select buff quest

	/// <summary>
	/// Non-mobile selection cost, 5.
	/// </summary>
	public int buffSelectRunicCostForNonMobile = 5; //cost to select buff quest

	/// <summary>
	/// Buff quest reroll by runic, 25.
	/// </summary>
	[JsonProperty("bResetRunicCost")]
	public int buffSelectRunicResetCost = 25; //cost to reroll buffquest

	/// <summary>
	/// Buff quest reroll by ad, 5.
	/// </summary>
	[JsonProperty("bResetAdCost")]
	public int buffResetAdCost = 5; //ad cost to reroll buff quest
	#endregion
	#region Mythic system
	/// <summary>
	/// Five mythic items, each costing 25 of its own block type. PPSPercentPrestige is a fraction
	/// ranging from 0.035 to 0.075, and a JSON copy of the dictionary replaces all five entries.
	/// </summary>
	public Dictionary<MythicalPPSItemType, MythicalBalanceStruct> mythicItemBalance = new Dictionary<MythicalPPSItemType, MythicalBalanceStruct>() {
		{
			MythicalPPSItemType.LegendaryContraptionOfTheEnd, new MythicalBalanceStruct(){BlockCostType=BlockIndex.FableOfPearls, BlockCost=25, PPSPercentPrestige= 0.035d}
		},
		{
			MythicalPPSItemType.MythicalMachineOfFrost, new MythicalBalanceStruct(){BlockCostType=BlockIndex.TearsOfFrost, BlockCost=25, PPSPercentPrestige= 0.05d}
		},
		{
			MythicalPPSItemType.DominatingDeviceOfIron, new MythicalBalanceStruct(){BlockCostType=BlockIndex.StrengthOfIron, BlockCost=25, PPSPercentPrestige= 0.04d}
		},
		{
			MythicalPPSItemType.FabledGuantletOfFire, new MythicalBalanceStruct(){BlockCostType=BlockIndex.BlowsOfFire, BlockCost=25, PPSPercentPrestige= 0.05d}
		},
		{
			MythicalPPSItemType.DaringDoodadOfDiscovery, new MythicalBalanceStruct(){BlockCostType=BlockIndex.EmeraldsOfChaos, BlockCost=25, PPSPercentPrestige= 0.075d}
		}
	};

	#endregion
	#region CTA

	/// <summary>
	/// Six entries: 1, 1, 3, 5, 7, 14.
	/// </summary>
	public int[] CTASuspendMap = { 1, 1, 3, 5, 7, 14 };

	/// <summary>
	/// Seventeen entries: nine worth 50, one worth 75 and seven set to 0. The zero entries still
	/// keep their keys in the table.
	/// </summary>
	public Dictionary<ConditionalCTA, int> CTARunicRewards = new Dictionary<ConditionalCTA, int>() {
		{ ConditionalCTA.SocialTwitter, 50 },
		{ ConditionalCTA.SocialInstagram, 50 },
		{ ConditionalCTA.SocialFacebook, 50 },
		{ ConditionalCTA.SocialDiscord, 50 },
		{ ConditionalCTA.SocialReddit, 50 },
		{ ConditionalCTA.InviteFriend, 75 },
		{ ConditionalCTA.SocialDoggo, 50 },
		{ ConditionalCTA.InviteFriendsPickaxe, 0 },
		{ ConditionalCTA.SpecialOfferNew, 0 },
		{ ConditionalCTA.SocialCoffeeCraze, 0 },
		{ ConditionalCTA.SocialMergeCrafter, 0 },
		{ ConditionalCTA.SocialMergeCrafterPreReg, 0 },
		{ ConditionalCTA.EmailLink, 50 },
		{ ConditionalCTA.SocialMergeCrafterWishlist, 0 },
		{ ConditionalCTA.SocialMergeCrafterSteamReview, 50 },
		{ ConditionalCTA.SocialNimrodsWishlist, 50},
		{ ConditionalCTA.MeatloafGiveaway, 0},
	};
	#endregion

	#region Ender Limits

	/// <summary>
	/// Caps on what a pickaxe can yield: 10 ender pearls and 3 ender chests.
	/// </summary>
	[JsonProperty("mEnderPearlsFP")]
	public int maxEnderPearlsEarnedFromPickaxe = 10;

	/// <summary>
	/// Ender chest cap, 3.
	/// </summary>
	[JsonProperty("mEnderChestsFP")]
	public int maxEnderChestsEarnedFromPickaxe = 3;

	#endregion

	/// <summary>
	/// Held as the fraction 0.5, not as 50.
	/// </summary>
	public float eventQuestsEliteBonusPercent = 0.5f;
	/// <summary>
	/// Block counts rise through the three void states: 500, 800 and 1350.
	/// </summary>
	public Dictionary<VoidEffect.VoidState, int> blocksRequiredForVoidPhase = new Dictionary<VoidEffect.VoidState, int>() {
		{VoidEffect.VoidState.Sigmoid,500},
		{VoidEffect.VoidState.Null,800},
		{VoidEffect.VoidState.Lux,1350}
	};
	#endregion

	//Validates that the file has not been tampered with.
	public bool IsValid() {
		// An empty hash fails at once, before any serialization. This covers default instances and
		// any instance already rejected by an earlier call.
		if (gameBalanceHash == "")
			return false;

		// Keeps the stored hash so it can be compared and restored.
		string curVal = gameBalanceHash;

		// The hash field is part of the serialized text, so it must be emptied to reproduce
		// exactly the string SetHashAndVersion hashed when it also had an empty hash. Leaving it
		// in would hash different text and never match.
		gameBalanceHash = "";
		// Any change to a serialized field value, or any field added or removed since the hash was
		// written, changes this text. A copy saved before such a change then fails here.
		string serializedHash = Fentetix.Encryption.GenerateSHA256HashFromSalt(GenerateSalt());

		// Plain ordinal string equality between the stored and the regenerated value.
		if (curVal == serializedHash) {
			// Restores the hash only on a match, so an accepted instance keeps its seed for later
			// saves.
			gameBalanceHash = curVal;
			return true;
		}


		// On a mismatch the field stays empty, so the instance no longer carries its original
		// seed, and any later IsValid call on it returns false at the first test.
		return false;

	}

	/// <summary>
	/// Sets only gameBalanceHash. The version fields keep whatever values the instance already
	/// holds.
	/// </summary>
	public void SetHashAndVersion() {
		//Clear balance hash to properly generate it
		gameBalanceHash = "";
		// Computed with the hash field empty, matching the state IsValid recreates before it
		// regenerates.
		string balanceHash = Fentetix.Encryption.GenerateSHA256HashFromSalt(GenerateSalt());
		//Verification hash for prevententing tampering
		gameBalanceHash = balanceHash;
	}

	/// <summary>
	/// Serializes the whole instance with jsonSettings, appends a constant suffix, encodes the text
	/// as UTF-8, then as Base64. The same field values and settings always give the same string,
	/// which is what lets IsValid compare against the value SetHashAndVersion stored.
	/// </summary>
	string GenerateSalt() {
		// Relies on SerializeGameBalanceToString, so any change to jsonSettings or to the
		// serialized fields changes every salt and hash.
		string saltText = SerializeGameBalanceToString(this) + "BALANCE_SALT_PLACEHOLDER";
		// Base64 of the UTF-8 bytes, so the salt is plain ASCII whatever characters the JSON
		// holds.
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(saltText));
	}

	//Validates gamebalance for corrupted data, currently only checking some fields
	public bool IsGameBalanceValidator() {
		// Short-circuits, so the biome cost check runs only if every pickaxe passes. Neither check
		// looks at BiomeDef or at any scalar field.
		return checkPickaxeDefValidator()
		    && checkBiomeCostValidator();
	}

	//Checks basic validity of pickaxe balance
	private bool checkPickaxeDefValidator() {
		//Validate that we don't have bad pick data
		foreach (KeyValuePair <Pickaxe, PickaxeController.PickaxeBlueprint> pb in PickaxeDef) {
			// Rejects a negative damage or block cost, or a crit chance outside 0 to 100
			// inclusive. For example, 0.16 passes, while -0.01 or 150 fails. Zero damage or zero
			// cost passes.
			if (pb.Value.baseDamage < 0 || pb.Value.blockCost < 0 || pb.Value.critChance < 0 || pb.Value.critChance > 100)
				return false;
		}
		// An empty PickaxeDef returns true.
		return true;
	}

	//Checks basic validity of biome cost data
	private bool checkBiomeCostValidator() {
		//Check for bad or null values
		foreach (KeyValuePair <Biomes, ItemCost> costDef in BiomeCost) {
			// A cost of 0 or below fails. For example, ChronosLair's cost of 1 passes. Biomes with
			// no entry, such as Plain, are not checked at all.
			if (costDef.Value.cost <= 0) //Should never be 0
				return false;
		}
		// An empty BiomeCost returns true.
		return true;
	}

	/// <summary>
	/// When the client is not logged in, a first call asks PFAuthController to authenticate and
	/// calls back here with retryCall true. If the client is still not logged in on that retry, the
	/// method returns, so the chain stops after one retry. When logged in, it runs the
	/// RetrieveGameBalance cloud script with the current live instance's major and minor versions.
	/// </summary>
	public static void CheckCloudBalance(bool retryCall = false) {
		// The login check must come first, because the cloud script call below is only made for a
		// logged-in client.
		if (!PlayFabClientAPI.IsClientLoggedIn()){
			// The retry came back still unauthenticated, so the method gives up silently and the
			// current balance stays in use.
			if (retryCall)
				return;
			//run again after auth if we aren't authed. recursive call with retryCall
			PFAuthController.AuthRetryWithCallback(() => CheckCloudBalance(true));
			// Returns now; the rest of the work happens, if at all, in the callback.
			return;
		}
		// The anonymous object's property names become the parameter names the cloud script
		// receives.
		PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest {
			FunctionName = "RetrieveGameBalance",
			FunctionParameter = new { versionNumber = gameBalance.GameBalanceVersionString, miniorVersionNumber = gameBalance.GameBalanceMinorVersionNumber }
		}, OnCloudBalanceCheckResult, (PlayFabError e) => {
			// Transport or API failures are only logged, and the live balance is left as it is.
			Analytics.LogPFError("RetrieveGameBalance", e);
		});
	}

	/// <summary>
	/// A script error is logged, a non-null result is parsed, and a null result does nothing, so
	/// the live balance is unchanged in both of those cases.
	/// </summary>
	private static void OnCloudBalanceCheckResult(ExecuteCloudScriptResult result) {
		// A script-side error comes back inside a successful call, so it is checked here rather
		// than in the error callback.
		if (result.Error != null) {
			Analytics.LogEvent(AnalyticsEvent.Error, new Dictionary<string, object>() {
				{ "content", "GameBalance" },
				{ "type", "Error" },
				{ "error", $"OnCloudBalanceCheckResult-Error:{result.Error.Message}" }
			});
		} else if (result.FunctionResult != null) {
			// Parsing, validation and saving all happen from here.
			deserializeCloudGameBalance(result);
		}
	}

	//Fetch the game balance - ClientAuthenticate must have been called and returned before this is called.
	private static void deserializeCloudGameBalance(ExecuteCloudScriptResult result) {
		// Any failure from parsing through InitCloudGameBalance, including the file write, lands
		// in the single catch below and is logged, not rethrown.
		try {
			// Parses the script result's text with jsonSettings. Keys missing from it keep their
			// field defaults, and collections present in it replace the defaults whole.
			GameBalance tmpGameBalance = JsonConvert.DeserializeObject<GameBalance>(result.FunctionResult.ToString(), jsonSettings);
			if (tmpGameBalance != null) {
				// Hands the copy on for validation and, if it is accepted, for saving.
				InitCloudGameBalance(tmpGameBalance);
			} else {
				// Turns a null parse into an exception so it is logged by the same catch.
				throw new Exception("GB was null");
			}
		} 
		catch (Exception ex)
		{
			Analytics.LogEvent(AnalyticsEvent.Error, new Dictionary<string, object>() {
				{ "content", "GameBalance" },
				{ "type", "Error" },
				{ "error", $"OnCloudBalanceCheckResult:{ex.Message}" }
			});
		}
	}

	/// <summary>
	/// Saves only a copy that InitGameBalance accepted, so a rejected cloud copy never overwrites
	/// gb.json.
	/// </summary>
	private static void InitCloudGameBalance(GameBalance gbInstance) {
		// Returns true only after the copy has become the live balance.
		if (InitGameBalance(gbInstance)) {
			// Rehashes and writes the accepted copy so a later CheckLocalBalance can load it.
			SaveGameBalanceData(gbInstance);
		}
	}

	/// <summary>
	/// Loads gb.json if it exists, and does nothing if it is missing, leaving the defaults live.
	/// Errors from the path or existence check are logged here; parse errors are logged inside
	/// deserializeLocalGameBalance.
	/// </summary>
	public static void CheckLocalBalance() {
		// The same path SaveGameBalanceData writes to.
		string gameBalanceFilePath = Path.Combine(GameData.StoragePath, "gb.json");
		try {
			// A missing file is the normal first-run case and is not treated as an error.
			if (File.Exists(gameBalanceFilePath)) {
				deserializeLocalGameBalance(gameBalanceFilePath);
			}
		} catch (Exception e) {
			// Only failures outside deserializeLocalGameBalance reach this catch, because that
			// method catches its own exceptions.
			Analytics.LogEvent(AnalyticsEvent.Error, new Dictionary<string, object>() {
				{ "content", "GameBalance" },
				{ "type", "Error" },
				{ "error", $"CheckLocalBalanceFileIO:{e.Message}" }
			});
		}
	}

	/// <summary>
	/// Reads and validates the local copy but never saves it back, since the file already holds
	/// this content.
	/// </summary>
	private static void deserializeLocalGameBalance(string filePath) {
		try {
			// Reads the whole file and parses it with the same settings used when it was written.
			GameBalance tmpGameBalance = JsonConvert.DeserializeObject<GameBalance>(File.ReadAllText(filePath), jsonSettings);
			if (tmpGameBalance != null) {
				// The return value is ignored: a copy failing the hash or version check leaves the
				// current balance live and the file untouched.
				InitGameBalance(tmpGameBalance);
			} else {
				// Turns a null parse into an exception so the same catch logs it.
				throw new Exception("GB was null");
			}
		} catch (Exception e) {
			Analytics.LogEvent(AnalyticsEvent.Error, new Dictionary<string, object>() {
				{ "content", "GameBalance" },
				{ "type", "Exception" },
				{ "error", $"CheckLocalBalanceThread:{e.Message}" }
			});
		}
	}

	//This is the common function for validating a balance object and deciding if it should be set as the current Game Balance
	private static bool InitGameBalance(GameBalance gameBalanceInstance) {
		// Requires both a matching seed hash and an exact major version match. IsValid runs first,
		// so a copy whose hash fails is rejected before its version is read, and it is left with
		// an empty hash.
		if (gameBalanceInstance.IsValid() && gameBalanceInstance.GameBalanceVersionString == CurrentGameBalanceVersionString) {
			// The swap must come before the refresh calls below, because they read the static
			// gameBalance field.
			gameBalance = gameBalanceInstance; //Set the GB 

			// Rebuilds block data for the current biome from the new tables.
			BiomeController.CurrentBiome.InitBlockData();
			// Applies the day and night cycle to those blocks after they have been rebuilt.
			BiomeController.instance.UpdateBlocksBasedOnDayNightCycle();
			// Pickaxe stats are updated before damage stats in this sequence.
			PickaxeController.UpdatePickaxeStats();
			Damage.UpdateCurrentStats();
			// Production totals are recomputed from the new values.
			GameData.updatePPS();
			SkillController.Instance.RefreshSkillPointCost(); //Forces update of SP cost in case tiers were changed.
			PrestigeController.UpdatePrestigeCost();
			// Item and biome cost caches are cleared so the next lookup recomputes with the new
			// curve values instead of returning old results.
			ItemCostTiers.ClearData(); //Remove stale cached item costs
			BiomeCosts.ClearData(); //Remove stale cached item costs
			// Lets IAP currency observers pick up the new pack counts.
			IAPController.UpdateCurrencySubscribers(); //Update IAP currency observers
			ArtifactController.instance.ClearArtifactCostCache(); //Update Artifact costs
			BossControllerNew.UpdateBossList(); //Update boss list
			// Raised last, so handlers see the new balance with every refresh above already done.
			OnGameBalanceRefreshed?.Invoke();
			return true;

		}
		// A rejected copy changes nothing and is not saved.
		return false;
	}

	/// <summary>
	/// Writes to the same gb.json path that CheckLocalBalance reads.
	/// </summary>
	private static void SaveGameBalanceData(GameBalance gbInstance) {
		string gameBalanceFilePath = Path.Combine(GameData.StoragePath, "gb.json");
		// Must run before serializing so the written "seed" matches what IsValid will regenerate
		// from the written text on the next local load.
		gbInstance.SetHashAndVersion(); //Needs to be done before save
		// Write failures are logged inside serializeGameBalance and not reported back to the
		// caller.
		serializeGameBalance(gbInstance, gameBalanceFilePath); //Save it to local storage
	}

	/// <summary>
	/// Overwrites the whole file in one WriteAllText call, and logs any IO exception instead of
	/// throwing it.
	/// </summary>
	private static void serializeGameBalance(GameBalance gbInstance, string saveStatePath) {
		try {
			// Serializes with the same settings used for hashing and loading.
			File.WriteAllText(saveStatePath, SerializeGameBalanceToString(gbInstance));
		} catch (Exception e) {
			Analytics.LogEvent(AnalyticsEvent.Error, new Dictionary<string, object>() {
				{ "content", "GameBalance" },
				{ "type", "Error" },
				{ "error", $"SaveGameBalanceData:{e.Message}" }
			});
		}
	}

	/// <summary>
	/// The one serialization entry point, used both for the file text and for the hash salt, so
	/// both always share jsonSettings.
	/// </summary>
	public static string SerializeGameBalanceToString(GameBalance gbInstance) {
		return JsonConvert.SerializeObject(gbInstance, jsonSettings);
	}
}
