/*
 * Holds lock and enable state for four booster slots and pushes it to their item scripts. Lock
 * flags come from the player's stage compared against unlock thresholds. Enable flags are set by
 * SetBoostEnable after a purchase and cleared by ResetEnableFlags. The exception is slot 2, which
 * follows whether the bottom banner holds any Boost1 items. Item clicks open the buy window only
 * for an unlocked, not yet enabled slot. The instance registers itself in Start, so GetInstance
 * returns null before then.
 */
using UnityEngine;

public class JMBoosterPanel : MonoBehaviour
{
	public static JMBoosterPanel GetInstance()
	{
		return JMBoosterPanel._instance;
	}

	private void Start()
	{
		JMBoosterPanel._instance = this;
	}

	private void Update()
	{
	}

	public void UpdateAllBoosterStatus()
	{
		// These thresholds match the BOOSTER_n_UNLOCK_LEVEL constants. For example, stage 3
		// unlocks slot 1, while slot 2 stays locked until stage 4.
		if (UserManager.GetInstance().Stage >= 3)
		{
			this.boost1LockFlag = false;
		}
		else
		{
			this.boost1LockFlag = true;
		}
		if (UserManager.GetInstance().Stage >= 4)
		{
			this.boost2LockFlag = false;
		}
		else
		{
			this.boost2LockFlag = true;
		}
		if (UserManager.GetInstance().Stage >= 5000)
		{
			this.boost3LockFlag = false;
		}
		else
		{
			this.boost3LockFlag = true;
		}
		if (UserManager.GetInstance().Stage >= 5000)
		{
			this.boost4LockFlag = false;
		}
		else
		{
			this.boost4LockFlag = true;
		}
		// Slot 2's enable flag is recomputed from Boost1Num on every call. A flag set by
		// SetBoostEnable(2) therefore becomes false again when that count is zero.
		if (GameBottomBannerView.GetInstance().Boost1Num > 0)
		{
			this.boost2EnableFlag = true;
		}
		else
		{
			this.boost2EnableFlag = false;
		}
		// Each item takes its lock flag first, then its enable flag.
		this.booster1Script.SetLocked(this.boost1LockFlag, this.boost1EnableFlag);
		this.booster2Script.SetLocked(this.boost2LockFlag, this.boost2EnableFlag);
		this.booster3Script.SetLocked(this.boost3LockFlag, this.boost3EnableFlag);
		this.booster4Script.SetLocked(this.boost4LockFlag, this.boost4EnableFlag);
	}

	public void ResetEnableFlags()
	{
		this.boost1EnableFlag = false;
		this.boost2EnableFlag = false;
		this.boost3EnableFlag = false;
		this.boost4EnableFlag = false;
		if (GameBottomBannerView.GetInstance().Boost1Num > 0)
		{
			this.boost2EnableFlag = true;
		}
		else
		{
			this.boost2EnableFlag = false;
		}
		// Redraws all four items with the cleared flags.
		this.UpdateAllBoosterStatus();
	}

	/// <summary>
	/// Any index outside 1 to 4 reports false.
	/// </summary>
	public bool IsBoostEnable(int bIndex)
	{
		switch (bIndex)
		{
		case 1:
			return this.boost1EnableFlag;
		case 2:
			return this.boost2EnableFlag;
		case 3:
			return this.boost3EnableFlag;
		case 4:
			return this.boost4EnableFlag;
		default:
			return false;
		}
	}

	/// <summary>
	/// Indices outside 1 to 4 change no flag but still lead to the full refresh below.
	/// </summary>
	public void SetBoostEnable(int bIndex)
	{
		UnityEngine.Debug.Log("SetBoostEnable  enter  bIndex=" + bIndex);
		switch (bIndex)
		{
		case 1:
			this.boost1EnableFlag = true;
			this.booster1Script.SetLocked(this.boost1LockFlag, this.boost1EnableFlag);
			break;
		case 2:
			this.boost2EnableFlag = true;
			this.booster2Script.SetLocked(this.boost2LockFlag, this.boost2EnableFlag);
			break;
		case 3:
			this.boost3EnableFlag = true;
			this.booster3Script.SetLocked(this.boost3LockFlag, this.boost3EnableFlag);
			break;
		case 4:
			this.boost4EnableFlag = true;
			this.booster4Script.SetLocked(this.boost4LockFlag, this.boost4EnableFlag);
			break;
		}
		// The full refresh runs after the per-slot redraw, so slot 2's flag ends up following the
		// banner count.
		this.UpdateAllBoosterStatus();
	}

	/// <summary>
	/// Clicks on locked or already enabled slots are ignored. Slot 4 opens no window in any case.
	/// </summary>
	public void NotifyBoosterItemClicked(int bIndex)
	{
		switch (bIndex)
		{
		case 1:
			if (this.boost1LockFlag)
			{
				return;
			}
			if (this.boost1EnableFlag)
			{
				return;
			}
			MessageWindow.GetInstance().ShowBuyBoosterWindow(1);
			break;
		case 2:
			if (this.boost2LockFlag)
			{
				return;
			}
			if (this.boost2EnableFlag)
			{
				return;
			}
			MessageWindow.GetInstance().ShowBuyBoosterWindow(2);
			break;
		case 3:
			if (this.boost3LockFlag)
			{
				return;
			}
			if (this.boost3EnableFlag)
			{
				return;
			}
			MessageWindow.GetInstance().ShowBuyBoosterWindow(3);
			break;
		case 4:
			if (this.boost4LockFlag)
			{
				return;
			}
			if (this.boost4EnableFlag)
			{
				return;
			}
			break;
		}
	}

	public JMBoosterItemScript booster1Script;

	public JMBoosterItemScript booster2Script;

	public JMBoosterItemScript booster3Script;

	public JMBoosterItemScript booster4Script;

	/// <summary>
	/// Lock flags start true, so every slot counts as locked until UpdateAllBoosterStatus runs.
	/// </summary>
	private bool boost1LockFlag = true;

	private bool boost2LockFlag = true;

	private bool boost3LockFlag = true;

	private bool boost4LockFlag = true;

	/// <summary>
	/// Enable flags start false. SetBoostEnable raises them, and ResetEnableFlags clears them.
	/// </summary>
	private bool boost1EnableFlag;

	private bool boost2EnableFlag;

	private bool boost3EnableFlag;

	private bool boost4EnableFlag;

	public const int BOOSTER_1_UNLOCK_LEVEL = 3;

	public const int BOOSTER_2_UNLOCK_LEVEL = 4;

	public const int BOOSTER_3_UNLOCK_LEVEL = 5000;

	public const int BOOSTER_4_UNLOCK_LEVEL = 5000;

	/// <summary>
	/// Set by the last JMBoosterPanel whose Start ran.
	/// </summary>
	private static JMBoosterPanel _instance;
}
