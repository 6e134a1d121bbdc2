/*
 * Drives the in-game top banner: it slides in and out, shows the stage goal and fills the three
 * star meters. Start caches the four gather slots by child path. ShowWindow resets the stars,
 * works out the on-screen Y and tweens the banner in, then chooses the gather panel or the boss
 * panel. UpdateTargetObj redraws the goal from the StageManager singleton and ends in UpdateStars.
 * ShowGatherEffect enlarges a gather icon, and Update shrinks it back a little each frame.
 */
using System;
using UnityEngine;

public class GameTopBannerView : MonoBehaviour
{
	/// <summary>
	/// Assigned only in Start, so GetInstance returns null until this component has started; if
	/// several start, the last one wins.
	/// </summary>
	private static GameTopBannerView _instance;
	
	/// <summary>
	/// Local Y targets for the slide tweens. SHOW_POS_Y is rewritten on every ShowWindow call, so
	/// its declared value is only the base offset.
	/// </summary>
	private float HIDE_POS_Y = 150f;
	private float SHOW_POS_Y = -110f;
	/// <summary>
	/// Keeps the base SHOW_POS_Y so that repeated ShowWindow calls add the screen and ad offsets to
	/// the same starting value, not on top of each other.
	/// </summary>
	private float origShowPosY;
	
	/// <summary>
	/// Points along the star bar, as fractions of its length, where each star sits. UpdateStars
	/// uses the gaps between them to weight each star's share of the bar.
	/// </summary>
	public const float STAR1_POS_PERCENT = 0.559f;
	public const float STAR2_POS_PERCENT = 0.818f;
	public const float STAR3_POS_PERCENT = 1.000f;
	
	private float origFillSpriteScaleX;
	private float origMovesObjScaleX;
	
	public GameObject gatherStarPrefab;
	
	public float tweenTime = 0.6f;

	public GameObject targetMovesObj;
	public GameObject starsObj;
	
	public UISprite _girlSprite;

	public GameObject targetGatherObj;
	public GameObject _gatherItem1;
	public GameObject _gatherItem2;
	public GameObject _gatherItem3;	
	public GameObject _gatherItem4;
	public UISprite _gatherFruit1;
	public UISprite _gatherFruit2;
	public UISprite _gatherFruit3;
	public UISprite _gatherFruit4;
	public UILabel _gatherNumLabel1;
	public UILabel _gatherNumLabel2;
	public UILabel _gatherNumLabel3;
	public UILabel _gatherNumLabel4;
	public UISprite _gatherOK1;
	public UISprite _gatherOK2;
	public UISprite _gatherOK3;
	public UISprite _gatherOK4;
	
	public GameObject targetBossObj;
	
	public UILabel _bossLifePercentLabel;
	public UILabel _bossLifeAmtLabel;
	public UIFilledSprite _bossLifeSlider;
	
	public UISprite _bossCubeType1;
	public UISprite _bossCubeType2;
	public UISprite _bossCubeType3;
	
	public UISprite _bossCubeTypeBg1;
	public UISprite _bossCubeTypeBg2;
	public UISprite _bossCubeTypeBg3;
	
	public GameObject bossCubeTargetAnchor;
	public GameObject bossHittedEffectPrefab;
	
	/// <summary>
	/// GATHER_SCALE is the per-frame shrink factor in Update. GATHER_SCALE_MAX is the pop size in
	/// ShowGatherEffect: 60 * 1.2 = 72.
	/// </summary>
	private float GATHER_SCALE = 0.98f;
	private float GATHER_SCALE_MAX = 1.2f;

	public UIFilledSprite _star1;
	public UIFilledSprite _star2;
	public UIFilledSprite _star3;
	public UIFilledSprite _starFillBar;
	
	public GameObject _movesObj;
	
	public UILabel _movesLabel;
	
	public GameObject _starsobj;
	
	    GameObject gatherGridObj;
 
    Vector3 gatherGridOrigPos;
	
