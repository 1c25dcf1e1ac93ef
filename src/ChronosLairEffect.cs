/*
 * Slows the game's time scale while a timed pickaxe power is active, unless the active pickaxe is
 * blacklisted, and plays a random chat line when the slowdown starts. Start subscribes to the
 * power event and catches up on a power already running; OnDestroy unsubscribes and restores time
 * scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChronosLairEffect : MonoBehaviour
{
	public List<string> chatboxIds = new List<string>();

	public float minimumTimeScale = 0.1f;

	public List<Pickaxe> pickaxePowerBlackList = new List<Pickaxe>();

	private void Start()
	{
		// Removing first keeps this handler from being attached twice to the static event.
		PickaxePowerController.PickaxePowerEvent -= CheckForPickaxePower;
		PickaxePowerController.PickaxePowerEvent += CheckForPickaxePower;
		if (PickaxePowerController.IsActive)
		{
			CheckForPickaxePower(PickaxePowerController.CurrentPowerState);
		}
	}

	private void OnDestroy()
	{
		PickaxePowerController.PickaxePowerEvent -= CheckForPickaxePower;
		// Reset only if the power wasn't instant and the pickaxe is not blacklisted
		if (PickaxePowerController.BaseDuration > 0 && !pickaxePowerBlackList.Contains(PickaxeController.ActivePickaxe))
		{
			TimeScaleController.ResetTimeScale();
		}
	}

	private void CheckForPickaxePower(PickaxePowerController.PowerState pState)
	{
		// Check blacklist
		if (pickaxePowerBlackList.Contains(PickaxeController.ActivePickaxe)) return;

		if (pState == PickaxePowerController.PowerState.Active && PickaxePowerController.BaseDuration > 0)
		{
			// With three ids, the int overload of Random.Range returns 0, 1 or 2.
			ChatBoxController.PlayChat(chatboxIds[UnityEngine.Random.Range(0, chatboxIds.Count)]);
			float aniDur = PickaxePowerController.CurrentDuration;
			// The slowdown spans the power's current duration.
			TimeScaleController.SetTimeScale(1, minimumTimeScale, aniDur, 1);
		}
		else if (pState == PickaxePowerController.PowerState.End && PickaxePowerController.BaseDuration > 0)
		{
			TimeScaleController.ResetTimeScale();
		}
	}
}
