/*
 * Power-cube behaviour for GameCube: ChangeToPowerCube turns an eligible cube into one of several
 * power kinds by setting a flag and notifying GameEngine. InvokePower later uses up each set flag,
 * passing a matching effect code to GameEngine.InvokePowerGemEx and spawning bomb effects. The
 * codes line up, so type 2 or 11 sets the row flag and InvokePower later sends code 2. A separate
 * tips system previews a power on a normal cube, either as a pulsing overlay sprite or as a
 * suffixed background sprite name, chosen by GameEngine.PowerTipsFlashWhiteFlag. ShowPowerTips,
 * the two hide methods and the per-frame UpdatePowerTips share _powerTipsType and
 * _powerTipsSprite.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	/// <summary>
	/// Fires every power flag that is set, in a fixed order; the codes passed are 1 bomb, 6
	/// five-bomb, 3 column, 4 cross, 2 row, 5 this-type and 7 all. The position passed is
	/// _lastCOX/_lastCOY, not the current _xCo/_yCo.
	/// </summary>
	public void InvokePower(){	//撤发power 生效	
		
		if(_powerBomb){
			
			// The flag is cleared before the engine call, so a repeat call of InvokePower during
			// or after it finds the power already spent.
			_powerBomb = false;
			GameEngine.GetInstance().InvokePowerGemEx(_lastCOX,_lastCOY,1,this,-1);
			
			// The star burst sits 0.1 in front of the cube in world z. The splash is placed beside
			// the cube under the same parent at its local position, named powerTag, and given
			// TargetMatrix 3.
			GameObject tempBomb = (GameObject)GameObject.Instantiate(bombPowerStarBurstPrefab);
			tempBomb.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z-0.1f);
			tempBomb.transform.localScale = new Vector3(1f,1f,1f);
			
			tempBomb = (GameObject)GameObject.Instantiate(bombSplashPrefab);
			tempBomb.transform.parent = this.transform.parent;
			tempBomb.transform.localScale = new Vector3(1f,1f,1f);
			tempBomb.name = "powerTag";
			tempBomb.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
			BombPowerScript tempSeri = tempBomb.GetComponent(typeof(BombPowerScript)) as BombPowerScript;
			tempSeri.TargetMatrix = 3;
		}
		if(_powerBomb5){
			// Here the bullet is spawned before the flag is cleared, unlike in the other branches.
			GameEngine.GetInstance().BirthABomb5BulletRandom(_xCo,_yCo,transform.position);
			_powerBomb5 = false;
			GameEngine.GetInstance().InvokePowerGemEx(_lastCOX,_lastCOY,6,this,-1);
			Debug.Log("++++++++++++++++++++++++++++++++++");
			
			// These are the same two effects as in the bomb branch, but the splash gets
			// TargetMatrix 5.
			GameObject tempBomb = (GameObject)GameObject.Instantiate(bombPowerStarBurstPrefab);
			tempBomb.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z-0.1f);
			tempBomb.transform.localScale = new Vector3(1f,1f,1f);
			
			tempBomb = (GameObject)GameObject.Instantiate(bombSplashPrefab);
			tempBomb.transform.parent = this.transform.parent;
			tempBomb.transform.localScale = new Vector3(1f,1f,1f);
			tempBomb.name = "powerTag";
			tempBomb.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
			BombPowerScript tempSeri = tempBomb.GetComponent(typeof(BombPowerScript)) as BombPowerScript;
			tempSeri.TargetMatrix = 5;
		}
		if(_powerDestroyColum){
			
			_powerDestroyColum = false;
			GameEngine.GetInstance().InvokePowerGemEx(_lastCOX,_lastCOY,3,this,-1);
			
		}
		
		if(_powerDestroyCross){
			
			_powerDestroyCross = false;
			
			GameEngine.GetInstance().InvokePowerGemEx(_lastCOX,_lastCOY,4,this,-1);
		}
		
		if(_powerDestroyRow){
			
			_powerDestroyRow = false;
			
			GameEngine.GetInstance().InvokePowerGemEx(_lastCOX,_lastCOY,2,this,-1);
		}
		
		if(_powerDestroyThisType){//超级 超大魔法
			GameEngine.GetInstance().BirthASuperBlockBulletRandom(_xCo,_yCo,transform.position);
			_powerDestroyThisType = false;
			
			GameEngine.GetInstance().InvokePowerGemEx(_lastCOX,_lastCOY,5,this,-1);
		}
		if(_powerDestroyAll){
			_powerDestroyAll = false;		
			GameEngine.GetInstance().InvokePowerGemEx(_lastCOX,_lastCOY,7,this,-1);
		}
	}
	/// <summary>
	/// True only for the this-type power, not for any other power kind.
	/// </summary>
	public bool IsPowerSuperBomb()
	{ 
		return _powerDestroyThisType;
	}
	public bool PowerToBeFlag{
		get{
			return _powerToBeFlag;
		}
		set
		{
			// Setting true starts the cube's attack and hides its background sprite; setting false
			// only stores the value.
			_powerToBeFlag = value;
			if(_powerToBeFlag){
				InvokeCubeAttack();
				if(_cubeBackgroundSprite != null)
				{
					_cubeBackgroundSprite.alpha = 0;
				}
			}
		}
	}
	public void ChangeToPowerCube(int type)
	{
		// Chained cubes, IsMusked cubes and types above 7 cannot become power cubes, so they are
		// destroyed by the power instead.
		if(IsChained() || IsMusked() || _type>7  )
		{
			
			DestroyMeByPower(false);
		
			return;
			
		}
		//boss 石头不改变
		if(Trapped)
		{
			return;	
		}
        
		if(IsEggCube())
		{
			return;
		}

		// Cancels a pending destroy so the cube survives as a power cube.
		if(_pendingDestroy){
			_pendingDestroy = false;
		}
		// An existing bomb, five-bomb, row, column or this-type power is kept; only type 7 may
		// replace it.
		if(type != 7)
		{
			if(_powerBomb||_powerBomb5||_powerDestroyRow||_powerDestroyColum||_powerDestroyThisType)
			{
				return;
			}
		}
		HideOutputNum();
		GameObject sBackground = transform.Find("Background").gameObject;
		UISprite sSpriteG = sBackground.GetComponent(typeof(UISprite)) as UISprite;
		// The background sprite is looked up lazily the first time it is needed.
		if(_cubeBackgroundSprite == null)
		{
			_cubeBackgroundSprite = transform.Find("Background").GetComponent(typeof(UISprite)) as UISprite;
		}
		switch(type){
		case 1:
		case 13:
			_powerBomb = true;	
			GameEngine.GetInstance().NotifyCubeChangeToPowerCube(_xCo,_yCo,this,_xCo,_yCo,true);
			_powerFlag = true;
			break;
		case 6:
		case 14:
			_powerBomb5 = true;	
			GameEngine.GetInstance().NotifyCubeChangeToPowerCube(_xCo,_yCo,this,_xCo,_yCo,true);
			_powerFlag = true;
			break;
		case 2:
		case 11:
			_powerDestroyRow = true;
			GameEngine.GetInstance().NotifyCubeChangeToPowerCube(_xCo,_yCo,this,_xCo,_yCo,true);
			_powerFlag = true;
			break;
		case 3:
		case 12:
			_powerDestroyColum = true;
			GameEngine.GetInstance().NotifyCubeChangeToPowerCube(_xCo,_yCo,this,_xCo,_yCo,true);
			_powerFlag = true;
			break;
		// Type 4 sets no flag, but it still reaches the image reset after the switch.
		case 4:
			break;
		case 5:
		case 15:
			_powerDestroyThisType = true;
			
			GameEngine.GetInstance().NotifyCubeChangeToPowerCube(_xCo,_yCo,this,_xCo,_yCo,true);
			_powerFlag = true;
			if(UserManager.GetInstance().Stage == 5){
				GameEngine.GetInstance().NotifySuperPowerBlockPos(_xCo, _yCo);
			}				
			break;
		case 7:
			_powerDestroyAll = true;
			// Unlike the other kinds, the notify call's last argument is false, and the background
			// switches to the FruitSuper sprite.
			GameEngine.GetInstance().NotifyCubeChangeToPowerCube(_xCo, _yCo, this, _xCo, _yCo, false);
			_cubeBackgroundSprite.spriteName = "FruitSuper";
			_powerFlag = true;
			break;
		}
		// Every path that gets here, unknown types included, resets the image through SetCubeType
		// and makes the background fully visible again, undoing an alpha of 0 set by
		// PowerToBeFlag.
		PowerFruitsLiveOneStepFlag = false;
		SetCubeType(_type, false);	//还原图片
		_cubeBackgroundSprite.alpha = 1;
		
	}
	
    public bool PowerTipsFlag {
    	get {
    		return _powerTipsFlag;
    	}
    	set {
    		_powerTipsFlag = value;
    	}
    }
    
    public GameCube PowerTipsTargetCube {
   		get {
   			return _powerTipsTargetCube;
   		}
   		set {
   			_powerTipsTargetCube = value;
   		}
    }
    
    public int PowerTipsTargetBlockNum {
    	get {
    		return _powerTipsTargetBlockNum;
    	}
    	set {
    		_powerTipsTargetBlockNum = value;
    	}
    }
    
   	public int PowerTipsType {
   		get {
   			return _powerTipsType;
   		}
   	}
   	
   	public void HidePowerTips()
   	{
   		_powerTipsType = 0;
   		// Power cubes and types above 6 keep their current sprite; only the tip type is cleared.
   		if(IsPowerCube() || _type > 6)
   		{
   			return;
   		}
   		
   		// In flash-white mode nothing changes here, and UpdatePowerTips fades the overlay because
   		// the tip type is now 0. Otherwise the plain name, such as Fruit3-2, is restored.
   		if(!GameEngine.GetInstance().PowerTipsFlashWhiteFlag)
   		{
   			_cubeBackgroundSprite.spriteName = "Fruit"+_type+"-"+_cubeRandomIndex.ToString();
   		}
   	}
   	/// <summary>
   	/// This is the immediate hide: the overlay alpha drops straight to 0 instead of fading, and the
   	/// name is restored without HidePowerTips' power-cube check.
   	/// </summary>
   	public void HidePowerTipsIm()
   	{   		
   		_powerTipsType = 0;
   		if(GameEngine.GetInstance().PowerTipsFlashWhiteFlag)
   		{
   			if(_powerTipsSprite != null)
   			{
   				_powerTipsSprite.alpha = 0;
   			}
   		}
   		else
   		{
   			_cubeBackgroundSprite.spriteName = "Fruit"+_type+"-"+_cubeRandomIndex.ToString();
   		}
   		
   	}
   	
   	public void ShowPowerTips(int powerType)
   	{
   		_powerTipsType = powerType;
   		if(GameEngine.GetInstance().PowerTipsFlashWhiteFlag)
   		{
   			// The overlay is created once from FruitChainPrefab as a child of the cube and is
   			// reused afterwards.
   			if(_powerTipsSprite == null)
   			{
   				GameObject spriteGo = (GameObject)GameObject.Instantiate(FruitChainPrefab);
   				spriteGo.transform.parent = this.transform;
   				_powerTipsSprite = spriteGo.GetComponent(typeof(UISprite)) as UISprite;
   				_powerTipsSprite.depth = 16; 	
   				_powerTipsSprite.transform.localScale = new Vector3(50,50,1);	//  80/1.6
   				   			
   			}
   			// Only types 1, 6, 3, 2 and 5 have a tip sprite; any other type keeps the previous
   			// overlay name.
   			switch(_powerTipsType)
   			{
   			case 1:
   				_powerTipsSprite.spriteName = "CubePowerTips_Bomb3";	
   				break;
   			case 6:
   				_powerTipsSprite.spriteName = "CubePowerTips_Bomb5";
   				break;
   			case 3:
   				_powerTipsSprite.spriteName = "CubePowerTips_RocketColum";
   				break;
   			case 2:
   				_powerTipsSprite.spriteName = "CubePowerTips_RocketRow";
   				break;
   			case 5:
   				_powerTipsSprite.spriteName = "CubePowerTips_SuperBlock";	
   				break;
   			}
   			
   			_powerTipsAlphaIncreaseFlag = true;
   			// The x offset follows the fruit variant: index 3 gives 0, index 5 gives 10 and index
   			// 1 gives -10.
   			_powerTipsSprite.transform.localPosition = new Vector3(5*(_cubeRandomIndex - 3),-5,0);
   		}
   		else
   		{
   			// Without the overlay, the tip is built into the background name: type 4, index 2 and
   			// power 1 give Fruit4-2-Bomb3. Row and column share the -Rocket suffix.
   			switch(_powerTipsType)
   			{
   			case 1:
   				_cubeBackgroundSprite.spriteName = "Fruit"+_type+"-"+_cubeRandomIndex.ToString() + "-Bomb3";
   				break;
   			case 6:
   				_cubeBackgroundSprite.spriteName = "Fruit"+_type+"-"+_cubeRandomIndex.ToString() + "-Bomb5";
   				break;
   			case 3:
   				_cubeBackgroundSprite.spriteName = "Fruit"+_type+"-"+_cubeRandomIndex.ToString() + "-Rocket";
   				break;
   			case 2:
   				_cubeBackgroundSprite.spriteName = "Fruit"+_type+"-"+_cubeRandomIndex.ToString() + "-Rocket";
   				break;
   			case 5:
   				_cubeBackgroundSprite.spriteName = "Fruit"+_type+"-"+_cubeRandomIndex.ToString() + "-SuperBlock";
   				break;
   			}
   		}
   	}
   	
   	public void UpdatePowerTips()
   	{
   		if(GameEngine.GetInstance().PowerTipsFlashWhiteFlag)
   		{
   			if(_powerTipsSprite == null)
   			{
   				return;
   			}
	   		if(_powerTipsType <= 0)
	   		{
	   			// Once tips are hidden, the overlay fades at POWER_TIPS_HIDE_ALPHA_SPEED per
	   			// second.
	   			_powerTipsSprite.alpha -= POWER_TIPS_HIDE_ALPHA_SPEED * Time.deltaTime;
	   			return;
	   		}
	   		float tempAlphaSpeed = 0.011000001f;
	   		// Alpha is a triangle pulse that peaks at 0.6 when PowerTipsFrameIndex is 50 and drops
	   		// by about 0.011 per frame away from it, reaching about 0.05 at frame 0 or 100.
	   		_powerTipsSprite.alpha = 0.6f -  Mathf.Abs(GameEngine.GetInstance().PowerTipsFrameIndex - 50) * tempAlphaSpeed;
   		}
   	}
}
