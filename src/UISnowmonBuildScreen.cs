/*
 * Shows whether the visit is ready, based on GameData.snowmonVisitTimer, and how many badges the
 * player holds toward the 10 required. Show picks a random hint and writes the badge count. Update
 * re-runs UpdateView whenever the whole-second value of the timer changes, and UpdateView swaps
 * the timer text and the ready and not-ready objects. OnButtonPress moves on to block selection
 * only when the timer has run out and 10 badges are held.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISnowmonBuildScreen : UIScreenManager.UIScreen {
  public TextMeshProUGUI buttonText;
  public TextMeshProUGUI timerText;
  public TextMeshProUGUI returnTipText;
  public TextMeshProUGUI badgeCountText;

  public GameObject[] readyRoot;
  public GameObject[] notReadyRoot;

  public I2.Loc.Localize loc;
  public LocalizationParamsManager timerLocParams;

  int errorCount = 0;

  public string[] hintTextTerms;

  int lastTimer = -1;
  
  public override void Show() {
    base.Show();

    UpdateView();

    // Integer Random.Range excludes its upper bound, so any index is valid. The array needs at
    // least one term.
    int randomHint = UnityEngine.Random.Range(0, hintTextTerms.Length);
    string hintTerm = hintTextTerms[randomHint];
    loc.SetTerm(hintTerm);      

    int count = (int) GameData.activeBlockInventory[(int)BlockIndex.PapaKlawzBadge];
    // Below 10 the count reads like "7/10" in red. At 10 or more it reads "10" in white, so counts
    // above the cap are not shown.
    bool MaxedOut = count >= 10;
    string countString = count.ToString();
    if (!MaxedOut) {
        countString += "/10";
    }
    else {
        countString = "10";
    }
    badgeCountText.text = countString;
    badgeCountText.color = MaxedOut ? Color.white : Color.red;

    errorCount = 0;
  }

  // Update is called once per frame
  void Update () {
    // Comparing truncated seconds limits view updates to frames where the whole-second value
    // changes.
    if((int)GameData.snowmonVisitTimer != lastTimer) {
      UpdateView();
    }
  }

  public void UpdateView() {
    lastTimer = (int)GameData.snowmonVisitTimer;
    // Ready once the truncated timer is zero or below.
    bool SnowMonIsReady = lastTimer <= 0;

    if (!SnowMonIsReady) {
      timerLocParams.SetParameterValue(Localizer.NUM_KEY,
          GetTimeCountdownString(), true);
      returnTipText.enabled = false;
      timerText.enabled = true;
    }
    else {
      timerText.enabled = false;
      returnTipText.enabled = true;
    }

    for(int i = 0; i < readyRoot.Length; i++) {
      if(SnowMonIsReady != readyRoot[i].activeSelf) {
        readyRoot[i].SetActive(SnowMonIsReady);
      }
    }

    for(int i = 0; i < notReadyRoot.Length; i++) {
      if(SnowMonIsReady == notReadyRoot[i].activeSelf) {
        notReadyRoot[i].SetActive(!SnowMonIsReady);
      }
    }
  }

  public void OnButtonPress () {
    // The previous block selection is cleared before returning to root and opening the selection
    // screen.
    if((int)GameData.snowmonVisitTimer <= 0 && (int)GameData.activeBlockInventory[(int)BlockIndex.PapaKlawzBadge] >= 10) {
      GameData.snowmonBlockList.Clear();
      UIScreenManager.Instance.BackToRoot();
      UIScreenManager.Instance.Show("SnoMonBlockSelect");
    } else {
      errorCount++;
      // Every fifth failed press shows a badge flyby and restarts the count. Show also resets it.
      if(errorCount >= 5) {
        errorCount = 0;
        ResourceManager.PopupViewController.ShowPopup(new FlybyPopup(BlockIndex.PapaKlawzBadge));
      }
    }
  }

  private string GetTimeCountdownString()
  {
    DateTime countdownTime = new DateTime();
    
    // The arithmetic reduces to the timer value itself. With a cooldown of 3600 and a timer of
    // 1500, the span is 2100 s and the base is 3600 s, so subtracting leaves 1500 s, which formats
    // as "00:25:00". A negative timer would make the span exceed the base, and the full cooldown
    // would show instead.
    TimeSpan timeRemaining = new TimeSpan(0, 0, GameBalance.gameBalance.papaKlausVisitCooldown - (int)GameData.snowmonVisitTimer);
    countdownTime = countdownTime.AddSeconds(GameBalance.gameBalance.papaKlausVisitCooldown);

    if(timeRemaining.Ticks <= countdownTime.Ticks)
    {
      countdownTime = countdownTime.Subtract(timeRemaining);
    }
    string dateString = countdownTime.ToString("HH:mm:ss");

    return dateString;
  }
}
