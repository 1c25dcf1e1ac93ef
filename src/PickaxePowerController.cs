using System;

/// <summary>
/// The pickaxe power: every hit charges it, a full charge sets it off for its duration, then it
/// ends and cools down before it charges again. PickaxePowerEvent tells when it starts and ends.
/// It runs on TimerController's frame loop.
/// </summary>
public static class PickaxePowerController
{
    public enum PowerState
    {
        Charging,
        Active,
        End
    }

    public const int HitsToCharge = 50;
    const float CooldownSeconds = 30f;
    const float StepSeconds = 0.1f;
    const string TimerName = "PickaxePower";

    public static event Action<PowerState> PickaxePowerEvent;

    public static PowerState CurrentPowerState { get; private set; } = PowerState.Charging;
    public static float BaseDuration { get; private set; } = 10f;
    public static float CurrentDuration { get; private set; }
    public static float CurrentCooldown { get; private set; }
    public static int ChargeProgress { get; private set; }

    public static bool IsActive
    {
        get { return CurrentPowerState == PowerState.Active; }
    }

    /// <summary>While the power is on, every hit breaks its block outright.</summary>
    public static bool InstantBlockBreakEnabled
    {
        get { return IsActive; }
    }

    /// <summary>Counts a hit towards the charge; the last one sets the power off.</summary>
    public static void AddCharge()
    {
        if (IsActive || CurrentCooldown > 0f)
            return;
        ChargeProgress++;
        if (ChargeProgress >= HitsToCharge)
            SetState(PowerState.Active);
    }

    public static void SetState(PowerState state)
    {
        if (state == CurrentPowerState)
            return;
        CurrentPowerState = state;
        if (state == PowerState.Active)
        {
            CurrentDuration = BaseDuration;
            TimerController.AddStartTimer(TimerName, StepSeconds, StepSeconds, true, Step);
        }
        else if (state == PowerState.End)
        {
            ChargeProgress = 0;
            CurrentDuration = 0f;
            CurrentCooldown = CooldownSeconds;
        }
        if (PickaxePowerEvent != null)
            PickaxePowerEvent(state);
    }

    /// <summary>Makes the running power last that many seconds longer.</summary>
    public static void BoostActiveDuration(float seconds)
    {
        if (IsActive)
            CurrentDuration += seconds;
    }

    /// <summary>Ends the power if it runs and empties the charge.</summary>
    public static void ResetProgressionAndPower()
    {
        if (IsActive)
            SetState(PowerState.End);
        ChargeProgress = 0;
    }

    /// <summary>A new game's power: not running, not cooling, and charging from nothing.</summary>
    public static void ResetAll()
    {
        ResetProgressionAndPower();
        TimerController.Stop(TimerName);
        CurrentCooldown = 0f;
        CurrentPowerState = PowerState.Charging;
    }

    static void Step()
    {
        if (IsActive)
        {
            CurrentDuration -= StepSeconds;
            if (CurrentDuration <= 0f)
                SetState(PowerState.End);
            return;
        }
        CurrentCooldown = Math.Max(0f, CurrentCooldown - StepSeconds);
        if (CurrentCooldown <= 0f)
        {
            TimerController.Stop(TimerName);
            CurrentPowerState = PowerState.Charging;
        }
    }
}