	/// <summary>
	/// Caches the gather slots, which may replace values set in the Inspector. gatherGridObj has to
	/// be found first because every slot is searched under it. If a child name is missing, Find
	/// returns null and the following member access throws.
	/// </summary>
	void Start () {
		_instance = this;
		
		gatherGridObj = targetGatherObj.transform.Find("gathergrid").gameObject;
		
		// Forces the banner to be horizontally centred in its parent and keeps its current Y and
		// Z.
		transform.localPosition = new Vector3(0f, transform.localPosition.y, transform.localPosition.z);
		
		gatherGridOrigPos = gatherGridObj.transform.localPosition;
		
		_gatherItem1 = gatherGridObj.transform.Find("gatherItem1").gameObject;
		_gatherFruit1 = _gatherItem1.transform.Find("gather1").GetComponent(typeof(UISprite)) as UISprite;
		_gatherNumLabel1 = _gatherItem1.transform.Find("gatherLabel1").GetComponent(typeof(UILabel)) as UILabel;
		_gatherOK1 = _gatherItem1.transform.Find("gatherOK1").GetComponent(typeof(UISprite)) as UISprite;
		
		_gatherItem2 = gatherGridObj.transform.Find("gatherItem2").gameObject;
		_gatherFruit2 = _gatherItem2.transform.Find("gather2").GetComponent(typeof(UISprite)) as UISprite;
		_gatherNumLabel2 = _gatherItem2.transform.Find("gatherLabel2").GetComponent(typeof(UILabel)) as UILabel;
		_gatherOK2 = _gatherItem2.transform.Find("gatherOK2").GetComponent(typeof(UISprite)) as UISprite;

		_gatherItem3 = gatherGridObj.transform.Find("gatherItem3").gameObject;
		_gatherFruit3 = _gatherItem3.transform.Find("gather3").GetComponent(typeof(UISprite)) as UISprite;
		_gatherNumLabel3 = _gatherItem3.transform.Find("gatherLabel3").GetComponent(typeof(UILabel)) as UILabel;
		_gatherOK3 = _gatherItem3.transform.Find("gatherOK3").GetComponent(typeof(UISprite)) as UISprite;
		
		_gatherItem4 = gatherGridObj.transform.Find("gatherItem4").gameObject;
		_gatherFruit4 = _gatherItem4.transform.Find("gather4").GetComponent(typeof(UISprite)) as UISprite;
		_gatherNumLabel4 = _gatherItem4.transform.Find("gatherLabel4").GetComponent(typeof(UILabel)) as UILabel;
		_gatherOK4 = _gatherItem4.transform.Find("gatherOK4").GetComponent(typeof(UISprite)) as UISprite;

		// Taken here, before any ShowWindow call, so the base is the untouched declared value.
		origShowPosY = SHOW_POS_Y;
		origFillSpriteScaleX = _starFillBar.transform.localScale.x;
		origMovesObjScaleX = _movesObj.transform.localScale.x;
	}
	
	/// <summary>
	/// Eases popped gather icons back to their resting size of 60. The shrink is per frame, not
	/// scaled by time, so its duration depends on frame rate. For example, 72 * 0.98^n first drops
	/// below 60 at n = 10, and the icon is then snapped to 60.
	/// </summary>
	void Update()
	{
		// Only enabled targets are animated; a scale above 60 means ShowGatherEffect recently
		// popped this icon.
		if (StageManager.GetInstance().GatherTargetEnable(1))
		{
			if (_gatherFruit1.transform.localScale.x > 60f)
			{
				_gatherFruit1.transform.localScale = new Vector3(_gatherFruit1.transform.localScale.x * GATHER_SCALE, _gatherFruit1.transform.localScale.y * GATHER_SCALE, _gatherFruit1.transform.localScale.z);

				// Clamps the undershoot from the last multiply so the icon rests at exactly 60 on
				// both axes and stops being scaled.
				if (_gatherFruit1.transform.localScale.x < 60f)
				{
					_gatherFruit1.transform.localScale = new Vector3(60f, 60f, _gatherFruit1.transform.localScale.z);
				}
			}
		}
		if (StageManager.GetInstance().GatherTargetEnable(2))
		{
			if (_gatherFruit2.transform.localScale.x > 60f)
			{
				_gatherFruit2.transform.localScale = new Vector3(_gatherFruit2.transform.localScale.x * GATHER_SCALE, _gatherFruit2.transform.localScale.y * GATHER_SCALE, _gatherFruit2.transform.localScale.z);

				if (_gatherFruit2.transform.localScale.x < 60f)
				{
					_gatherFruit2.transform.localScale = new Vector3(60f, 60f, _gatherFruit2.transform.localScale.z);
				}
			}
		}
		if (StageManager.GetInstance().GatherTargetEnable(3))
		{
			if (_gatherFruit3.transform.localScale.x > 60f)
			{
				_gatherFruit3.transform.localScale = new Vector3(_gatherFruit3.transform.localScale.x * GATHER_SCALE, _gatherFruit3.transform.localScale.y * GATHER_SCALE, _gatherFruit3.transform.localScale.z);

				if (_gatherFruit3.transform.localScale.x < 60f)
				{
					_gatherFruit3.transform.localScale = new Vector3(60f, 60f, _gatherFruit3.transform.localScale.z);
				}
			}
		}
		if (StageManager.GetInstance().GatherTargetEnable(4))
		{
			if (_gatherFruit4.transform.localScale.x > 60f)
			{
				_gatherFruit4.transform.localScale = new Vector3(_gatherFruit4.transform.localScale.x * GATHER_SCALE, _gatherFruit4.transform.localScale.y * GATHER_SCALE, _gatherFruit4.transform.localScale.z);

				if (_gatherFruit4.transform.localScale.x < 60f)
				{
					_gatherFruit4.transform.localScale = new Vector3(60f, 60f, _gatherFruit4.transform.localScale.z);
				}
			}
		}
	}
	
