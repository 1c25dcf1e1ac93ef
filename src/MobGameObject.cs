/*
 * Runs one tappable mob from spawn to removal. SetMobData picks its data and sprite. Start then
 * picks the raycast camera, loads total and per-wave tap health, and summons the first wave.
 * Update turns held pointer input into at most one raycast per 0.1 seconds and passes hits on this
 * collider to RegisterHit. Hits lower health and either end the mob with block rewards or, for
 * static mobs, fade the wave and summon another. Waves that are not tapped time out in
 * CheckIfNotTapped and fail. Both endings reach CleanUp, which hands the object to its data and
 * destroys it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System.Linq;
using UnityEngine.EventSystems;
using static MobControllerNew;

[Serializable]
public class MobGameObject : MonoBehaviour {
    /// <summary>
    /// Start, Update and every wave read this, so it has to be set before Start runs.
    /// </summary>
    public MobData MobDataToUse;
    /// <summary>
    /// Only element 0 of each range array is read: its x and z fix the horizontal edge and depth,
    /// and the magnitude of its y bounds the random height.
    /// </summary>
    public Vector3[] startPositionRanges;
    public Vector3[] endPositionRanges;
    /// <summary>
    /// Indexed by the start side, 0 or 1, so it needs two entries when a spinning or static mob
    /// reads it.
    /// </summary>
    public Vector3[] StartRotationAngles;
    public SpriteRenderer MobSpriteRenderer;
    public Collider2D thisCollider;
    /// <summary>
    /// A hit while any of these pickaxes is active drops total tap health to zero, so one tap ends
    /// the mob.
    /// </summary>
    public List<Pickaxe> PickaxesWeakAgainst;
    public Animation AnimationInstance;

    /// <summary>
    /// Starts at 1 and goes up after each cleared static wave; only the creep hint messages in
    /// SummonWave read it.
    /// </summary>
    private int CurrentWaveNumber = 1;  
    /// <summary>
    /// Total taps left across all waves; CurrentWaveHealth counts taps left in the current wave and
    /// is lowered only for static mobs.
    /// </summary>
    private int CurrentTapHealth;
    private int CurrentWaveHealth;
    
    /// <summary>
    /// Stays true from the frame the button goes down until it is released, so a held press is
    /// handled once.
    /// </summary>
    private bool registerHitInProgress = false;
    /// <summary>
    /// Set when a wave times out; after that, WaveFadeAway does nothing for this mob.
    /// </summary>
    private bool mobFailed = false;
    private bool mobActive = false;
    private float lastTouchTime = 0f;

    private Vector3 StartPositionCalculated;
    private Vector3 EndPositionCalculated;
    private Vector3 StartPositionedTweenedFrom;
    private Vector3 StartRotationCalculated;
    private Coroutine FailCoroutineCheck;
    private int MobSpriteToUseIndex;
    private Camera raycastCameraToUse;

    /// <summary>
    /// Reused for every hit flash instead of creating a new wait object per hit.
    /// </summary>
    private WaitForSeconds HitWaitForSeconds = new WaitForSeconds(0.05f);

    public void SetMobData(MobData mData)
    {
        MobDataToUse = mData;
        // The integer overload of Random.Range excludes the upper bound, giving 0 to Length - 1.
        // The same index later picks the hit texture, so MobHitTexture needs at least as many
        // entries when it is used.
        MobSpriteToUseIndex = UnityEngine.Random.Range(0, MobDataToUse.MobDefaultTexture.Length);
        MobSpriteRenderer.sprite = MobDataToUse.MobDefaultTexture[MobSpriteToUseIndex];
    }

    /// <summary>
    /// While true, CleanUp(false) leaves the object alive; RegisterHit clears it, and CleanUp(true)
    /// ignores it.
    /// </summary>
    public bool markedAsDelete = false;
    public UnityEvent OnMobHit;

    void Start() {
        // Boss mobs are hit-tested through the mob camera and turn it on; other mobs use the main
        // camera and turn the mob camera off.
        if (MobDataToUse.IsABossMob) {
            raycastCameraToUse = CameraController.GetCameraOfType(CameraController.CameraType.Mob);
            raycastCameraToUse.enabled = true;
        }
        else {
            raycastCameraToUse = CameraController.GetCameraOfType(CameraController.CameraType.Main);
            CameraController.GetCameraOfType(CameraController.CameraType.Mob).enabled = false;
        }

        CurrentTapHealth = MobDataToUse.TotalTapHealth;
        CurrentWaveHealth = MobDataToUse.TapHealthPerWave;

        mobActive = true;

        // The first wave; SummonWave ignores both arguments.
        SummonWave(new Vector2(), false);

        //if we have haptics enabled and we're not a boss, do the haptic feedback.  
        if (GameData.vibrateCreepEnabled && !MobDataToUse.IsABossMob) {
            InputController.Vibrate();
        }
    }

    void Update() {
        // Only FlyBy mobs spin, at SpinSpeed degrees per second around z.
        if (MobDataToUse.MobAnimation == MobAnimationType.FlyBy && MobDataToUse.SpinSpeed > 0)
            transform.Rotate(0, 0, MobDataToUse.SpinSpeed * Time.deltaTime);

        // Needs a fresh press: the flag stays set while the button is held and is cleared in the
        // else branch on release.
        if (Input.GetMouseButton(0) && !registerHitInProgress) {
            registerHitInProgress = true;
            // Over UI with no current boss, the press is swallowed; the flag stays true, so
            // nothing more happens until release.
            if (IsPointerOverUIObject() && !BossControllerNew.Instance.GetCurrentBoss())
                return;

            // Presses within 0.1 seconds of the last raycast are dropped, and lastTouchTime moves
            // only when a raycast actually runs.
            if (Time.time - lastTouchTime > 0.1f) {
                RaycastHit2D TargetCheckRay;
                // With the Retro pickaxe's power active, touches are tested through the mob camera
                // even for non-boss mobs.
                if (PickaxeController.ActivePickaxe == Pickaxe.Retro && (PickaxePowerController.CurrentPowerState == PickaxePowerController.PowerState.Active) )
                    TargetCheckRay = Physics2D.Raycast(CameraController.GetCameraOfType(CameraController.CameraType.Mob).ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                else
                    TargetCheckRay = Physics2D.Raycast(raycastCameraToUse.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                if (TargetCheckRay) {
                    if (TargetCheckRay.collider != null) {
                        // Every mob runs this Update, so each one registers only hits on its own
                        // transform.
                        if (TargetCheckRay.transform == transform) {
                            RegisterHit(TargetCheckRay.point);
                        }
                    }
                }
                lastTouchTime = Time.time;
            }
        }
        else if (!Input.GetMouseButton(0) && registerHitInProgress) {
            registerHitInProgress = false;
        }
    }
    /// <summary>
    /// Returns true if any UI object under the pointer is named something other than TapArea or
    /// ClickBlocker; those two let taps through to the mob.
    /// </summary>
    private bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);

        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        List<RaycastResult> raycastResults = new List<RaycastResult>();

        EventSystem.current.RaycastAll(eventDataCurrentPosition, raycastResults);

        bool isStrictlyGUI = false;
        foreach (var raycastResult in raycastResults) {
            if (raycastResult.gameObject.name != "TapArea" && raycastResult.gameObject.name != "ClickBlocker")
            {
                isStrictlyGUI = true;
            }
        }

        return isStrictlyGUI;
    }

    /// <summary>
    /// Both parameters are unused; the signature matches Action&lt;Vector2, bool&gt;, so
    /// WaveFadeAway can run this as its callback.
    /// </summary>
    private void SummonWave(Vector2 locationOfHit, bool dummyBool) {
        // After a failure or EndMob, a fade callback that arrives late cannot start a new wave.
        if (!mobActive)
            return;
        
        float durationOfMob = MobDataToUse.Duration;
        // extra time for the creep
        if (MobDataToUse.MobType == MobType.Creep && RecordsController.GetIntRecord(Record.MobCreepWins) < 5) { 
        

            switch (CurrentWaveNumber) {
                case 2:
                case 3: // 2 or 3
                    UITextInfoModal.CreateModal("Keep Tapping!", false);
                    durationOfMob *= 3; // increases the time on the creep base duration
                    break;
                case 4:
                    // time for creep 
                    UITextInfoModal.CreateModal("Almost there!", false);
                    durationOfMob *= 3;
                    break;
                default:
                    UITextInfoModal.CreateModal("Quick! Tap the Creep!", false);
                    // extra time for the creep
                    durationOfMob *= 3;
                    break;
            }
        }
        // Either every intro clip plays or one random clip plays; the random path needs
        // IntroEffect to hold at least one clip.
        if (MobDataToUse.PlayAllIntroEffects) {
            foreach (AudioClip clip in MobDataToUse.IntroEffect) {
                AudioManager.Play(clip);
            }
        }
        else {
            AudioManager.Play(MobDataToUse.IntroEffect[UnityEngine.Random.Range(0, MobDataToUse.IntroEffect.Length)]);
        }
        MobSpriteRenderer.color = MobDataToUse.DefaultColor;
        thisCollider.enabled = true;

        // This return comes before positioning and before any fail timer starts, so a mob with a
        // defined animation ends only through taps.
        if (MobDataToUse.MobAnimation == MobAnimationType.DefinedAnimation) {
            //The mob handles its own animations
            if (AnimationInstance != null && MobDataToUse.AnimationClips != null) { 
                AnimationInstance.clip = MobDataToUse.AnimationClips[UnityEngine.Random.Range(0, MobDataToUse.AnimationClips.Length)];
                AnimationInstance.Play();
            }
            return;
        }

        // The random height is ±|y| × ScreenYRangePercent / 100; a start y of -5 with a percent of
        // 100 gives a height from -5 to 5.
        float yDimStart = Mathf.Abs(startPositionRanges[0].y);

        StartPositionCalculated = new Vector3(startPositionRanges[0].x, UnityEngine.Random.Range(-1 * (yDimStart * (MobDataToUse.ScreenYRangePercent / 100)), 1  * (yDimStart * (MobDataToUse.ScreenYRangePercent / 100))), startPositionRanges[0].z);
        EndPositionCalculated = new Vector3(endPositionRanges[0].x, UnityEngine.Random.Range(-1 * (yDimStart * (MobDataToUse.ScreenYRangePercent / 100)), 1 * (yDimStart * (MobDataToUse.ScreenYRangePercent / 100))), endPositionRanges[0].z);

        // Gives 0 or 1. With 1, the start and end points swap; with 0, the path keeps its defined
        // direction and the sprite may be mirrored.
        int startPositionIndex = UnityEngine.Random.Range(0, 2);

        // In landscape mode we don't want certain random roll overlap
        if ((Screen.width > Screen.height) && !BossControllerNew.BossActive) {
            startPositionIndex = 1;
        }

        if (startPositionIndex > 0) {
            Vector3 backup = StartPositionCalculated;
            StartPositionCalculated = EndPositionCalculated;
            EndPositionCalculated = backup;
        }
        else {
            // This multiplies the current x scale by -1, so two waves that both take this branch
            // mirror the sprite back.
            if (MobDataToUse.ShouldFlipBasedOnXOrigination)
                this.gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * -1, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        }

        // The rotation comes from StartRotationAngles only for spinning or static mobs; other mobs
        // keep the earlier value, which starts at zero.
        if (MobDataToUse.SpinSpeed > 0 || MobDataToUse.MobAnimation == MobAnimationType.Static)
            StartRotationCalculated = StartRotationAngles[startPositionIndex];

        this.gameObject.transform.eulerAngles = StartRotationCalculated;
        // Adding x / 1 doubles x, so a range x of 4 spawns the mob at 8, beyond the range point;
        // FlyBy end points are doubled the same way below.
        this.gameObject.transform.position = new Vector3(StartPositionCalculated.x + (1 * (StartPositionCalculated.x / 1)), StartPositionCalculated.y, StartPositionCalculated.z);

        // Remembered so a static mob can slide back out to this point when its wave ends without a
        // kill.
        StartPositionedTweenedFrom = transform.position;
        
        if (MobDataToUse.MobAnimation == MobAnimationType.FlyBy) EndPositionCalculated = new Vector3(EndPositionCalculated.x + (1 * (EndPositionCalculated.x / 1)), EndPositionCalculated.y, EndPositionCalculated.z);
        if (MobDataToUse.MobAnimation == MobAnimationType.FlyBy) {
            // A FlyBy crosses the screen in durationOfMob seconds, and the miss check runs with no
            // delay once it arrives.
            LeanTween.move(this.gameObject, EndPositionCalculated, durationOfMob).setOnComplete(() => {
                if (FailCoroutineCheck != null)
                    StopCoroutine(FailCoroutineCheck);
                FailCoroutineCheck = StartCoroutine(CheckIfNotTapped(0));
            });
        }
        else if (MobDataToUse.MobAnimation == MobAnimationType.Static) {
            //a mob that waits to be tapped or dies.
            if ((FailCoroutineCheck != null))
                StopCoroutine(FailCoroutineCheck);

            // A static mob slides in from its doubled-out position in 0.5 seconds, then gets
            // durationOfMob seconds before the miss check.
            LeanTween.move(this.gameObject, StartPositionCalculated, 0.5f).setOnComplete(() => {
                FailCoroutineCheck = StartCoroutine(CheckIfNotTapped(durationOfMob));
            });
        }
    }

    /// <summary>
    /// After the wait, a wave whose health is zero or more counts as missed. FlyBy hits never lower
    /// wave health, so a FlyBy that is still alive at its end point fails here.
    /// </summary>
    private IEnumerator CheckIfNotTapped(float seconds) {
        
        yield return new WaitForSeconds(seconds);

        if (CurrentWaveHealth >= 0) {
            //Creep wave fails
            if ((MobDataToUse.FailFadeOutEffect != null)) {
                AudioManager.Play(MobDataToUse.FailFadeOutEffect);
            }
            // The fade runs before mobFailed is set. Once it is set, later WaveFadeAway calls do
            // nothing, and clearing mobActive stops any pending SummonWave.
            WaveFadeAway(Fail, false, new Vector2());
            mobFailed = true;
            mobActive = false;
        }
    }

    /// <summary>
    /// Flashes the hit colour for 0.05 seconds. It swaps in the hit texture at the same index as
    /// the default texture when hit textures exist, then restores both.
    /// </summary>
    private IEnumerator RegisterHitColorForSeconds(Color color) {
        if (MobDataToUse.MobHitTexture != null && MobDataToUse.MobHitTexture.Length > 0) {
            MobSpriteRenderer.sprite = MobDataToUse.MobHitTexture[MobSpriteToUseIndex];
        }
        MobSpriteRenderer.color = color;
        yield return HitWaitForSeconds;
        MobSpriteRenderer.color = MobDataToUse.DefaultColor;
        MobSpriteRenderer.sprite = MobDataToUse.MobDefaultTexture[MobSpriteToUseIndex];        
        
    }

    /// <summary>
    /// Holds the animator's HitAnim flag on for one second; with no Animator attached, this is only
    /// a one-second wait.
    /// </summary>
    private IEnumerator PlayHitAnim() {
        Animator anim = gameObject.GetComponent<Animator>();
        if (anim) {
            anim.SetBool("HitAnim", true);
        }
        yield return new WaitForSeconds(1);
        if (anim) {
            anim.SetBool("HitAnim", false);
        }        
    }

    /// <summary>
    /// LeanTween.value from 0 to 0 acts only as a 0.2 second per-frame timer. Each update puts the
    /// mob up to 0.03 units from where it stood when the shake began, using two separate
    /// unit-circle samples for x and y.
    /// </summary>
    private void ShakeTransform() {
        Vector3 newPositionOffsetVector = new Vector3();
        Vector3 startPosition = transform.localPosition;

        LeanTween.value(0.0f, 0.0f, 0.2f).setOnUpdate((float value) => {
            // Unity's overloaded null check stops updates on a mob destroyed mid-shake.
            if (this != null && transform != null) {
                newPositionOffsetVector.x = UnityEngine.Random.insideUnitCircle.x * 0.03f;
                newPositionOffsetVector.y = UnityEngine.Random.insideUnitCircle.y * 0.03f;
                transform.localPosition = startPosition + newPositionOffsetVector;
            }
        });
    }

    /// <summary>
    /// Disables the collider and, unless the mob has failed, animates the wave out and then calls
    /// callback(lastHit, false). Defeated waves drop 1 unit while fading; FlyBy mobs fade or vanish
    /// with an effect; static mobs slide back to their spawn point.
    /// </summary>
    private void WaveFadeAway(Action<Vector2, bool> callback, bool defeatedTheWave, Vector2 lastHit, bool shouldSpawnEndEffect = false) {
        if (!mobFailed) {
            thisCollider.enabled = false;

            if (defeatedTheWave) {
                AudioManager.Play(MobDataToUse.DeathEffect);

                // Drops 1 unit and fades alpha from 1 to 0 over the same 0.5 seconds; the callback
                // waits for the move to finish.
                Vector3 NewEndPosition = new Vector3(transform.position.x, transform.position.y - 1);

                LeanTween.move(this.gameObject, NewEndPosition, 0.5f).setOnComplete(() => {
                    callback(lastHit, false);
                });
                LeanTween.value(1, 0, 0.5f).setOnUpdate(value => {
                    if (MobSpriteRenderer != null)
                        MobSpriteRenderer.color = new Color(MobSpriteRenderer.color.r, MobSpriteRenderer.color.g, MobSpriteRenderer.color.b, value);
                });
                
            }
            else {
                if (MobDataToUse.MobAnimation == MobAnimationType.FlyBy) {
                    // With an end effect, the mob is hidden at once and the callback runs in the
                    // same call, with no tween.
                    if (shouldSpawnEndEffect) {
                        SpawnEffect(lastHit);
                        MobSpriteRenderer.color = new Color(MobSpriteRenderer.color.r, MobSpriteRenderer.color.g, MobSpriteRenderer.color.b, 0);
                        callback(lastHit, false);
                    }
                    else {
                        LeanTween.value(1, 0, 0.5f).setOnUpdate(value => {
                            if (MobSpriteRenderer != null)
                                MobSpriteRenderer.color = new Color(MobSpriteRenderer.color.r, MobSpriteRenderer.color.g, MobSpriteRenderer.color.b, value);
                        }).setOnComplete(() => {
                            callback(lastHit, false);
                        });
                    }
                }
                else if (MobDataToUse.MobAnimation == MobAnimationType.Static) {
                    // A static mob that is not defeated retreats to the position it was tweened in
                    // from before the callback runs.
                    LeanTween.move(this.gameObject, StartPositionedTweenedFrom, 0.5f).setOnComplete(() => {
                        callback(lastHit, false);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Marks the mob inactive so no new wave starts, then optionally spawns the end effect and
    /// destroys the object.
    /// </summary>
    public void EndMob(Vector2 locationOfHit, bool shouldSpawnEffect) {
        mobActive = false;

        if (shouldSpawnEffect) {
            // A boss that differs from the currently rolled mob is removed without an effect or
            // discovery. CleanUp(false) here still respects markedAsDelete.
            if (MobDataToUse.IsABossMob && (MobDataToUse.MobType != QpidMatchMakerHelper.CurrentRolledMob)) {
                CleanUp(false);
                return;
            }

            SpawnEffect(locationOfHit);
        }

        //Special Effects
        if (MobDataToUse.MobType == MobType.Discovery) {
            DiscoveryController.OnPlayerDiscovery();
        }

        // Forced, so the object is destroyed even while markedAsDelete is set.
        CleanUp(true);
    }

    public void SpawnEffect(Vector2 locationOfHit) {
        if (MobDataToUse.EndEffect != null) {
            // Spawns either at the hit point with z set to -2.5 or at the prefab's own position.
            if (MobDataToUse.SpawnEndEffectAtHit)
                Instantiate(MobDataToUse.EndEffect, new Vector3(locationOfHit.x, locationOfHit.y, -2.5f), Quaternion.identity);
            else
                Instantiate(MobDataToUse.EndEffect);
        }

        if (MobDataToUse.EndExplosionEffect != null) {
            AudioManager.Play(MobDataToUse.EndExplosionEffect);
        }
    }

    public void EndMobAndAward(Vector2 locationOfHit, int additionalDrop=0) {
        if (MobDataToUse.ShouldAwardCurrency) {
            // blockSummary adds up only the weights of entries that are not always-drop;
            // always-drop entries award every time and take no part in the roll.
            int numberOfBlocks = 0; int blockSummary = 0;
            var weightedRewards = MobDataToUse.GetBlockRewards();
            if (weightedRewards != null && weightedRewards.Count > 0)
            {
               

                // calculate num of blocks to award.
                foreach (var brwBlocks in weightedRewards)
                {
                    if (!brwBlocks.ShouldAlwaysDrop)
                        blockSummary += brwBlocks.Weight;
                }
                // Next excludes its upper bound, so the roll runs from 0 to blockSummary - 1. At
                // most one weighted entry is picked, and when the weights are positive, exactly
                // one is.
                int roll = ResourceManager.rand.Next(0, blockSummary);
                bool weightedEntryPicked = false;
                foreach (var entry in weightedRewards)
                {
                    if (!entry.ShouldAlwaysDrop)
                    {
                        if (weightedEntryPicked)
                            continue;
                        // Cumulative weight pick; e.g. weights 3 and 5 with roll 4 skips the first
                        // (4-3=1) and picks the second.
                        if (roll < entry.Weight)
                        {
                            weightedEntryPicked = true;
                        }
                        else
                        {
                            roll -= entry.Weight;
                            continue;
                        }
                    }
                    // random calcs; an entry that skips the bonus leaves it for the entries after it
                    int blocksToAward = UnityEngine.Random.Range(entry.NumberRange.Min, entry.NumberRange.Max) + (entry.SkipSnowballDropAdder ? 0 : additionalDrop);

                    // The count returned by the award call, not the rolled count, sets how many
                    // blocks the drop animation shows.
                    numberOfBlocks = MobControllerNew.AwardBlocksFromMob(entry.BlockIndexToUse, blocksToAward,entry.SkipMobDropAdder);

                    MobControllerNew.BlockDropAnimation(entry.BlockIndexToUse, numberOfBlocks, locationOfHit);
                }
            }
        }

        // Static and defined-animation mobs end at once with an effect. FlyBy mobs go through
        // WaveFadeAway, which spawns the effect itself and calls EndMob with false, so the effect
        // is not spawned twice.
        if (MobDataToUse.MobAnimation == MobAnimationType.Static)
        {
            EndMob(locationOfHit, true);
        }
        else if (MobDataToUse.MobAnimation == MobAnimationType.FlyBy)
        {
            WaveFadeAway(EndMob, false, locationOfHit, true);

            if ((MobDataToUse.EndExplosionEffect != null))
            {
                AudioManager.Play(MobDataToUse.EndExplosionEffect);
            }
        }
        else if (MobDataToUse.MobAnimation == MobAnimationType.DefinedAnimation)
        {
            EndMob(locationOfHit, true);
        }

        // Runs for every kill, including a FlyBy whose fade was skipped because the mob had
        // already failed.
        MobControllerNew.UpdateMobTrackers(MobDataToUse.MobType);
    }

    /// <summary>
    /// Matches the Action&lt;Vector2, bool&gt; callback shape so WaveFadeAway can end a missed wave
    /// with it; both arguments are unused.
    /// </summary>
    private void Fail(Vector2 locationOfHit, bool dummy) {
        if ((MobDataToUse.FailEffect != null)) {
            AudioManager.Play(MobDataToUse.FailEffect);
        }

        MobControllerNew.MobFailed(MobDataToUse.MobType);

        CleanUp(false);
    }

    private void CleanUp() {
        CleanUp(false);
    }

    /// <summary>
    /// Uses Unity's null check on this object; the mob data gets the object first, and then it is
    /// destroyed only if it is not marked for deletion or the call is forced.
    /// </summary>
    private void CleanUp(bool force) {
        if (this != null)
        {
            if (MobDataToUse != null && gameObject != null && (!markedAsDelete || force))
            {
                MobDataToUse.CleanUpMob(gameObject);
                Destroy(gameObject);
            }
        }
    }

    private void RegisterHit(Vector2 locationOfHit) {
        // Clearing the mark means any later unforced CleanUp will destroy the mob.
        markedAsDelete = false;
        OnMobHit.Invoke();
        StartCoroutine(RegisterHitColorForSeconds(MobDataToUse.HitColor));
        StartCoroutine(PlayHitAnim());
        if (MobDataToUse.MobAnimation == MobAnimationType.Static)
            ShakeTransform();
        AudioManager.Play(MobDataToUse.HitEffects[UnityEngine.Random.Range(0, MobDataToUse.HitEffects.Length)]);

        // Only static mobs lose wave health per tap; every mob loses total tap health.
        if (MobDataToUse.MobAnimation == MobAnimationType.Static)
            CurrentWaveHealth--;
        CurrentTapHealth--;

        if (PickaxesWeakAgainst.Contains(PickaxeController.ActivePickaxe))
            CurrentTapHealth = 0;

        // The wave check below still runs after this. With total 6 and 3 per wave, tap 3 clears
        // wave 1, and tap 6 ends the mob and also clears the wave, but SummonWave returns early
        // because EndMob cleared mobActive.
        if (CurrentTapHealth <= 0) {
            EndMobAndAward(locationOfHit);
        }

        //Check if we need to move to the next wave
        if (MobDataToUse.MobAnimation == MobAnimationType.Static && CurrentWaveHealth <= 0) {
            // Wave health resets before the fade, and the wave number goes up before the 0.5
            // second fade calls SummonWave, so the next wave sees the new number.
            CurrentWaveHealth = MobDataToUse.TapHealthPerWave;
            WaveFadeAway(SummonWave, true, locationOfHit);
            CurrentWaveNumber++;
        }
    }
}
