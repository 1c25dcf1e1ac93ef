/*
 * Each test adds one small helper component to a scene object, moves simulated time with
 * StandInPlayer, and asserts what the helper changed: scales, colours, textures, positions, events
 * fired or objects kept. Where a helper works from a starting value, the test sets that value
 * before the first tick and then checks that the helper returns to it rather than to a default.
 * Tests that touch static game data, such as pickaxe levels or held keys, put it back at the end.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Game.Tests
{
    public class HelperTests : SceneTest
    {
        [Fact]
        public void TransformHelperScalesAndResetsToTheStartingScale()
        {
            var helper = Add<TransformHelper>();
            helper.TransformInstance = helper.transform;
            helper.transform.localScale = new Vector3(2f, 3f, 4f);
            // The tick comes after the (2,3,4) scale is set, so that is the scale the helper
            // starts from and must return to, not the uniform 5 and not one.
            StandInPlayer.Tick(0.1f);

            // One number is applied to all three axes.
            helper.SetScale(5f);
            Assert.Equal(new Vector3(5f, 5f, 5f), helper.transform.localScale);
            helper.ResetScale();
            Assert.Equal(new Vector3(2f, 3f, 4f), helper.transform.localScale);
        }

        [Fact]
        public void UrlControllerOpensTheUrl()
        {
            // Application.OpenedUrls records what was opened, so the call can be checked here.
            URLController.OpenURL("https://example.org/news");
            Assert.Contains("https://example.org/news", Application.OpenedUrls);
        }

        /// <summary>
        /// The running app version passes 5.11.09 and 5.11.8 but not 5.12 or 6. An empty or null
        /// minimum counts as unmet.
        /// </summary>
        [Theory]
        [InlineData("5.11.09", true)]
        [InlineData("5.11.8", true)]
        [InlineData("5.12", false)]
        [InlineData("6", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void AppVersionRequirementComparesVersionsPartByPart(string minimum, bool met)
        {
            Assert.Equal(met, new AppVersionRequirement { minAppVersion = minimum }.IsAppVersionRequirementsMet());
        }

        [Fact]
        public void IntervalHelperFiresOncePerCallAfterTheInterval()
        {
            var helper = Add<IntervalHelper>();
            helper.Interval = 1f;
            int fired = 0;
            helper.TriggerEvent.AddListener(() => fired++);

            // The first call at time 0 fires at 1.0, and the second, made at 0.5, fires at 1.5. By
            // 1.1 one has fired and by 1.6 both, so a second call neither cancels nor merges with
            // the first.
            helper.TriggerAfterInterval();
            StandInPlayer.Advance(0.5f);
            helper.TriggerAfterInterval();
            StandInPlayer.Advance(0.6f);
            Assert.Equal(1, fired);
            StandInPlayer.Advance(0.5f);
            Assert.Equal(2, fired);
        }

        [Fact]
        public void GenericHelperRaisesItsLifecycleAndDelayedEvents()
        {
            // The object is inactive while the component is added and the listeners attached.
            // Adding to an active object would run enable before the listeners exist.
            var go = new GameObject("helper");
            go.SetActive(false);
            var helper = go.AddComponent<GenericHelper>();
            string seen = "";
            helper.OnEnabledCallback.AddListener(() => seen += "enable ");
            helper.OnStartCallback.AddListener(() => seen += "start ");
            helper.OnGenericEventCallback.AddListener(() => seen += "event ");
            helper.OnDisableCallback.AddListener(() => seen += "disable ");
            helper.OnDestroyCallback.AddListener(() => seen += "destroy");

            go.SetActive(true);
            StandInPlayer.Tick(0.1f);
            // The delayed event fires after one second, and 1.1 seconds covers it. Destroying the
            // object then raises disable before destroy.
            helper.OnDelayGenericEvent(1f);
            StandInPlayer.Advance(1.1f);
            Object.Destroy(go);
            StandInPlayer.Tick(0.1f);

            Assert.Equal("enable start event disable destroy", seen);
        }

        [Fact]
        public void DisableGameObjectHelperDisablesAfterTheDelay()
        {
            var helper = Add<DisableGameObjectHelper>();
            // With a 0.5 second delay, the object is still active at 0.3 and inactive by 0.6.
            helper.DisableGameObjectDelay(0.5f);
            StandInPlayer.Advance(0.3f);
            Assert.True(helper.gameObject.activeSelf);
            StandInPlayer.Advance(0.3f);
            Assert.False(helper.gameObject.activeSelf);
        }

        [Fact]
        public void MoveTowardsPosHelperMovesAtItsSpeedAndStopsOnTheTarget()
        {
            var helper = Add<MoveTowardsPosHelper>();
            // At speed 3, one second moves it about 3 units toward x = 10. Six seconds at that
            // speed would reach 18, yet it must stop exactly on the target.
            helper.VectorToMoveTowards = new Vector3(10f, 0f, 0f);
            helper.speed = 3f;
            StandInPlayer.Advance(1f);
            Assert.InRange(helper.transform.position.x, 2.8f, 3.2f);
            StandInPlayer.Advance(5f);
            Assert.Equal(new Vector3(10f, 0f, 0f), helper.transform.position);
        }

        [Fact]
        public void ScaleOverTimeClosesOnItsTargetScale()
        {
            var helper = Add<ScaleOverTime>();
            // From the default scale of one, 0.2 seconds at speed 5 must leave x strictly between
            // start and target. 3.2 seconds in all must bring it within 0.01 of 3.
            helper.targetScale = new Vector3(3f, 3f, 3f);
            helper.speed = 5f;
            StandInPlayer.Advance(0.2f);
            float x = helper.transform.localScale.x;
            Assert.InRange(x, 1.1f, 2.9f);
            StandInPlayer.Advance(3f);
            Assert.InRange(helper.transform.localScale.x, 2.99f, 3.01f);
        }

        [Fact]
        public void SingletonGameobjectHelperKeepsTheFirstObjectOfAnId()
        {
            // Each object is inactive while its id is set, so the id is in place when the helper
            // first enables.
            var first = new GameObject("first");
            first.SetActive(false);
            first.AddComponent<SingletonGameobjectHelper>().id = "music";
            first.SetActive(true);
            var second = new GameObject("second");
            second.SetActive(false);
            second.AddComponent<SingletonGameobjectHelper>().id = "music";
            second.SetActive(true);
            StandInPlayer.Tick(0.1f);

            // Unity objects compare false once destroyed: the second object with id music was
            // removed and the first kept.
            Assert.True(first);
            Assert.False(second);
            // Once the first holder is destroyed, the id is free again, so a third object with it
            // survives.
            Object.Destroy(first);
            StandInPlayer.Tick(0.1f);
            var third = new GameObject("third");
            third.SetActive(false);
            third.AddComponent<SingletonGameobjectHelper>().id = "music";
            third.SetActive(true);
            StandInPlayer.Tick(0.1f);
            Assert.True(third);
        }

        [Fact]
        public void PinataFiresEachLevelOnceWhenItsRequirementIsPassed()
        {
            var pinata = Add<PinataPickaxeScript>();
            pinata.Level1Requirement = 1;
            pinata.Level2Requirements = 2;
            pinata.Level3Requirement = 3;
            string fired = "";
            pinata.pinataHit1.AddListener(() => fired += "1");
            pinata.pinataHit2.AddListener(() => fired += "2");
            pinata.pinataHit3.AddListener(() => fired += "3");

            // Five hits pass requirements 1, 2 and 3, and each level fires once. After the reset,
            // two hits add only another 1: the reset lets level 1 fire again, and two hits do not
            // bring level 2 this time.
            for (int i = 0; i < 5; i++) pinata.HitPinataPickaxe();
            Assert.Equal("123", fired);
            pinata.ResetPinataHitCounts();
            pinata.HitPinataPickaxe();
            pinata.HitPinataPickaxe();
            Assert.Equal("1231", fired);
        }

        [Fact]
        public void MaterialColorHelperFlashesAndRestoresTheSharedColourOnDestroy()
        {
            var helper = Add<MaterialColorHelper>();
            // The material starts blue, the flash colour is red and the default green. The tick
            // lets the helper see the blue before any change.
            var material = new Material((Shader)null) { color = Color.blue };
            helper.StandardMaterial = material;
            helper.NewColor = Color.red;
            helper.DefaultColor = Color.green;
            StandInPlayer.Tick(0.1f);

            // The flash sets red at once and falls back to DefaultColor, green, not to the
            // original blue. Only destroying the helper puts blue back on the shared material.
            helper.ChangeColorForFrame();
            Assert.Equal(Color.red, material.color);
            StandInPlayer.Advance(0.1f);
            Assert.Equal(Color.green, material.color);
            Object.Destroy(helper.gameObject);
            StandInPlayer.Tick(0.1f);
            Assert.Equal(Color.blue, material.color);
        }

        [Fact]
        public void MaterialTextureHelperPutsTheOriginalBackAfterTwoQuickRandomSwaps()
        {
            var helper = Add<MaterialTextureHelper>();
            Texture original = new Texture2D(1, 1);
            helper.MaterialToChangeTexture = new Material((Shader)null) { mainTexture = original };
            helper.TexturesToUse.Add(new Texture2D(1, 1));
            helper.TexturesToUse.Add(new Texture2D(1, 1));
            helper.DelayInSeconds = 1f;
            StandInPlayer.Tick(0.1f);

            // Only new textures are listed, so the first swap cannot pick the original. The second
            // swap comes at 0.5 seconds, while the first is still active. After 2 seconds in all
            // the material must hold the original, not the texture from the first swap.
            helper.ChangeTextureOfMaterialForSecondsRandom(1f);
            Assert.NotSame(original, helper.MaterialToChangeTexture.mainTexture);
            StandInPlayer.Advance(0.5f);
            helper.ChangeTextureOfMaterialForSecondsRandom(1f);
            StandInPlayer.Advance(1.5f);
            Assert.Same(original, helper.MaterialToChangeTexture.mainTexture);
        }

        [Fact]
        public void PickaxeGlowFollowsTheActivePickaxeAndStopsForOneWithoutGlow()
        {
            StartMining();
            // Pickaxe levels and unlocks are static game data, so copies are taken. They are put
            // back in finally together with the Wood pickaxe.
            var levels = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[])GameData.pickaxeLevels.Clone();
            var unlocked = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool[])GameData.pickaxesUnlocked.Clone();
            try
            {
                PickaxeController.UnlockPickaxe(Pickaxe.Stone, true);
                // Wood one level past GlowLevels is expected to glow, while Stone, newly unlocked,
                // is the one without glow.
                GameData.pickaxeLevels[(int)Pickaxe.Wood] = PickaxeController.GlowLevels + 1;
                PickaxeController.SwitchPickaxe(Pickaxe.Wood);
                var glow = Add<PickaxeGlowScript>();
                var renderer = glow.gameObject.AddComponent<MeshRenderer>();
                renderer.sharedMaterial = new Material((Shader)null);
                // baseRenderers is private, so reflection hands the glow script the renderer whose
                // material is checked.
                typeof(PickaxeGlowScript).GetField("baseRenderers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(glow, new Renderer[] { renderer });
                StandInPlayer.Advance(0.5f);
                // Half a second lets the script follow the active pickaxe and raise
                // _MKGlowTexStrength above zero. Switching to Stone must set it back to 0.
                Assert.True(renderer.sharedMaterial.GetFloat("_MKGlowTexStrength") > 0f);

                PickaxeController.SwitchPickaxe(Pickaxe.Stone);
                StandInPlayer.Advance(0.5f);
                Assert.Equal(0f, renderer.sharedMaterial.GetFloat("_MKGlowTexStrength"));
            }
            finally
            {
                (GameData.pickaxeLevels, GameData.pickaxesUnlocked) = (levels, unlocked);
                PickaxeController.SwitchPickaxe(Pickaxe.Wood);
            }
        }

        [Fact]
        public void GravityHelperSetsThePickaxeGravityAndItsResetTakesEffectAtOnce()
        {
            var helper = Add<GravityHelper>();
            // No time passes between the calls, so both the set and the reset must act at once.
            // Here the set halves the biome's gravity.
            helper.SetGravity(4.9f);
            Assert.Equal(GameData.CurrentBiomeGravity / 2f, GameData.CurrentGravity);
            helper.ResetGravity();
            Assert.Equal(GameData.CurrentBiomeGravity, GameData.CurrentGravity);
        }

        [Fact]
        public void InputMouseHelperAnswersTheKeyOnlyWhenAskedTo()
        {
            // Both keys are pressed while shouldUseKeyCode is still false: the mouse listener
            // fires once and the key listener not at all.
            var helper = Add<InputMouseHelper>();
            helper.keyCodeToCheck = KeyCode.Space;
            int downs = 0, clicks = 0;
            helper.OnCustomKeyDown.AddListener(() => downs++);
            helper.OnMouseButtonDown.AddListener(() => clicks++);

            Input.Press(KeyCode.Space);
            Input.Press(KeyCode.Mouse0);
            StandInPlayer.Tick(0.1f);
            Assert.Equal(0, downs);
            Assert.Equal(1, clicks);

            helper.shouldUseKeyCode = true;
            // Space is released and pressed again so that a fresh key-down happens after the flag
            // is on.
            Input.Release(KeyCode.Space);
            Input.Press(KeyCode.Space);
            StandInPlayer.Tick(0.1f);
            Assert.Equal(1, downs);
            // Releasing both keys leaves no key held for the tests that follow.
            Input.Release(KeyCode.Space);
            Input.Release(KeyCode.Mouse0);
        }
    }
}