	/// <summary>
	/// Spawns a hit effect beside the boss cube anchor, under the same parent so it shares the
	/// anchor's local space.
	/// </summary>
	public void ShowBossHitEffect()
	{
		GameObject scoreObj = (GameObject)GameObject.Instantiate(bossHittedEffectPrefab);
		scoreObj.transform.parent = bossCubeTargetAnchor.transform.parent;
		scoreObj.transform.localScale = new Vector3(1f, 1f, 1f);
		// The integer Random.Range excludes its upper bound, so the jitter is -5 to 4 on each
		// axis. The Z offset of -30 places the effect in front of the anchor.
		scoreObj.transform.localPosition = new Vector3(bossCubeTargetAnchor.transform.localPosition.x + UnityEngine.Random.Range(-5, 5), bossCubeTargetAnchor.transform.localPosition.y + UnityEngine.Random.Range(-5, 5),
			bossCubeTargetAnchor.transform.localPosition.z - 30f);
	}

	public static GameTopBannerView GetInstance()
	{
		return _instance;
	}
	
	// Return stars earned
	public int GetStageStars()
	{
		// Each star is checked on its own, so the count is how many meters are full, whatever
		// their order.
		int stars = 0;

		if (_star1.fillAmount >= 1f)
			stars ++;
		if (_star2.fillAmount >= 1f)
			stars ++;
		if (_star3.fillAmount >= 1f)
			stars ++;

		return stars;
	}

    public void HideWindow()
	{
		// iTween calls OnWindowHideComplete by name on this object when the tween ends, so
		// renaming that method breaks the callback. The bottom banner is hidden together with this
		// one.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z), "time", tweenTime, "islocal", true, "onComplete", "OnWindowHideComplete", "onCompleteTarget", gameObject));
		GameBottomBannerView.GetInstance().HideWindow();
	}
	
	void OnWindowHideComplete()
	{
	}
	
	/// <summary>
	/// Only ever makes full stars visible; ShowWindow is what sets every star back to alpha 0.
	/// </summary>
	public void UpdateStarVisibility()
	{
		if (_star1.fillAmount >= 1f)
			_star1.alpha = 1f;
		if (_star2.fillAmount >= 1f)
			_star2.alpha = 1f;
		if (_star3.fillAmount >= 1f)
			_star3.alpha = 1f;
	}
	
