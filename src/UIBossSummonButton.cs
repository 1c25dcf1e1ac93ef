/*
 * Shows the boss summon button only while a boss is ready, and a press summons the Meatloaf boss.
 * Visibility is re-read from BossIsReady() at Start, on each boss start, after each save load and
 * right after a press. The OnBossReady handler instead shows the button without checking. All
 * three handlers are attached in Start and detached in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIBossSummonButton : MonoBehaviour
{
    public Image buttonIcon;

    public GameObject displayRoot;

    public TextMeshProUGUI bossTimer;

    // Start is called before the first frame update
    void Start()
    {
        BossControllerNew.OnBossReady += BossControllerNew_OnBossReady;
        BossControllerNew.OnBossStart += BossControllerNew_OnBossStart;
        // After every load the button follows BossIsReady() again.
        SaveSystem.LoadCompletedEvent += UpdateView;
        UpdateView();
    }

    private void BossControllerNew_OnBossStart(BossScript boss)
    {
        UpdateView();
    }

    private void OnDestroy()
    {
        BossControllerNew.OnBossReady -= BossControllerNew_OnBossReady;
        BossControllerNew.OnBossStart -= BossControllerNew_OnBossStart;
        SaveSystem.LoadCompletedEvent -= UpdateView;
    }

    public void UpdateView()
    {
        displayRoot.SetActive(BossControllerNew.BossIsReady());
    }

    private void BossControllerNew_OnBossReady()
    {
        displayRoot.SetActive(true);
    }

    public void OnButtonPress()
    {
        BossControllerNew.SummonBoss(BossType.Meatloaf, true);
        // Re-reads readiness right after summoning, so the button hides if the summon cleared the
        // ready state.
        UpdateView();
    }
}
