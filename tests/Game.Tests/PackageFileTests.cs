/*
 * Unit tests for standalone components and data objects: a boss-season JSON reader, LeanTween
 * movement, grid and height layout helpers, timed triggers, camera and fade effects, shakes, a
 * projector animation, singletons and asset loading. The static helpers above the tests build each
 * component with its serialized fields filled in by hand, and some of them first clear the static
 * state that these singletons keep between tests. Each test then drives time through
 * StandInPlayer, using Tick for single frames and Advance for spans of time, and asserts on
 * positions, colours, flags or callback counts at chosen moments.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MiniJSON;
using TMPro;
using Trisibo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class PackageFileTests : SceneTest
    {
        /// <summary>A component on an inactive object, so its fields can be wired before Awake/OnEnable.</summary>
        static T AddInactive<T>(string name = null) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Builds a CameraEffect whose glitch, paper, static-noise and grayscale scripts all sit on
        /// its own object. The object is activated only after every reference is set, so the
        /// component's enable logic already sees all of them.
        /// </summary>
        static CameraEffect AddCamera(string name)
        {
            CameraEffect effect = AddInactive<CameraEffect>(name);
            GameObject go = effect.gameObject;
            effect.GlitchScript = go.AddComponent<CameraFilterPack_FX_Glitch1>();
            effect.PaperCameraScript = go.AddComponent<CameraFilterPack_Drawing_Paper2>();
            effect.cameraFilterStaticScript = go.AddComponent<CameraFilterPack_Noise_TV>();
            effect.GrayScaleScript = go.AddComponent<UnityStandardAssets.ImageEffects.GrayScaleEffect>();
            go.SetActive(true);
            return effect;
        }

        /// <summary>
        /// Puts every static CameraEffect flag and Instance back to their off state, so a camera
        /// built by an earlier test does not leak into the next one.
        /// </summary>
        static void ResetCameraEffects()
        {
            CameraEffect.Instance = null;
            CameraEffect.ShouldEnableGlitch = CameraEffect.ShouldEnablePaperEffect = false;
            CameraEffect.ShouldEnableVoidGlitchEffect = CameraEffect.ShouldEnableVoidAmbianceEffect = false;
            CameraEffect.ShouldEnableBeastSecondaryEffect = false;
            // RefreshCameraEffects is non-public and static, so it can only be cleared by
            // reflection, with a null target for the static field.
            typeof(CameraEffect).GetField("RefreshCameraEffects", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// FadeGUI.Instance is cleared first so the new component does not find one left by an
        /// earlier test. The canvas group and the child loading text both start at alpha 0, and the
        /// loading object starts inactive, which gives the fade test its starting state.
        /// </summary>
        static FadeGUI AddFadeGui()
        {
            FadeGUI.Instance = null;
            var fade = Add<FadeGUI>("fade");
            fade.cGroup = fade.gameObject.AddComponent<CanvasGroup>();
            fade.cGroup.alpha = 0f;
            fade.FadeImage = fade.gameObject.AddComponent<Image>();
            var text = new GameObject("loading");
            text.transform.SetParent(fade.transform);
            text.SetActive(false);
            fade.loadingTextCanvas = text.AddComponent<CanvasGroup>();
            fade.loadingTextCanvas.alpha = 0f;
            return fade;
        }

        /// <summary>
        /// The grid has a fixed width and 10-unit spacing on both axes, so the number of columns
        /// that fit depends only on the cell size passed in.
        /// </summary>
        static GridLayoutGroup AddGrid(float width, float cell)
        {
            var grid = new GameObject("grid", typeof(RectTransform)).AddComponent<GridLayoutGroup>();
            ((RectTransform)grid.transform).sizeDelta = new Vector2(width, 500f);
            grid.spacing = new Vector2(10f, 10f);
            grid.cellSize = new Vector2(cell, cell);
            return grid;
        }

        [Fact]
        public void BossSeasonReadsEachWindowAndRotationAndRejectsANonNumericTime()
        {
            // Three windows: two valid ones, and a third whose endTime is a string instead of a
            // number.
            const string json = @"{""BossSeason"": [
                {""startTime"": 1700000000, ""endTime"": 1700600000, ""BossList"": [""golem"", ""hydra"", ""lich""]},
                {""startTime"": 1700600000, ""endTime"": 1701200000, ""BossList"": [""kraken""]},
                {""startTime"": 1701200000, ""endTime"": ""next week"", ""BossList"": [""wyrm""]}
            ]}";
            var entries = (List<object>)((Dictionary<string, object>)Json.Deserialize(json))["BossSeason"];
            var first = new BossSeasonDataVO();
            var second = new BossSeasonDataVO();
            first.DeserializeFromJSON(entries[0]);
            second.DeserializeFromJSON(entries[1]);

            Assert.Equal((1700000000L, 1700600000L), (first.startDate, first.endDate));
            Assert.Equal(new[] { "golem", "hydra", "lich" }, first.BossRotation);
            Assert.Equal((1700600000L, 1701200000L), (second.startDate, second.endDate));
            Assert.Equal(new[] { "kraken" }, second.BossRotation);

            // The bad end time throws; what was read before it stays, the rest is left unset.
            var broken = new BossSeasonDataVO();
            // The third entry's startTime is read successfully, then parsing "next week" as the
            // end time throws. The endDate keeps its default of 0, and BossRotation, which would
            // be read after it, stays null.
            Assert.Throws<FormatException>(() => broken.DeserializeFromJSON(entries[2]));
            Assert.Equal((1701200000L, 0L), (broken.startDate, broken.endDate));
            Assert.Null(broken.BossRotation);
        }

        [Fact]
        public void LeanTweenMovementHelperMovesToTheLatestTargetAndReportsOnce()
        {
            var helper = Add<LeanTweenMovementHelper>();
            int completed = 0;
            helper.TweenCompleteCallback.AddListener(() => completed++);

            // The move covers 10 units on x over 1 second, so about halfway through it should be
            // near x = 5. The range 4 to 6 allows for easing.
            helper.MoveToPosition(new Vector3(10f, 0f, 0f), 1f);
            StandInPlayer.Advance(0.5f);
            Assert.InRange(helper.transform.position.x, 4f, 6f);

            // A new move replaces the running one, which neither lands nor reports.
            var target = new GameObject("target").transform;
            target.position = new Vector3(0f, 4f, 0f);
            // This retargets to a Transform in mid-flight. The first move is abandoned, so it must
            // not fire the callback when it is replaced.
            helper.MoveToPosition(target, 1f);
            StandInPlayer.Advance(0.6f);
            // At 0.6 s the new 1-second move is still running. By 1.1 s it has landed exactly on
            // the target and reported once.
            Assert.Equal(0, completed);
            StandInPlayer.Advance(0.5f);
            Assert.Equal(new Vector3(0f, 4f, 0f), helper.transform.position);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void LeanTweenMovementHelperSlidesOnlyARectTransformAlongX()
        {
            var plain = Add<LeanTweenMovementHelper>();
            var panel = new GameObject("panel", typeof(RectTransform)).AddComponent<LeanTweenMovementHelper>();
            int completed = 0;
            // The plain object adds 10 per completion and the RectTransform adds 1, so a total of
            // 1 shows that only the panel completed.
            plain.TweenCompleteCallback.AddListener(() => completed += 10);
            panel.TweenCompleteCallback.AddListener(() => completed++);

            plain.MoveRectTransformToXPos(50f);
            panel.MoveRectTransformToXPos(50f);
            // Because 0.6 s is enough for the default slide to finish, the panel is checked at its
            // final anchored x.
            StandInPlayer.Advance(0.6f);

            Assert.Equal(50f, ((RectTransform)panel.transform).anchoredPosition.x);
            // Without a RectTransform, the helper neither moves the object nor invokes its
            // callback.
            Assert.Equal(Vector3.zero, plain.transform.position);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void GridLayoutHelperShrinksCellsOnlyWhenFewerThanMinColsFit()
        {
            GridLayoutGroup grid = AddGrid(300f, 100f);
            var helper = Add<GridLayoutHelper>();
            helper.target = grid;
            helper.aspectRatio = 1.5f;

            // With 100-unit cells and 10-unit spacing, two columns use 210 and a third would need
            // 320, which is more than the width of 300. The helper therefore shrinks the cells.
            // Their height follows the width times aspectRatio: 92.333 × 1.5 = 138.5.
            helper.CheckLayoutSize();
            Assert.Equal(92.333, grid.cellSize.x, 2);
            Assert.Equal(138.5, grid.cellSize.y, 2);
            Vector2 fitted = grid.cellSize;
            // A second check on the already fitted size must leave it unchanged.
            helper.CheckLayoutSize();
            Assert.Equal(fitted, grid.cellSize);

            // At 90 units, three columns use 290, which is within 300, so enough fit and the
            // helper keeps the cell size as it is.
            grid.cellSize = new Vector2(90f, 90f);
            helper.CheckLayoutSize();
            Assert.Equal(new Vector2(90f, 90f), grid.cellSize);
        }

        [Fact]
        public void OverTimeComponentsPingPongTheColourAndMoveAtTheirSpeed()
        {
            var text = Add<TextMeshProUGUI>();
            var colour = Add<ColorOverTime>();
            colour.textComponent = text;
            colour.startColor = Color.black;
            colour.endColor = Color.white;
            // With rate 1, the colour runs from black to white and back. Sampling every 0.5 s
            // gives red values of 0.5, 1, 0.5 and 0: one full ping-pong over 2 seconds.
            colour.rate = 1f;
            var mover = Add<MoveOverTime>();
            mover.MoveSpeed = new Vector3(1f, -2f, 0f);

            var reds = new List<float>();
            for (int i = 0; i < 4; i++)
            {
                StandInPlayer.Tick(0.5f);
                reds.Add(text.color.r);
            }

            Assert.Equal(new[] { 0.5f, 1f, 0.5f, 0f }, reds);
            // Four 0.5 s ticks add up to 2 s, and 2 s at a speed of (1, -2, 0) per second gives
            // (2, -4, 0).
            Assert.Equal(new Vector3(2f, -4f, 0f), mover.transform.position);
        }

        [Fact]
        public void PreferredHeightHelperFollowsTheListPlusFiveWithinItsBounds()
        {
            var list = (RectTransform)new GameObject("list", typeof(RectTransform)).transform;
            var helper = Add<PreferredHeightHelper>();
            helper.layoutElement = Add<LayoutElement>();
            helper.listenRect = list;
            helper.minMaxHeight = new Vector2(100f, 300f);

            // The preferred height is the list height plus 5, clamped to minMaxHeight. Traced: 40
            // + 5 = 45, raised to 100; 200 + 5 = 205, kept; 400 + 5 = 405, lowered to 300.
            foreach (var (height, preferred) in new[] { (40f, 100f), (200f, 205f), (400f, 300f) })
            {
                list.sizeDelta = new Vector2(50f, height);
                StandInPlayer.Tick(0.1f);
                Assert.Equal(preferred, helper.layoutElement.preferredHeight);
            }
        }

        [Fact]
        public void OnEnableEventTriggerFiresOnEveryEnableOrOnceAtStart()
        {
            var perEnable = AddInactive<OnEnableEventTrigger>("perEnable");
            var atStart = AddInactive<OnEnableEventTrigger>("atStart");
            atStart.triggerOnStart = true;
            var fired = new List<string>();
            // Each listener records the name of the sender's selectedObject, which tells the two
            // triggers apart.
            perEnable.ResponseCallback.AddListener(data => fired.Add(data.selectedObject.name));
            atStart.ResponseCallback.AddListener(data => fired.Add(data.selectedObject.name));

            perEnable.gameObject.SetActive(true);
            atStart.gameObject.SetActive(true);
            StandInPlayer.Tick(0.1f);
            perEnable.gameObject.SetActive(false);
            atStart.gameObject.SetActive(false);
            // After the re-enable, only perEnable fires again. atStart already fired at its first
            // Start, and Start does not run twice, which gives the expected order.
            perEnable.gameObject.SetActive(true);
            atStart.gameObject.SetActive(true);
            StandInPlayer.Tick(0.1f);

            Assert.Equal(new[] { "perEnable", "atStart", "perEnable" }, fired);
        }

        [Fact]
        public void UIDelayTriggerFiresAfterTheDelayOrOnTheNextFrame()
        {
            var trigger = Add<UIDelayTrigger>("button");
            trigger.delay = 1f;
            var senders = new List<GameObject>();
            // The event data carries the trigger's own GameObject as selectedObject.
            trigger.trigger.AddListener(data => senders.Add(data.selectedObject));

            trigger.StartTimerTrigger();
            // At 0.9 s, which is less than the 1-second delay, nothing has fired yet. At 1.1 s it
            // has fired exactly once.
            StandInPlayer.Advance(0.9f);
            Assert.Empty(senders);
            StandInPlayer.Advance(0.2f);
            Assert.Equal(new[] { trigger.gameObject }, senders);

            trigger.StartFrameTrigger();
            // StartFrameTrigger does not fire synchronously; the next frame's tick delivers it.
            Assert.Single(senders);
            StandInPlayer.Tick(0.01f);
            Assert.Equal(2, senders.Count);
        }

        [Fact]
        public void ChangeSettingPerPlatformSetsTheFieldOfViewOnlyForSteamAndAnimatesWhenAsked()
        {
            var camera = Add<Camera>();
            // Each call builds a fresh, inactive ChangeSettingPerPlatform on the shared camera,
            // then activates it so its enable logic runs with the given flags.
            ChangeSettingPerPlatform Wire(bool steam, bool animate)
            {
                var change = AddInactive<ChangeSettingPerPlatform>();
                change.CameraInstance = camera;
                change.FieldOfView = 40f;
                change.activeSteam = steam;
                change.ShouldAnimate = animate;
                change.gameObject.SetActive(true);
                return change;
            }

            Wire(false, false);
            // With activeSteam false, the camera keeps its field of view of 60. With activeSteam
            // true, 40 is applied at once when there is no animation.
            Assert.Equal(60f, camera.fieldOfView);
            Wire(true, false);
            Assert.Equal(40f, camera.fieldOfView);

            camera.fieldOfView = 60f;
            Wire(true, true);
            StandInPlayer.Advance(0.25f);
            // When animating from 60 to 40, the value at 0.25 s is partway, between 45 and 55. By
            // 0.55 s in total it has reached 40 exactly.
            Assert.InRange(camera.fieldOfView, 45f, 55f);
            StandInPlayer.Advance(0.3f);
            Assert.Equal(40f, camera.fieldOfView);
        }

        [Fact]
        public void ChangeSpriteForPlatformShowsTheNormalSpriteOnItsOwnImage()
        {
            var change = AddInactive<ChangeSpriteForPlatform>("icon");
            var image = change.gameObject.AddComponent<Image>();
            change.normalSprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);
            change.kongSprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);

            // Activation runs the component's enable logic, which puts normalSprite on the Image
            // of the same object.
            change.gameObject.SetActive(true);

            Assert.Same(change.normalSprite, image.sprite);
        }

        [Fact]
        public void TransformShakeHelperJittersWithinTheForceThenReturnsToItsRestingPosition()
        {
            var shaker = Add<TransformShakeHelper>();
            Transform t = shaker.TransformToShake = shaker.transform;
            t.localPosition = new Vector3(1f, 2f, 3f);
            // This first tick lets Start record (1, 2, 3) as the resting position.
            StandInPlayer.Tick(0.1f);

            // ShakeOnce returns to the position recorded at Start, not to where the shake began.
            var moved = new Vector3(5f, 5f, 3f);
            t.localPosition = moved;
            shaker.ShakeOnce(0.5f);
            float furthest = 0f;
            for (int i = 0; i < 4; i++)
            {
                StandInPlayer.Tick(1f / 30f);
                furthest = Mathf.Max(furthest, Mathf.Abs(t.localPosition.x - 5f), Mathf.Abs(t.localPosition.y - 5f));
            }
            // During the shake, every sampled offset from (5, 5) stays within the force of 0.5 and
            // is not zero.
            Assert.InRange(furthest, 0.0001f, 0.5f);
            StandInPlayer.Advance(0.2f);
            Assert.Equal(new Vector3(1f, 2f, 3f), t.localPosition);

            t.localPosition = moved;
            // The dynamic variant returns to wherever the transform was when the shake began, here
            // the moved position.
            shaker.ShakeOnceWithDynamicPosition(0.5f);
            StandInPlayer.Advance(0.3f);
            Assert.Equal(moved, t.localPosition);

            shaker.ShakeSideToSide(0.5f);
            StandInPlayer.Tick(1f / 30f);
            StandInPlayer.Tick(1f / 30f);
            // A side-to-side shake changes only x, within the force of 0.5 around 5. y stays at 5
            // exactly.
            Assert.Equal(5f, t.localPosition.y);
            Assert.InRange(t.localPosition.x, 4.5f, 5.5f);
            StandInPlayer.Advance(0.3f);
            Assert.Equal(moved, t.localPosition);
        }

        [Fact]
        public void TransformShakeHelperContinuousShakeStaysWhereItIsWhenStopped()
        {
            var shaker = Add<TransformShakeHelper>();
            shaker.TransformToShake = shaker.transform;
            shaker.ContinousShakeForce = 0.5f;
            // The tick runs Start before the continuous shake begins, so (0, 0, 0) is the recorded
            // position.
            StandInPlayer.Tick(0.1f);

            shaker.StartContinousShake(10f);
            StandInPlayer.Advance(0.2f);
            Vector3 shaken = shaker.transform.localPosition;
            Assert.NotEqual(Vector3.zero, shaken);
            Assert.InRange(Mathf.Max(Mathf.Abs(shaken.x), Mathf.Abs(shaken.y)), 0f, 0.5f);

            shaker.StopContinuousShake();
            StandInPlayer.Advance(0.2f);
            // Stopping the shake leaves the transform at its last offset instead of snapping back.
            Assert.Equal(shaken, shaker.transform.localPosition);
        }

        [Fact]
        public void CameraEffectSharesItsFlagsAndHandsBackToThePreviousCamera()
        {
            ResetCameraEffects();
            CameraEffect main = AddCamera("main");
            StandInPlayer.Tick(0.1f);
            // SetGlitchEffect goes through the static Instance and also sets the shared flag,
            // which is why a camera created later starts with glitch on.
            CameraEffect.Instance.SetGlitchEffect(true);
            Assert.True(main.GlitchScript.enabled);
            Assert.False(main.PaperCameraScript.enabled);

            // The newest camera takes over Instance and applies the shared flags at once.
            CameraEffect overlay = AddCamera("overlay");
            Assert.Same(overlay, CameraEffect.Instance);
            Assert.True(overlay.GlitchScript.enabled);
            StandInPlayer.Tick(0.1f);
            CameraEffect.Instance.SetPaperEffect(true);
            // While the overlay is Instance, turning paper on reaches only the overlay, not the
            // main camera.
            Assert.False(main.PaperCameraScript.enabled);

            // Turned off and on again, the overlay still hands back to the main camera.
            overlay.gameObject.SetActive(false);
            overlay.gameObject.SetActive(true);
            // Even after a disable and re-enable, destroying the overlay restores main as
            // Instance, and main then applies the paper flag that was set meanwhile.
            Object.Destroy(overlay.gameObject);
            StandInPlayer.Tick(0.1f);
            Assert.Same(main, CameraEffect.Instance);
            Assert.True(main.PaperCameraScript.enabled);

            // Black and white asked again while it runs: the first run no longer turns it off early.
            main.BlackAndWhite(0.1f, 1f, 0.1f);
            StandInPlayer.Advance(0.6f);
            // The second request comes 0.6 s after the first. At 1.5 s after the first call
            // grayscale is still on, and it is off by 2.0 s, so only the later request decides
            // when it ends.
            main.BlackAndWhite(0.1f, 1f, 0.1f);
            StandInPlayer.Advance(0.9f);
            Assert.True(main.GrayScaleScript.enabled);
            StandInPlayer.Advance(0.5f);
            Assert.False(main.GrayScaleScript.enabled);
        }

        [Fact]
        public void CameraEffectHelperShowsStaticForTheDurationAndClearsItWhenDestroyedEarly()
        {
            ResetCameraEffects();
            CameraEffect camera = AddCamera("main");
            var helper = Add<CameraEffectHelper>();

            // The static noise turns on immediately and stays on for the whole second: still on at
            // 0.9 s, off by 1.1 s.
            helper.DoStaticEffect(1f);
            Assert.True(camera.cameraFilterStaticScript.enabled);
            StandInPlayer.Advance(0.9f);
            Assert.True(camera.cameraFilterStaticScript.enabled);
            StandInPlayer.Advance(0.2f);
            Assert.False(camera.cameraFilterStaticScript.enabled);

            helper.DoStaticEffect(1f);
            StandInPlayer.Advance(0.5f);
            // Destroying the helper halfway through a run must still turn the static off.
            Object.Destroy(helper.gameObject);
            StandInPlayer.Tick(0.01f);
            Assert.False(camera.cameraFilterStaticScript.enabled);
        }

        [Fact]
        public void FadeGuiLoadWithAnimationLogsAThrowingCallbackAndStillFadesOut()
        {
            FadeGUI fade = AddFadeGui();
            var logs = new List<string>();
            // Every log message is captured. The handler is detached in finally so it cannot
            // outlive the test.
            Application.LogCallback capture = (text, stack, type) => logs.Add(text);
            Application.logMessageReceived += capture;
            try
            {
                int runs = 0;
                fade.LoadWithAnimation(() => { runs++; throw new InvalidOperationException("save unreadable"); });
                // Loading shows the loading text immediately. The callback runs between 0.4 s and
                // 0.6 s after the call, once the fade-in is done.
                Assert.True(fade.loadingTextCanvas.gameObject.activeSelf);
                StandInPlayer.Advance(0.4f);
                Assert.Equal(0, runs);
                StandInPlayer.Advance(0.2f);
                Assert.Equal(1, runs);
                // The callback's exception is logged in this exact format, with FadeGUI as
                // content, instead of propagating out of the fade.
                Assert.Contains("Analytics Error: content=FadeGUI, type=Exception, error=save unreadable", logs);

                StandInPlayer.Advance(0.6f);
                // After a further 0.6 s the fade-out is over even though the callback threw: the
                // canvas alpha is back to 0 and the loading text is inactive.
                Assert.Equal(0f, fade.cGroup.alpha);
                Assert.False(fade.loadingTextCanvas.gameObject.activeSelf);

                // The fades are over: a second load animates again.
                fade.LoadWithAnimation(() => runs++);
                // The second load does not run its callback synchronously; it also waits for the
                // fade, so the count stays at 1 right after the call.
                Assert.Equal(1, runs);
                StandInPlayer.Advance(0.6f);
                Assert.Equal(2, runs);
            }
            finally
            {
                Application.logMessageReceived -= capture;
            }
        }

        [Fact]
        public void AnimatedProjectorCyclesItsFramesAtItsFps()
        {
            var animation = Add<AnimatedProjector>();
            var projector = animation.gameObject.AddComponent<Projector>();
            // The projector needs a material that has a _MainTex slot, which is where the
            // animation writes each frame.
            projector.material = new Material(Shader.Find("Projector/Light"));
            animation.frames = new Texture2D[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
            animation.fps = 10f;

            var shown = new List<Texture>();
            for (int i = 0; i < 4; i++)
            {
                StandInPlayer.Tick(0.1f);
                shown.Add(projector.material.GetTexture("_MainTex"));
            }

            Texture2D[] f = animation.frames;
            // At 10 fps each 0.1 s tick advances one frame, and after the third frame it wraps
            // back to the first.
            Assert.Equal(new Texture[] { f[0], f[1], f[2], f[0] }, shown);
        }

        [Fact]
        public void UIMainCanvasKeepsTheFirstCanvas()
        {
            // s_instance is private and static, so it is cleared by reflection; otherwise a canvas
            // from an earlier test would count as the first.
            typeof(UIMainCanvas).GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var first = Add<UIMainCanvas>("first");
            Add<UIMainCanvas>("second");
            StandInPlayer.Tick(0.1f);

            Assert.Same(first, UIMainCanvas.instance);
        }

        [Fact]
        public void NewsPageUsesTheCurrentLanguageElseTheFirstListed()
        {
            string code = I2.Loc.LocalizationManager.CurrentLanguageCode;
            var page = new NewsPageObject
            {
                title = new Dictionary<string, string> { { "xx", "Nouvelles" }, { code, "News" } },
                body = new Dictionary<string, string> { { "xx", "Texte" }, { "yy", "Text" } },
                buttonText = new Dictionary<string, string> { { "yy", "Jugar" } },
            };

            Assert.Equal("News", page.GetTitleForCurrentLanguage());
            Assert.Equal("Texte", page.GetBodyForCurrentLanguage());
            Assert.Equal("Jugar", page.GetButtonTextForCurrentLanguage());
        }

        [Fact]
        public void AssetManagerKeepsTheFirstManagerAndLoadsAssetsNowOrByCallback()
        {
            // Clearing the static instance lets the first manager created here become the kept
            // one.
            AssetManager.instance = null;
            var manager = Add<AssetManager>();
            var copy = Add<AssetManager>("copy");
            StandInPlayer.Tick(0.1f);
            Assert.Same(manager, AssetManager.instance);
            // Unity's overloaded bool conversion is false for a destroyed object, so this asserts
            // that the duplicate manager's GameObject was destroyed.
            Assert.False(copy.gameObject);

            var chest = new DelayedAsset("Prefabs/Chest", typeof(GameObject));
            GameObject loaded = manager.Get<GameObject>(chest);
            Assert.Equal("Chest", loaded.name);
            GameObject delivered = null;
            // The callback receives the same object that Get returned for the same path, delivered
            // after a tick.
            manager.GetAsync<GameObject>(new DelayedAsset("Prefabs/Chest", typeof(GameObject)), go => delivered = go);
            StandInPlayer.Tick(0.1f);
            Assert.Same(loaded, delivered);

            // Asking for a Sprite from an asset loaded as a GameObject throws
            // InvalidCastException.
            Assert.Throws<InvalidCastException>(() => manager.Get<Sprite>(chest));
        }
    }
}