	public void ShowWindow()
	{
		// A negative StageMoves marks an endless stage. The moves box is hidden by scaling it to
		// zero, so the object stays active.
		GameBottomBannerView.GetInstance().ShowWindow();

		if (StageManager.GetInstance().StageMoves < 0)
		{ //endless
			targetMovesObj.transform.localScale = new Vector3(0f, 0f, 0f);
		}
		else
		{
			targetMovesObj.transform.localScale = new Vector3(1f, 1f, 1f);
		}

		// Zeroing the fills here lets the next UpdateStars see any already-earned star as a fresh
		// change from empty to full and play its effect.
		_star1.fillAmount = 0f;
		_star2.fillAmount = 0f;
		_star3.fillAmount = 0f;
		_star1.alpha = _star2.alpha = _star3.alpha = 0f;
		_starFillBar.fillAmount = 0f;
		
		float posOffsetX = 1f;
		// Centres the banner on screens taller than 960 UI units. For example, a UI height of 1136
		// gives (1136 - 960) / 2 = 88, so the Y is -110 + 88 = -22.
		SHOW_POS_Y = origShowPosY + (Screen.height * MyUIRoot.GetInstance().UICameraSize() - 960f) / 2f;

		
		posOffsetX = Screen.width * MyUIRoot.GetInstance().UICameraSize() / 640f;

		// Moves the banner down by 42 when an ad banner will be shown.
		if (AdBannerManager.WillDisplayAD() == true)
			SHOW_POS_Y -= 42f;
		
		// On completion iTween calls OnWindowShowComplete by name, and that method refreshes the
		// goal again once the banner is in place.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, SHOW_POS_Y, transform.localPosition.z), "time", tweenTime, "islocal", true, "onComplete", "OnWindowShowComplete", "onCompleteTarget", gameObject));

		switch (StageManager.GetInstance().StageMode)
		{
			// Gather stages show the gather panel and hide the boss panel; each of the four slots
			// is shown only if its target is enabled.
			case (int)STAGE_MODE.STAGE_MODE_GATHER:
			{
				targetGatherObj.SetActive(true);
				targetBossObj.SetActive(false);
				
				int enableCount = 0;
				if (StageManager.GetInstance().GatherTargetEnable(1))
					enableCount++;
				if (StageManager.GetInstance().GatherTargetEnable(2))
					enableCount++;
				if (StageManager.GetInstance().GatherTargetEnable(3))
					enableCount++;
				if (StageManager.GetInstance().GatherTargetEnable(4))
					enableCount++;

					_gatherItem1.active = StageManager.GetInstance().GatherTargetEnable(1);
					_gatherItem2.active = StageManager.GetInstance().GatherTargetEnable(2);
					_gatherItem3.active = StageManager.GetInstance().GatherTargetEnable(3);
					_gatherItem4.active = StageManager.GetInstance().GatherTargetEnable(4);
			}
			break;
			// Boss stages show up to three cube types. Each icon's sprite name is built from its
			// cube type, so type 2 gives "Fruit2-3", and a disabled slot has both its icon and its
			// background set to alpha 0.
			case (int)STAGE_MODE.STAGE_MODE_BOSS:
			{
				targetGatherObj.SetActive(false);
				targetBossObj.SetActive(true);
				
				if (StageManager.GetInstance().BossCubeEnable(1))
				{
					_bossCubeType1.alpha = 1f;
					_bossCubeType1.spriteName = "Fruit" + (StageManager.GetInstance().GetBossCubeType(1)) + "-3";
					_bossCubeTypeBg1.alpha = 1f;
				}
				else
				{
					_bossCubeType1.alpha = 0f;
					_bossCubeTypeBg1.alpha = 0f;
				}

				if (StageManager.GetInstance().BossCubeEnable(2))
				{
					_bossCubeType2.alpha = 1f;
					_bossCubeType2.spriteName = "Fruit" + (StageManager.GetInstance().GetBossCubeType(2)) + "-3";
					_bossCubeTypeBg2.alpha = 1f;
				}
				else
				{
					_bossCubeType2.alpha = 0f;
					_bossCubeTypeBg2.alpha = 0f;
				}
				
				if (StageManager.GetInstance().BossCubeEnable(3))
				{
					_bossCubeType3.alpha = 1f;
					_bossCubeType3.spriteName = "Fruit" + (StageManager.GetInstance().GetBossCubeType(3)) + "-3";
					_bossCubeTypeBg3.alpha = 1f;
				}
				else
				{
					_bossCubeType3.alpha = 0f;
					_bossCubeTypeBg3.alpha = 0f;
				}
			}
			break;
		}
		
		// Called at once so the panel is filled while it slides in, and called again by
		// OnWindowShowComplete.
		UpdateTargetObj();
	}
	
	void OnWindowShowComplete()
	{
		UpdateTargetObj();

		// The stage target banner is shown only while the score is zero or less, so it appears
		// when the banner opens before anything has been scored.
		if (GameView.GetInstance().Score <= 0)
			MessageWindow.GetInstance().ShowStageTargetBanner();
	}
	
