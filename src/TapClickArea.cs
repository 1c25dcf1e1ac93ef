/*
 * Turns taps on a screen area into picks. OnTap swings the pickaxe, schedules extra delayed picks
 * from the tap adder stat, makes one immediate pick and raises OnTapEvent, while OffTap ends the
 * hold. While a tap is held and the tap-and-hold skill is unlocked, Update counts down a timer and
 * fires repeated picks. The instance that wakes last is exposed statically, along with its rect
 * transform.
 */
using UnityEngine;

public class TapClickArea : MonoBehaviour
{
    public static System.Action OnTapEvent;

    float m_timeSinceLastAutoPick;

    public static bool CurrentlyTapped;

    static TapClickArea s_instance;
    public static TapClickArea Instance
    {
        get { return s_instance; }
    }

    static RectTransform s_rectTransform;
    public static RectTransform rectTransform
    {
        get { return s_rectTransform; }
    }

    private void Awake()
    {
        s_instance = this;

        s_rectTransform = transform as RectTransform;
    }

    public void OnTap()
    {
        CurrentlyTapped = true;

        if (!GameData.isPickSwingDisabled)
        {
            PickaxeScript.Instance.SwingPickaxeAsync();
        }

        if (StatController.CalculatedStats[Stat.TapAdder] > 0)
        {
            int repeats = (int)StatController.CalculatedStats[Stat.TapAdder];

            // Example: a tap adder of 3 queues picks at 0.1, 0.2 and 0.3 seconds, each flagged
            // true, unlike the direct pick.
            for (int i = 1; i <= repeats; ++i)
            {
                StartCoroutine(CoroutineUtility.SimpleTimer(0.1f * i, () => GameData.touchPick(0f, true)));
            }
        }

        GameData.touchPick(0f, false);

        if (null != OnTapEvent) OnTapEvent();
    }

    public void OffTap()
    {
        CurrentlyTapped = false;
        // Resetting the timer makes a new hold wait a full interval before its first automatic
        // pick.
        m_timeSinceLastAutoPick = GameBalance.gameBalance.AutoPickTime;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Called on both pause and resume, so a hold never survives the app leaving the
        // foreground.
        OffTap();
    }

    private void Update()
    {
        if(CurrentlyTapped && SkillController.IsSkillUnlocked(SkillType.TapAndHoldEnable))
        {
             if (m_timeSinceLastAutoPick > 0)
            {
                m_timeSinceLastAutoPick -= Time.deltaTime;
                return;
            }

            float extraDamage = 0f;
            m_timeSinceLastAutoPick = GameBalance.gameBalance.AutoPickTime;

            if(StatController.CalculatedStats[Stat.TapAndHoldRate] > 0)
            {
                float percToImprove = StatController.CalculatedStats[Stat.TapAndHoldRate] / 100f;
                // Example: an AutoPickTime of 1 with a rate of 25 sets the next interval to 0.75
                // seconds, and a damage stat of 50 passes 0.5 as extra damage.
                m_timeSinceLastAutoPick = GameBalance.gameBalance.AutoPickTime - GameBalance.gameBalance.AutoPickTime * percToImprove;
            }

            if(StatController.CalculatedStats[Stat.TapAndHoldDamage] > 0)
            {
                extraDamage = StatController.CalculatedStats[Stat.TapAndHoldDamage] / 100f;
            }

            GameData.touchPick(extraDamage);
        }
    }
}
