/*
 * After DelayExplodeSeconds, breaks BlocksToBreak blocks one every 0.1 s through
 * BlockLevelManager. While doing so it tallies the broken blocks per type through the OnBlockBreak
 * event, then shows one kill-feed pop per type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplodeBlocks : MonoBehaviour {
	public float DelayExplodeSeconds;
	public int BlocksToBreak;
	
	/// <summary>
	/// Per-type tally, cleared at the start of each run.
	/// </summary>
	private Dictionary<BlockIndex, int> m_blocksBroken = new Dictionary<BlockIndex, int>();

	/// <summary>
	/// A single cached wait is reused for every break instead of a new object each time.
	/// </summary>
	private WaitForSeconds delayBetweenBreaks = new WaitForSeconds(0.1f);

	private void Start() {
		StartCoroutine(blockExplode());
	}

	private IEnumerator blockExplode() {
		yield return new WaitForSeconds(DelayExplodeSeconds);

		m_blocksBroken.Clear();
		// Removing before adding keeps a repeated run from subscribing twice.
		BlockLevelManager.Instance.OnBlockBreak -= TrackBlockBreaks;
		BlockLevelManager.Instance.OnBlockBreak += TrackBlockBreaks;

		for (int i = 0; i < BlocksToBreak; i++) {
			BlockLevelManager.Instance.BlockLevelHit(-1, true, "", true);
			yield return delayBetweenBreaks;
		}

		foreach (KeyValuePair<BlockIndex, int> blockBroken in m_blocksBroken) {
			ResourceManager.inventoryPop.TweenKillFeedPopCanvas(blockBroken.Key, blockBroken.Value);
		}

		BlockLevelManager.Instance.OnBlockBreak -= TrackBlockBreaks;
	}

	private void OnDisable() {
		// A break loop stopped by a disable or destroy leaves no handler behind.
		if (BlockLevelManager.Instance != null) BlockLevelManager.Instance.OnBlockBreak -= TrackBlockBreaks;
	}

	private void TrackBlockBreaks(BlockIndex bIndex) {
		// Each reported break counts as 1 plus BlockAdder, multiplied by BlockMultiplier when that
		// is positive; for example, adder 2 and multiplier 3 give 9.
		int numOfBlocksDestroyed = 1;
		
		numOfBlocksDestroyed += (int)StatController.CalculatedStats[Stat.BlockAdder];
		if (StatController.CalculatedStats[Stat.BlockMultiplier] > 0) {
			numOfBlocksDestroyed *= (int)StatController.CalculatedStats[Stat.BlockMultiplier];
		}
	
		if (m_blocksBroken.ContainsKey(bIndex)) {
			m_blocksBroken[bIndex] = m_blocksBroken[bIndex] + numOfBlocksDestroyed;
		} else {
			m_blocksBroken.Add(bIndex, numOfBlocksDestroyed);
		}
	}
}