	/// <summary>
	/// Maps a gather type to the sprite that represents it in the slot. Every value up to
	/// CUBE_ORANGE is treated as a fruit, so type 3 gives "Fruit3-3". Grouped variants (eggs,
	/// flowers, hats and others) share one sprite. An unmatched type returns an empty string.
	/// </summary>
	public string GetGatherSprite(int gatherType)
	{
		if (gatherType <= (int)CUBE_TYPE.CUBE_ORANGE)
		{
			return "Fruit" + gatherType + "-3";
		}
		else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_MUD) // mud
		{
			return "CubeMud1";
		}
		else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_DIAMOND)
		{
			return "CubeDiamondTotalGather";
		}
		else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_FOAM)
		{
			// Foam uses the all-colour sprite when the stage defines foam colours, and the normal
			// one when it does not.
			if (StageData.GetInstance().GetStageFoamColorNum() > 0)
				return "CubeFoam_All";
			else
				return "CubeFoam_normal_1";
		}
		else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_FOAM_FIX)
		{
			return "CubeFoam_Fix_3";
		}
		else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_EGG1 ||
			gatherType == (int)STAGE_GATHER_TYPE.GATHER_EGG2 ||
			gatherType == (int)STAGE_GATHER_TYPE.GATHER_EGG3 ||
			gatherType == (int)STAGE_GATHER_TYPE.GATHER_EGG4)
		{
            return "cubeEgg4";
		}
		else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_FLOWER1 ||
			gatherType == (int)STAGE_GATHER_TYPE.GATHER_FLOWER2 ||
			gatherType == (int)STAGE_GATHER_TYPE.GATHER_FLOWER3)
		{
			return "cubeFlower3";
		}
		else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_MUSK1 ||
			gatherType == (int)STAGE_GATHER_TYPE.GATHER_MUSK2 ||
			gatherType == (int)STAGE_GATHER_TYPE.GATHER_MUSK3 ||
			gatherType == (int)STAGE_GATHER_TYPE.GATHER_MUSK4)
		{
			return "CubeMusk1";
		}
		else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_HAT1 ||
			gatherType == (int)STAGE_GATHER_TYPE.GATHER_HAT2 ||
			gatherType == (int)STAGE_GATHER_TYPE.GATHER_HAT3 ||
			gatherType == (int)STAGE_GATHER_TYPE.GATHER_HAT4)
		{
					return "Fruit7";
		}
		else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_HONEY)
		{
					return "CubeHoney";
		}
        else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_ICE_PENCIL)
				{
					return "CubeSpreadIce";
				}
				
				else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_CUBE_HAT)
				{
				    return "CubeHatAll";
				}
				
				else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_CUBE_CHOCOEGG)
				{
				    return "CubeEggy-4";
				}
				
				else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_INGREDIENT_PAN)
				{
				    return "CubePanGather";
				}

				else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_BEAR)
				{
				    return "CubeBearGather";
				}
								
				else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_BOWLING)
				{
				    return "CubeBowling-Gather";
				}
				
				else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_CUBE_BULLET || gatherType == (int)STAGE_GATHER_TYPE.GATHER_WINDMILL)
				{
				    return "CubeWindmill-full";
				}
				
				else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_UFO)
				{
				    return "CubeUFOGather";
				}

				else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_BALL)
				{
				    return "CubeBall";
				}

				else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_PIGGY)
				{
				    return "CubePiggy1";
				}
													
        else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_CANDY)
				{
				    return "CubeCandy";
				}
		else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_BRANZEE1 || gatherType == (int)STAGE_GATHER_TYPE.GATHER_BRANZEE2 || gatherType == (int)STAGE_GATHER_TYPE.GATHER_BRANZEE3)
		{
            return "CubeEnemy3";
		}
		else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_ICE_CUBE)
		{
            return "CubeIce5-3";
		}	
		// A plain if works here because every branch above returns, so this point is reached only
		// when none of them matched.
		if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_CUBE_CHAIN)
		{
			return "Chain1-1";
		}
		else if ((gatherType == (int)STAGE_GATHER_TYPE.GATHER_SAND))
		{
            return "CubeSand1";
		}
		else if ((gatherType == (int)STAGE_GATHER_TYPE.GATHER_CUBEPOWER))
		{
            return "CubePowerSuper";
		}
		else if ((gatherType == (int)STAGE_GATHER_TYPE.GATHER_CUBEPOWER_BOMB5))
		{
            return "CubePowerBomb5";
		}
		
		
		else if ((gatherType == (int)STAGE_GATHER_TYPE.GATHER_CUBE_CLOUDWALL))
		{
            return "CloudWall1";
		}
		else if (gatherType == (int)STAGE_GATHER_TYPE.GATHER_ENEMY1 || gatherType == (int)STAGE_GATHER_TYPE.GATHER_ENEMY2 || gatherType == (int)STAGE_GATHER_TYPE.GATHER_ENEMY3)
		{
			return "CubeEnemy1";
		}
		else if ((gatherType == (int)STAGE_GATHER_TYPE.GATHER_BOUND_TRAP))
		{
			return "TrappedAll";
		}
		else if ((gatherType == (int)STAGE_GATHER_TYPE.GATHER_BOUND_MUDTRAP))
		{
			return "TrappedMudAll";
		}

		// The empty name comes back when no branch matches, for example for a slot whose gather
		// type is not listed above.
		return string.Empty;
	}
	
	/// <summary>
	/// Pops one gather icon to 72, which Update then eases back to 60, and spawns a star burst at
	/// it. Any index outside 1 to 4 does nothing.
	/// </summary>
	public void ShowGatherEffect(int gIndex)
	{
		if (gIndex == 1)
		{
			_gatherFruit1.transform.localScale = new Vector3(60f * GATHER_SCALE_MAX, 60f * GATHER_SCALE_MAX, 1f);
		
			GameObject scoreObj = (GameObject)GameObject.Instantiate(gatherStarPrefab);
			// The burst is parented to the banner but placed by world position, taken from the
			// icon, and moved 0.1 in Z so it draws in front of it.
			scoreObj.transform.parent = transform;
			scoreObj.transform.localScale = new Vector3(1f, 1f, 1f);
			scoreObj.transform.position = new Vector3(_gatherFruit1.transform.position.x, _gatherFruit1.transform.position.y, _gatherFruit1.transform.position.z - 0.1f);
		}
		else if (gIndex == 2)
		{
			_gatherFruit2.transform.localScale = new Vector3(60f * GATHER_SCALE_MAX, 60f * GATHER_SCALE_MAX, 1f);

			GameObject scoreObj = (GameObject)GameObject.Instantiate(gatherStarPrefab);
			scoreObj.transform.parent = transform;
			scoreObj.transform.localScale = new Vector3(1f, 1f, 1f);
			scoreObj.transform.position = new Vector3(_gatherFruit2.transform.position.x, _gatherFruit2.transform.position.y, _gatherFruit2.transform.position.z - 0.1f);
		}
		else if (gIndex == 3)
		{
			_gatherFruit3.transform.localScale = new Vector3(60f * GATHER_SCALE_MAX, 60f * GATHER_SCALE_MAX, 1f);
			
			GameObject scoreObj = (GameObject)GameObject.Instantiate(gatherStarPrefab);
			scoreObj.transform.parent = transform;
			scoreObj.transform.localScale = new Vector3(1f, 1f, 1f);
			scoreObj.transform.position = new Vector3(_gatherFruit3.transform.position.x, _gatherFruit3.transform.position.y, _gatherFruit3.transform.position.z - 0.1f);
		}
		else if (gIndex == 4)
		{
			_gatherFruit4.transform.localScale = new Vector3(60f * GATHER_SCALE_MAX, 60f * GATHER_SCALE_MAX, 1f);
			
			GameObject scoreObj = (GameObject)GameObject.Instantiate(gatherStarPrefab);
			scoreObj.transform.parent = transform;
			scoreObj.transform.localScale = new Vector3(1f, 1f, 1f);
			scoreObj.transform.position = new Vector3(_gatherFruit4.transform.position.x, _gatherFruit4.transform.position.y, _gatherFruit4.transform.position.z - 0.1f);
		}
	}
	

	// Update game target objects
	public void UpdateTargetObj()
	{
		// Sprite names are set on every call. A remaining-count label is rewritten only when
		// StageManager reports that the slot needs it; the text is target minus gathered.
		switch (StageManager.GetInstance().StageMode)
		{
		case (int)STAGE_MODE.STAGE_MODE_GATHER:
		{
			_gatherFruit1.spriteName = GetGatherSprite(GameEngine.GetInstance().GetGatherType(1));
			_gatherFruit2.spriteName = GetGatherSprite(GameEngine.GetInstance().GetGatherType(2));
			_gatherFruit3.spriteName = GetGatherSprite(GameEngine.GetInstance().GetGatherType(3));
			_gatherFruit4.spriteName = GetGatherSprite(GameEngine.GetInstance().GetGatherType(4));
			
			if (StageManager.GetInstance().NeedUpdateTargetObjs(1))
				_gatherNumLabel1.text = (StageManager.GetInstance().GetGatherTarget(1) - StageManager.GetInstance().GetGatherNum(1)).ToString();
			if (StageManager.GetInstance().NeedUpdateTargetObjs(2))
				_gatherNumLabel2.text = (StageManager.GetInstance().GetGatherTarget(2) - StageManager.GetInstance().GetGatherNum(2)).ToString();
			if (StageManager.GetInstance().NeedUpdateTargetObjs(3))
				_gatherNumLabel3.text = (StageManager.GetInstance().GetGatherTarget(3) - StageManager.GetInstance().GetGatherNum(3)).ToString();
			if (StageManager.GetInstance().NeedUpdateTargetObjs(4))
				_gatherNumLabel4.text = (StageManager.GetInstance().GetGatherTarget(4) - StageManager.GetInstance().GetGatherNum(4)).ToString();
			
			// A reached target swaps the count label for the OK mark. The sound plays only when
			// the OK mark was hidden before, so it sounds once per completion and not on every
			// refresh.
			if (StageManager.GetInstance().GetGatherNum(1) >= StageManager.GetInstance().GetGatherTarget(1))
			{
				if (_gatherOK1.alpha == 0f)
				{
					MusicManager.GetInstance().PlaySE((int)BACKGROUND_SOUND.OVER5, 100, (int)GAME_SOUND_TYPE.GAME_SOUND_BG);
				}
				_gatherOK1.alpha = 1f;
				_gatherNumLabel1.alpha = 0f;
			}
			else
			{
				_gatherOK1.alpha = 0f;
				_gatherNumLabel1.alpha = 1f;
			}
			
			if (StageManager.GetInstance().GetGatherNum(2) >= StageManager.GetInstance().GetGatherTarget(2))
			{
				if (_gatherOK2.alpha == 0f)
				{
					MusicManager.GetInstance().PlaySE((int)BACKGROUND_SOUND.OVER5, 100, (int)GAME_SOUND_TYPE.GAME_SOUND_BG);
				}
				_gatherOK2.alpha = 1f;
				_gatherNumLabel2.alpha = 0f;
			}
			else
			{
				_gatherOK2.alpha = 0f;
				_gatherNumLabel2.alpha = 1f;
			}

			if (StageManager.GetInstance().GetGatherNum(3) >= StageManager.GetInstance().GetGatherTarget(3))
			{
				if (_gatherOK3.alpha == 0f)
				{
					MusicManager.GetInstance().PlaySE((int)BACKGROUND_SOUND.OVER5, 100, (int)GAME_SOUND_TYPE.GAME_SOUND_BG);
				}
				_gatherOK3.alpha = 1f;
				_gatherNumLabel3.alpha = 0f;
			}
			else
			{
				_gatherOK3.alpha = 0f;
				_gatherNumLabel3.alpha = 1f;
			}

			if (StageManager.GetInstance().GetGatherNum(4) >= StageManager.GetInstance().GetGatherTarget(4))
			{
				if (_gatherOK4.alpha == 0f)
				{
					MusicManager.GetInstance().PlaySE((int)BACKGROUND_SOUND.OVER5, 100, (int)GAME_SOUND_TYPE.GAME_SOUND_BG);
				}
				_gatherOK4.alpha = 1f;
				_gatherNumLabel4.alpha = 0f;
			}
			else
			{
				_gatherOK4.alpha = 0f;
				_gatherNumLabel4.alpha = 1f;
			}
		}
			break;
		case (int)STAGE_MODE.STAGE_MODE_BOSS:
			{
				// The multiply by 1f makes the division floating point, so a life of 45 percent
				// fills the slider to 0.45.
				_bossLifeSlider.fillAmount = StageManager.GetInstance().GetBossLifePercent() * 1f / 100;
				_bossLifePercentLabel.text =  StageManager.GetInstance().GetBossLifePercent() + "%";
				_bossLifeAmtLabel.text = StageManager.GetInstance().GetBossLifeString();
			}
			break;
		}
	
		// Every target refresh also refreshes the star meters.
		GameTopBannerView.GetInstance().UpdateStars(0);
	}
	
	/// <summary>
	/// Reads the fill amounts from StageManager, not from its argument. The flags end true only for
	/// a star that moves from below full to full in this call; such a star gets a scale-out clone
	/// and a sound. For example, a star going from 0.8 to 1.0 triggers the effect, and one going
	/// from 1.0 to 1.0 does not.
	/// </summary>
	public void UpdateStars(int currentScore)
	{
		bool star1Full = true;
		bool star2Full = true;
		bool star3Full = true;
		
		// Clears the flag for stars that were already full before this update, so their effect
		// does not repeat.
		if (_star1.fillAmount >= 1f)
			star1Full = false;
		if (_star2.fillAmount >= 1f)
			star2Full = false;
		if (_star3.fillAmount >= 1f)
			star3Full = false;
	
		float starFill1, starFill2, starFill3;
		
		StageManager.GetInstance().GetStarsFillAmount(out starFill1, out starFill2, out starFill3);
		
		_star1.fillAmount = starFill1;
		_star2.fillAmount = starFill2;
		_star3.fillAmount = starFill3;
		
		// Clears the flag for stars that are still not full after the new amounts are applied.
		if (_star1.fillAmount < 1f)
			star1Full = false;
		if (_star2.fillAmount < 1f)
			star2Full = false;
		if (_star3.fillAmount < 1f)
			star3Full = false;
		
		if (star1Full == true)
		{
			// The clone copies the star's scale and is moved 0.1 toward the camera so it draws
			// over the star.
			GameObject starObj = (GameObject)GameObject.Instantiate(GameEngine.GetInstance().starScaleOutPrefab);
			starObj.transform.parent = _star1.transform.parent;
			starObj.transform.localScale = new Vector3(_star1.transform.localScale.x, _star1.transform.localScale.y, _star1.transform.localScale.z);
			starObj.transform.localPosition = new Vector3(_star1.transform.localPosition.x, _star1.transform.localPosition.y, _star1.transform.localPosition.z - 0.1f);                     
			
			MusicManager.GetInstance().PlaySE((int)BACKGROUND_SOUND.OVER4, 100, (int)GAME_SOUND_TYPE.GAME_SOUND_BG);
		}
		if (star2Full == true)
		{
			GameObject starObj = (GameObject)GameObject.Instantiate(GameEngine.GetInstance().starScaleOutPrefab);
			starObj.transform.parent = _star2.transform.parent;
			starObj.transform.localScale = new Vector3(_star2.transform.localScale.x, _star2.transform.localScale.y, _star2.transform.localScale.z);
			starObj.transform.localPosition = new Vector3(_star2.transform.localPosition.x, _star2.transform.localPosition.y, _star2.transform.localPosition.z - 0.1f);                     

			MusicManager.GetInstance().PlaySE((int)BACKGROUND_SOUND.OVER4, 100, (int)GAME_SOUND_TYPE.GAME_SOUND_BG);
		}
		if (star3Full == true)
		{
			GameObject starObj = (GameObject)GameObject.Instantiate(GameEngine.GetInstance().starScaleOutPrefab);
			starObj.transform.parent = _star3.transform.parent;
			starObj.transform.localScale = new Vector3(_star3.transform.localScale.x, _star3.transform.localScale.y, _star3.transform.localScale.z);
			starObj.transform.localPosition = new Vector3(_star3.transform.localPosition.x, _star3.transform.localPosition.y, _star3.transform.localPosition.z - 0.1f);                     
			
			MusicManager.GetInstance().PlaySE((int)BACKGROUND_SOUND.OVER4, 100, (int)GAME_SOUND_TYPE.GAME_SOUND_BG);
		}
		
		// Builds the bar from each star's share of its segment. For example, star1 = 1, star2 =
		// 0.5 and star3 = 0 give 0.559 + 0.5 * 0.259 = 0.6885.
		_starFillBar.fillAmount = _star1.fillAmount * STAR1_POS_PERCENT + _star2.fillAmount * (STAR2_POS_PERCENT- STAR1_POS_PERCENT) + _star3.fillAmount * (STAR3_POS_PERCENT-STAR2_POS_PERCENT);
	}
	
	/// <summary>
	/// Shows the current move count and flashes a 100 by 120 white square behind the label, placed
	/// 0.1 in front of it in Z.
	/// </summary>
	public void UpdateMoves()
	{
		_movesLabel.text = StageManager.GetInstance().StageMoves.ToString();

		GameObject effectObj = (GameObject)GameObject.Instantiate(GameEngine.GetInstance().whiteSquareScaleOutPrefab);
		effectObj.transform.parent = _movesLabel.transform.parent;
		effectObj.transform.localScale = new Vector3(100f, 120f, 1f);		
		effectObj.transform.localPosition = new Vector3(_movesLabel.transform.localPosition.x, _movesLabel.transform.localPosition.y, _movesLabel.transform.localPosition.z - 0.1f);
	}
}
