/*
 * Covers the boss cycle, in three kinds of setup. Some tests add only the controllers they need
 * (StartGame); others build the full scene or the mining HUD. Covered: a boss becoming ready from
 * broken blocks and the summon timer, ready and bought summons, health and invulnerability
 * helpers, fight timers, the QPID projectile loop, the beast's main ability and server-driven boss
 * seasons. State lives in static fields of GameData and BossControllerNew and outlives a single
 * test. The constructor zeroes it, and tests that change static events or season data undo those
 * changes in finally blocks. Time moves only through StandInPlayer.Tick and Advance, so each
 * assertion sits at a known point in the frame sequence.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Naming System.IDisposable again on the class makes the interface map to the Dispose declared
    /// here rather than the base one, so the runner's disposal reaches the timer stop before
    /// base.Dispose runs.
    /// </summary>
    public class BossTests : SceneTest, System.IDisposable
    {
        public BossTests()
        {
            // Fresh arrays of the same length zero every block count, so soul and block assertions
            // later compare against exact numbers rather than deltas.
            GameData.activeBlockInventory = new ObscuredInt[GameData.activeBlockInventory.Length];
            GameData.biomesUnlocked = new ObscuredBool[GameData.biomesUnlocked.Length];
            // Only the plain biome is left unlocked, which keeps the current block in the no-boss
            // beast tap predictable.
            GameData.biomesUnlocked[(int)Biomes.Plain] = true;
            PickaxeController.SwitchPickaxe(Pickaxe.Wood);
            // A fixed seed makes every roll through ResourceManager.rand repeat from run to run.
            ResourceManager.rand = new System.Random(3);
            // Summon progress, timer and index are static, so a previous test's fight would
            // otherwise leave the boss half ready or advance the season order.
            BossControllerNew.blocksForSummon = 0;
            BossControllerNew.bossSummonTimerRemaining = 0;
            BossControllerNew.BossSummonIndex = 0;
            GameData.chestPendingOpenQueue.Clear();
            GameData.chestsOpened = new int[GameData.chestsOpened.Length];
            // These named timers are stopped so their ticks cannot add income or events while the
            // tests advance time.
            foreach (string timer in new[] { "IdleIncome", "PickaxePower", "QPIDTimer" }) TimerController.Stop(timer);
        }

        /// <summary>The host scene's mob roll timer outlives the scene: stopped, as MobTests do.</summary>
        public new void Dispose()
        {
            TimerController.Stop("MobController");
            base.Dispose();
        }

        /// <summary>
        /// Only the controllers the boss tests touch are added, with BossControllerNew last and
        /// returned so callers can use it. The short tick lets the new components run their first
        /// frame before any summon or input.
        /// </summary>
        static BossControllerNew StartGame()
        {
            Add<SkillController>();
            Add<GameLogic>();
            Add<TapClickArea>();
            Add<PickaxeScript>();
            BossControllerNew controller = Add<BossControllerNew>();
            StandInPlayer.Tick(0.01f);
            return controller;
        }

        /// <summary>
        /// Passing false makes this a bought summon, which the third test shows leaves block and
        /// timer progress untouched. The tick gives the controller a frame to spawn the boss before
        /// GetCurrentBoss is read.
        /// </summary>
        static BossScript Summon(BossType type)
        {
            BossControllerNew.SummonBoss(type, false);
            StandInPlayer.Tick(0.01f);
            return BossControllerNew.Instance.GetCurrentBoss();
        }

        static BossHealthHelper AddHealthHelper(BossScript boss)
        {
            BossHealthHelper health = boss.gameObject.AddComponent<BossHealthHelper>();
            health.BossScriptInstance = boss;
            // Each callback gets its own empty event so the helper can invoke it without a null
            // check in the test.
            health.OnInvulnerableHitCallback = new UnityEvent();
            health.OnHitCallback = new UnityEvent();
            health.OnFirstHitCallback = new UnityEvent();
            health.DeathCallback = new UnityEvent();
            // An empty threshold list means no percent events unless a test replaces it.
            health.HealthEvents = new BossHealthHelper.BossHealthPercentEvent[0];
            // Routing death to EndBossSuccess is what turns a kill through this helper into a won
            // fight with its rewards.
            health.DeathCallback.AddListener(boss.EndBossSuccess);
            return health;
        }

        /// <summary>
        /// Press and release sit on separate ticks so the input reads as a full click across two
        /// frames.
        /// </summary>
        static void Click()
        {
            Input.Press(KeyCode.Mouse0);
            StandInPlayer.Tick(0.01f);
            Input.Release(KeyCode.Mouse0);
            StandInPlayer.Tick(0.01f);
        }

        [Fact]
        public void BossBecomesReadyAfterTheBlocksAndTheTimerAndTheReadySummonStartsIt()
        {
            StartGame();
            int readyEvents = 0;
            BossScript started = null;
            System.Action onReady = () => readyEvents++;
            System.Action<BossScript> onStart = b => started = b;
            BossControllerNew.OnBossReady += onReady;
            BossControllerNew.OnBossStart += onStart;
            try
            {
                // One block short of the requirement, so a single broken block reaches it exactly.
                BossControllerNew.blocksForSummon = GameBalance.gameBalance.BossBlockRequirement - 1;
                // With two seconds still on the timer, the blocks alone must not make the boss
                // ready, which the assertion just after checks.
                BossControllerNew.SetTimer(2);

                BlockLevelManager.BreakBlocks(1, 0);
                Assert.Equal(GameBalance.gameBalance.BossBlockRequirement, BossControllerNew.blocksForSummon);
                Assert.False(BossControllerNew.BossIsReady());

                // 2.1 seconds passes the 2-second timer; the ready event must fire once, not once
                // per frame afterward.
                StandInPlayer.Advance(2.1f);
                Assert.Equal(0, BossControllerNew.bossSummonTimerRemaining);
                Assert.Equal(1, readyEvents);

                // A ready summon (true) consumes readiness: blocks go back to 0, the timer
                // restarts at BossTimerBase and the summon index moves from 0 to 1.
                BossControllerNew.SummonBoss(BossType.Meatloaf, true);
                Assert.NotNull(started);
                Assert.Equal(BossType.Meatloaf, started.BossDataObj.BossType);
                // 200 is the Meatloaf's starting health that the health-helper and tap tests also
                // count down from.
                Assert.Equal(200, started.CurrentBossHealth);
                Assert.True(BossControllerNew.BossActive);
                Assert.False(BossControllerNew.BossIsReady());
                Assert.Equal(0, BossControllerNew.blocksForSummon);
                Assert.Equal(GameBalance.gameBalance.BossTimerBase, BossControllerNew.bossSummonTimerRemaining);
                Assert.Equal(1, BossControllerNew.BossSummonIndex);
            }
            finally
            {
                // OnBossReady and OnBossStart are static, so handlers left attached would keep
                // firing into later tests.
                BossControllerNew.OnBossReady -= onReady;
                BossControllerNew.OnBossStart -= onStart;
            }
        }

        [Fact]
        public void TheHudsSummonButtonIsRefusedUntilTheBossIsReadyThenStartsItAndTheIndicatorFollows()
        {
            StartMining();
            UIBossSummonButton button = Object.FindObjectOfType<UIBossSummonButton>();
            GameObject indicator = Object.FindObjectOfType<UIBossReadyIndicator>().targetGameObject;
            // A 60-second timer keeps the boss not ready, so the summon button must stay hidden.
            BossControllerNew.SetTimer(60);
            Assert.False(button.displayRoot.activeSelf);
            // Finishing a load re-evaluates the button, which must still stay hidden because
            // nothing is ready.
            SaveSystem.LoadCompleted(); // a load finishing while no boss is ready
            Assert.False(button.displayRoot.activeSelf);

            // Pressed before the boss is ready: nothing is summoned.
            button.OnButtonPress();
            Assert.False(BossControllerNew.BossActive);

            // Full blocks plus a zero timer is the ready condition; SetTimer(0) alone is enough to
            // refresh both the button and the ready indicator.
            BossControllerNew.blocksForSummon = GameBalance.gameBalance.BossBlockRequirement;
            BossControllerNew.SetTimer(0);
            Assert.True(button.displayRoot.activeSelf);
            Assert.True(indicator.activeSelf);

            // The press now starts the default Meatloaf and hides the button again, since
            // readiness has been spent.
            button.OnButtonPress();
            Assert.Equal(BossType.Meatloaf, BossControllerNew.Instance.GetCurrentBoss().BossDataObj.BossType);
            Assert.False(button.displayRoot.activeSelf);
        }

        [Fact]
        public void AReadySummonWaitsForReadinessBlocksDoNotCountDuringAFightAndOnlyOneBossFights()
        {
            StartGame();
            // Nothing is ready yet, so a ready summon starts no boss.
            BossControllerNew.SummonBoss(BossType.Meatloaf, true);
            Assert.False(BossControllerNew.BossActive);

            // A bought summon leaves the ready state alone.
            BossControllerNew.blocksForSummon = 5;
            // A bought Witch summon fights while the 5 blocks and the index of 0 stay as they
            // were.
            BossScript first = Summon(BossType.Witch);
            Assert.Equal(BossType.Witch, first.BossDataObj.BossType);
            Assert.Equal(5, BossControllerNew.blocksForSummon);
            Assert.Equal(0, BossControllerNew.BossSummonIndex);

            // Blocks broken during a fight are not added to the summon count, so it stays at 5.
            BlockLevelManager.BreakBlocks(3, 0);
            Assert.Equal(5, BossControllerNew.blocksForSummon);

            // A second summon while one boss fights is ignored; the current boss is still the same
            // object.
            BossControllerNew.SummonBoss(BossType.Doggo, false);
            Assert.Same(first, BossControllerNew.Instance.GetCurrentBoss());

            // A boss with no data is not summoned.
            first.EndBossFailure();
            // Once the Witch fight has ended, a type without boss data starts nothing.
            BossControllerNew.SummonBoss(BossType.GORG, false);
            Assert.False(BossControllerNew.BossActive);
        }

        [Fact]
        public void HitsBreakInvulnerabilityFireThresholdsAndTheKillGivesTheBossRewardsOnce()
        {
            StartGame();
            BossScript boss = Summon(BossType.Meatloaf);
            BossHealthHelper health = AddHealthHelper(boss);
            // The invulnerable helper needs three registered hits before its callback clears
            // IsInvulnerable on the health helper.
            BossInvulnerableHelper invulnerable = boss.gameObject.AddComponent<BossInvulnerableHelper>();
            invulnerable.BossHealthInstance = health;
            invulnerable.HitsRequiredToMakeVulnerable = 3;
            invulnerable.OnVulnerableCallback = new UnityEvent();
            invulnerable.OnVulnerableCallback.AddListener(() => health.IsInvulnerable = false);
            health.IsInvulnerable = true;
            // Hits landing while invulnerable are sent to RegisterHit; this is the only link
            // between the two helpers.
            health.OnInvulnerableHitCallback.AddListener(invulnerable.RegisterHit);
            var fired = new List<string>();
            health.OnFirstHitCallback.AddListener(() => fired.Add("first"));
            health.DeathCallback.AddListener(() => fired.Add("death"));
            var half = new UnityEvent();
            half.AddListener(() => fired.Add("half"));
            // A single 0.5 threshold: the half event fires once health has been pushed down past
            // half of 200.
            health.HealthEvents = new[] { new BossHealthHelper.BossHealthPercentEvent { percent = 0.5f, healthEvent = half } };
            int wins = RecordsController.GetIntRecord(Record.MeatloafBossWins);
            int trophies = TrophyController.Instance.TrophyDataCollection[TrophyType.Meatloaf].TimesWon;
            var opened = new List<ChestSize>();
            System.Action<ChestController.ChestOpenAnimation> onOpened = o => opened.Add(o.chestSize);
            // The static chest-opened event is unsubscribed again before the assertions, once the
            // last tick has run.
            ChestController.OnChestOpened += onOpened;

            // The first two 50-point hits land while invulnerable and leave health at 200.
            health.DecrementBossHealth(50);
            health.DecrementBossHealth(50);
            Assert.Equal(200, boss.CurrentBossHealth);
            // The third hit reaches the three-hit count, so the vulnerable callback clears
            // IsInvulnerable.
            health.DecrementBossHealth(50);
            Assert.False(health.IsInvulnerable);

            // After the 120-point hit the list holds first and then half, so the threshold event
            // fires after the first-hit event.
            health.DecrementBossHealth(120);
            Assert.Equal(new[] { "first", "half" }, fired);
            // The 80-point hit finishes the boss. The later 10-point hits, including the one
            // through invulnerability, must add no second death or reward.
            health.DecrementBossHealth(80);
            health.DecrementBossHealth(10);
            health.HitBossThruInvuln(10);
            StandInPlayer.Tick(0.01f);
            // The tick lets the end-of-fight rewards and the chest opening run before the handler
            // is removed.
            ChestController.OnChestOpened -= onOpened;

            Assert.Equal(new[] { "first", "half", "death" }, fired);
            Assert.False(BossControllerNew.BossActive);
            // A destroyed Unity object compares as false, so this checks the boss GameObject is
            // gone.
            Assert.False(boss);
            // A Meatloaf win gives 2 souls, one win record, one trophy win and one meatloaf chest
            // that is opened at once, leaving the pending queue empty.
            Assert.Equal(2, (int)GameData.activeBlockInventory[(int)BlockIndex.MeatloafSoul]);
            Assert.Equal(wins + 1, RecordsController.GetIntRecord(Record.MeatloafBossWins));
            Assert.Equal(trophies + 1, TrophyController.Instance.TrophyDataCollection[TrophyType.Meatloaf].TimesWon);
            Assert.Equal(new[] { ChestSize.meatloaf }, opened);
            Assert.Equal(1, GameData.chestsOpened[(int)ChestSize.meatloaf]);
            Assert.Empty(GameData.chestPendingOpenQueue);
        }

        [Fact]
        public void TheFightTimerFiresItsThresholdsAndRunningOutFailsWithNothingGiven()
        {
            StartGame();
            BossScript boss = Summon(BossType.Doggo);
            BossTimerHelper timer = boss.gameObject.AddComponent<BossTimerHelper>();
            timer.BossScriptInstance = boss;
            int halfway = 0;
            var halfEvent = new UnityEvent();
            halfEvent.AddListener(() => halfway++);
            // A 0.5 event on the fight timer fires somewhere between 20 and 25 seconds into the
            // Doggo fight.
            timer.TimerEvents = new[] { new BossTimerHelper.BossTimerPercentEvent { percent = 0.5f, timerEvent = halfEvent } };
            // The timer helper only sees time through the boss's OnTimerChanged event, so it is
            // wired up here.
            boss.OnTimerChanged.AddListener(timer.CheckTimerValue);
            int wins = RecordsController.GetIntRecord(Record.DoggoBossWins);

            StandInPlayer.Advance(20f);
            Assert.Equal(0, halfway);
            // 25 seconds in, the event has fired exactly once and the fight is still on.
            StandInPlayer.Advance(5f);
            Assert.Equal(1, halfway);
            Assert.True(BossControllerNew.BossActive);

            // At 46 seconds in total the timer has run out: the boss is gone and the threshold did
            // not fire again.
            StandInPlayer.Advance(21f);
            Assert.Equal(1, halfway);
            Assert.False(BossControllerNew.BossActive);
            Assert.False(boss);
            // A failure gives no soul, no win record and opens no doggo chest.
            Assert.Equal(0, (int)GameData.activeBlockInventory[(int)BlockIndex.DoggoSoul]);
            Assert.Equal(wins, RecordsController.GetIntRecord(Record.DoggoBossWins));
            Assert.Equal(0, GameData.chestsOpened[(int)ChestSize.doggo]);
        }

        [Fact]
        public void QpidLoopSpawnsReleasesAndCleansUpItsProjectileOnItsTimer()
        {
            StartGame();
            // The QPID script is added on its own here, not summoned, and every reference it uses
            // is set by hand below.
            QpidBossScript qpid = Add<QpidBossScript>();
            var spawnPoint = new GameObject("SpawnPoint").transform;
            spawnPoint.position = new Vector3(0f, 2f, 0f);
            var camera = new GameObject("Camera").transform;
            camera.position = new Vector3(0f, 0f, -10f);
            // Components are added to the loaded prefab, so every spawned projectile copies them.
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Bosses/QPIDProjectile");
            ProjectileScript projectile = prefab.AddComponent<ProjectileScript>();
            projectile.MoveTowardsHelperInstance = prefab.AddComponent<MoveTowardsGameObjectHelper>();
            projectile.thisCollider = prefab.AddComponent<BoxCollider>();
            // The collider starts disabled on the prefab; the later assertion shows activation is
            // what turns it on.
            projectile.thisCollider.enabled = false;
            var health = qpid.gameObject.AddComponent<BossHealthHelper>();
            health.IsInvulnerable = true;
            BossInvulnerableHelper invulnerable = qpid.gameObject.AddComponent<BossInvulnerableHelper>();
            invulnerable.BossHealthInstance = health;
            // One hit is enough here, so a single projectile reaching the camera clears
            // invulnerability.
            invulnerable.HitsRequiredToMakeVulnerable = 1;
            invulnerable.OnVulnerableCallback = new UnityEvent();
            invulnerable.OnVulnerableCallback.AddListener(() => health.IsInvulnerable = false);
            qpid.PositionToSpawnProjectile = spawnPoint;
            qpid.CameraTransform = camera;
            qpid.ProjectileToSpawn = prefab;
            qpid.BossVulnerableInstance = invulnerable;
            qpid.OnTickEvent = new UnityEvent();
            // Each tick removes the old projectile, spawns a new one and releases it, in that
            // order.
            qpid.OnTickEvent.AddListener(() => { qpid.CleanUpProjectile(); qpid.SpawnProjectile(true); qpid.ActivateProjectile(); });

            qpid.StartMainGamePlayLoop();
            // 0.9 seconds into the loop no tick has happened yet, so no projectile exists.
            StandInPlayer.Advance(0.9f);
            Assert.Empty(Object.FindObjectsOfType<ProjectileScript>());

            // By 1.1 seconds exactly one projectile exists. It belongs to this boss, has no
            // parent, has its collider and mover enabled and moves toward the camera.
            StandInPlayer.Advance(0.2f);
            ProjectileScript flying = Assert.Single(Object.FindObjectsOfType<ProjectileScript>());
            Assert.Same(qpid, flying.BossInstance);
            Assert.Null(flying.transform.parent);
            Assert.True(flying.thisCollider.enabled);
            Assert.True(flying.MoveTowardsHelperInstance.enabled);
            Assert.Same(camera, flying.MoveTowardsHelperInstance.TransformToMoveTowards);
            // The camera sits at z = -10 and the spawn point at z = 0, so a negative z after one
            // second shows the projectile moving toward it.
            StandInPlayer.Advance(1f);
            Assert.True(flying.transform.position.z < 0f);

            // The collision message is sent directly, which registers the single hit needed to
            // make the boss vulnerable.
            flying.gameObject.SendMessage("OnCollisionEnter", new Collision(camera.gameObject));
            Assert.False(health.IsInvulnerable);

            // Five more seconds cover further ticks. The first projectile has been cleaned up and
            // only the newest one remains.
            StandInPlayer.Advance(5f);
            Assert.False(flying);
            Assert.Single(Object.FindObjectsOfType<ProjectileScript>());
        }

        [Fact]
        public void BeastMainAbilityEndsEachBossAsItsTypeMapsAndBreaksABlockWithNoBoss()
        {
            StartGame();
            // The ability is tried against each boss in turn, with a fresh summon for each. OnTap
            // counts every click that the ability accepts.
            TheBeastPrimaryAbility beast = Add<TheBeastPrimaryAbility>();
            beast.cameraShakeHelper = Add<CameraShakeHelper>();
            beast.OnTap = new UnityEvent();
            int taps = 0;
            beast.OnTap.AddListener(() => taps++);

            // Before isReadyToSwip is set a click does nothing, not even the tap event.
            Click();
            Assert.Equal(0, taps);
            beast.isReadyToSwip = true;

            // The beast ends a Witch as a win, which gives 1 Witch soul.
            BossScript witch = Summon(BossType.Witch);
            Click();
            Assert.False(BossControllerNew.BossActive);
            Assert.Equal(1, (int)GameData.activeBlockInventory[(int)BlockIndex.WitchSoul]);

            // The same ability ends a Doggo with no soul, so it is not counted as a win.
            Summon(BossType.Doggo);
            Click();
            Assert.False(BossControllerNew.BossActive);
            Assert.Equal(0, (int)GameData.activeBlockInventory[(int)BlockIndex.DoggoSoul]);

            // The loaded Rabbit prefab gets a two-phase script, so the summoned boss is a
            // RabbitBossScript.
            Resources.Load<GameObject>("Prefabs/Bosses/Rabbit").AddComponent<RabbitBossScript>().TotalPhases = 2;
            BossScript rabbit = Summon(BossType.Rabbit);
            Assert.IsType<RabbitBossScript>(rabbit);
            // Health is dropped to 10 before the click; after the click the fight is still on,
            // because only the first phase ended.
            rabbit.CurrentBossHealth = 10;
            Click();
            Assert.True(BossControllerNew.BossActive);
            // About a second later the next phase restores full health, and a second click ends
            // the fight.
            StandInPlayer.Advance(1.1f);
            Assert.Equal(rabbit.TotalBossHealth, rabbit.CurrentBossHealth);
            Click();
            Assert.False(BossControllerNew.BossActive);

            BossScript meatloaf = Summon(BossType.Meatloaf);
            BossHealthHelper health = AddHealthHelper(meatloaf);
            // An invulnerable Meatloaf is still ended by the click and gives its 2 souls as a win.
            health.IsInvulnerable = true;
            Click();
            Assert.False(BossControllerNew.BossActive);
            Assert.Equal(2, (int)GameData.activeBlockInventory[(int)BlockIndex.MeatloafSoul]);

            // With no boss, a click breaks the current biome block and adds one of it to the
            // inventory.
            BlockIndex block = BiomeController.CurrentBiome.currentBlock.BlockType;
            int before = GameData.activeBlockInventory[(int)block];
            Click();
            Assert.Equal(before + 1, (int)GameData.activeBlockInventory[(int)block]);
            // Six accepted clicks: Witch, Doggo, two for the Rabbit, Meatloaf and the no-boss
            // block.
            Assert.Equal(6, taps);
        }

        [Fact]
        public void ABossTappedDownIsWonWithItsChestAndABossLeftAloneFailsOnItsTimer()
        {
            // The full scene is built and run for a second, so taps go through the real input path
            // to the boss object.
            Program.BuildScene();
            StandInPlayer.Advance(1f);
            int wins = RecordsController.GetIntRecord(Record.MeatloafBossWins), witchWins = RecordsController.GetIntRecord(Record.WitchBossWins);
            BossScript meatloaf = Summon(BossType.Meatloaf);
            // One tap removes exactly the current damage from the Meatloaf's 200.
            Program.TapOn(nameof(BossScript));
            Assert.Equal(200 - (int)Damage.CurrentDamage, meatloaf.CurrentBossHealth);
            // The loop stops as soon as the boss is destroyed, with 30 taps as an upper bound.
            for (int i = 0; i < 30 && meatloaf; i++)
                Program.TapOn(nameof(BossScript));
            Assert.False(meatloaf);
            Assert.Equal(wins + 1, RecordsController.GetIntRecord(Record.MeatloafBossWins));
            Assert.Equal(1, GameData.chestsOpened[(int)ChestSize.meatloaf]);

            // The Witch is left alone; after 61 seconds it has failed with no win and no pumpkin
            // chest opened.
            BossScript witch = Summon(BossType.Witch);
            StandInPlayer.Advance(61f);
            Assert.False(witch);
            Assert.False(BossControllerNew.BossActive);
            Assert.Equal(witchWins, RecordsController.GetIntRecord(Record.WitchBossWins));
            Assert.Equal(0, GameData.chestsOpened[(int)ChestSize.pumpkin]);
        }

        [Fact]
        public void WhileTheServersBossSeasonIsLiveReadySummonsBringItsBossesInTurn()
        {
            // The season ends an hour from now and starts at 0, so it is live when the scene reads
            // it.
            long end = Fentetix.Common.ToUnixTime(System.DateTime.UtcNow) + 3600;
            // Title data is set before the scene is built, so the boss controller finds the season
            // on load.
            PlayFab.StandIn.SetTitleData(BossControllerNew.BossSeasonTitleDataKey, "{\"BossSeason\": [{\"startTime\": 0, \"endTime\": " + end + ", \"BossList\": [\"Witch\", \"Doggo\"]}]}");
            Program.BuildScene();
            StandInPlayer.Advance(1f);
            var summoned = new List<BossType>();
            try
            {
                // Each pass makes the boss ready, asks for a Meatloaf, records the boss that
                // actually came and fails it so the next summon can start.
                for (int i = 0; i < 2; i++)
                {
                    BossControllerNew.blocksForSummon = GameBalance.gameBalance.BossBlockRequirement;
                    BossControllerNew.SetTimer(0);
                    // While the season is live the requested type is replaced: the two summons
                    // bring Witch and then Doggo, in list order.
                    BossControllerNew.SummonBoss(BossType.Meatloaf, true);
                    summoned.Add(BossControllerNew.Instance.GetCurrentBoss().BossDataObj.BossType);
                    BossControllerNew.Instance.GetCurrentBoss().EndBossFailure();
                }
                Assert.Equal(new[] { BossType.Witch, BossType.Doggo }, summoned);
                // GameData records the season as active with its end time. The stored name is
                // Witch, not Doggo, the boss summoned last.
                Assert.True(GameData.lastSeasonalBossActive);
                Assert.Equal("Witch", GameData.lastSeasonalBossName);
                Assert.Equal(end, GameData.lastBossSeasonEndTime);
            }
            finally
            {
                // The override and season fields are static and would redirect summons in later
                // tests, so they are reset here.
                BossControllerNew.bossOverrideData = null;
                GameData.lastSeasonalBossActive = false;
                GameData.lastSeasonalBossName = "";
                GameData.lastBossSeasonEndTime = -1;
            }
        }

        [Fact]
        public void ABossSeasonIsLiveFromItsStartUntilBeforeItsEnd()
        {
            long now = Fentetix.Common.ToUnixTime(System.DateTime.UtcNow);
            var seasons = new BossDataStructVO();
            seasons.DeserializeFromJSON("{\"BossSeason\": [{\"startTime\": " + (now - 7200) + ", \"endTime\": " + (now - 3600) + ", \"BossList\": [\"Witch\"]}]}");
            // A season that ended an hour ago is not valid.
            Assert.False(seasons.IsValid());

            // A season that started an hour ago and ends in an hour is valid.
            seasons.DeserializeFromJSON("{\"BossSeason\": [{\"startTime\": " + (now - 3600) + ", \"endTime\": " + (now + 3600) + ", \"BossList\": [\"Witch\", \"Doggo\"]}]}");
            Assert.True(seasons.IsValid());

            // A season starting ten minutes from now is not valid yet.
            seasons.DeserializeFromJSON("{\"BossSeason\": [{\"startTime\": " + (now + 600) + ", \"endTime\": " + (now + 3600) + "}]}");
            Assert.False(seasons.IsValid());

            // A file without the key keeps the seasons already read.
            seasons.DeserializeFromJSON("{\"other\": 1}");
            // The JSON without the key leaves the future season in place, so the data is still
            // invalid and still holds one season.
            Assert.False(seasons.IsValid());
            Assert.Single(seasons.BossSeason);
        }
    }
}
