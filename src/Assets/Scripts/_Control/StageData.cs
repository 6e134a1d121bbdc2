/*
 * Holds per-stage setup data in one shared StageData object and selects which data sets apply to a
 * given stage. GetInstance creates that object on its first call and returns the same one
 * afterwards, so every caller reads and writes the same working fields. GetStageFrameDataArray
 * first sets seven working fields (arrow, border, volution, color, sand, mud and chain data) to
 * their defaults. For listed stage numbers, it then replaces one or more of those fields with that
 * stage's own data. Callers should run it for a stage before reading those fields, since each call
 * overwrites all seven.
 */
using UnityEngine;

public partial class StageData
{
	/// <summary>
	/// The first call builds the instance and stores it in _instance, and every later call returns
	/// that same object, so state set through one caller is seen by all others.
	/// </summary>
	public static StageData GetInstance()
	{
		// Construction happens only while _instance is null, so the constructor runs once unless
		// something sets _instance back to null.
		if (_instance == null) {
				_instance = new StageData ();
		}
		
		return _instance; // Return the one-and-only instance
	}
	/// <summary>
	/// Returns nothing and writes its result straight into the seven _data fields. Stage 0,
	/// negative numbers and any number without a case all end up with every field at its default.
	/// </summary>
	private void GetStageFrameDataArray(int stage){
		//Set 怪物填補設定陣列
		_dataArrow=stageDefaultArrowData;
		_dataBorder=stageDefaultBorderData;
		_dataVolution=stageDefaultVolutionData;
		_dataColor=stageDefaultColorMuskData;
		_dataSand=stageDefaultSandData;
		_dataMud=stageDefaultMudData;
		_dataChain=stageDefaultChainData;
		
		// Each case overrides only the fields it names, and the rest keep the defaults assigned
		// just above. That reset is what stops data from a previously selected stage carrying
		// over. For example, stage 43 gets stage43MudData for mud and the default arrow, border,
		// volution, color, sand and chain data.
		switch (stage) {
		// Stage 14 is the only stage with its own border data, and stage 16 is the only one with
		// its own arrow data.
		case 14:_dataBorder=stage14BorderData;
			break;
		case 16: 
			_dataArrow=stage16ArrowData;
			break;
		// A case whose body is only break leaves every field at its default, which gives the same
		// result as a stage number with no case at all.
		case 22: 
			break;
		case 15:_dataColor=stage15ColorMuskData;
			break;
		case 43:_dataMud=stage43MudData;
			break;
		case 44:_dataMud=stage44MudData;
			break;
		case 45:_dataMud=stage45MudData;
			break;
		case 47:_dataMud=stage47MudData;
			break;
		case 53:_dataMud=stage53MudData;
			break;
		case 55:_dataColor=stage55ColorMuskData;
			break;
		case 56:_dataMud=stage56MudData;
			    // Stage 56 overrides two fields, mud and color. Each assignment in a case targets
			    // a different field, so their order within the case does not change the result.
			    _dataColor=stage56ColorMuskData;
			break;
		case 57:_dataMud=stage57MudData;
			break;
		case 60:_dataMud=stage60MudData;
			break;
		case 61:_dataMud=stage61MudData;
			break;
		case 66:_dataMud=stage66MudData;
			break;
		case 67:_dataMud=stage67MudData;
			break;
		case 70:_dataMud=stage70MudData;
			break;
		case 74:_dataColor=stage74ColorMuskData;
			break;
		case 76: 
			break;
		case 77: 
			break;
		case 78: _dataColor=stage78ColorMuskData;
			break;
		case 80: 
			break;
		case 87:_dataMud=stage87MudData;
			break;
		case 89:_dataMud=stage89MudData;
			break;
		case 91:_dataMud=stage91MudData;
			break;
		case 93: 
			break;
		case 105:_dataMud=stage105MudData;
			break;
		case 106:_dataMud=stage106MudData;
			break;
		case 109: 
			break;
		case 112: 
			break;
		case 115:_dataColor=stage115ColorMuskData;
			break;
		case 117:_dataMud=stage117MudData;
			break;
		case 118:_dataMud=stage118MudData;
			break;
		case 120: 
			break;
		case 121: 
			break;
		case 122: 
			break;
		case 123:_dataColor=stage123ColorMuskData;
			break;
		case 130: 
			break;
		case 143:_dataMud=stage143MudData;
			break;
		case 151: 
			break;
		case 152: 
			break;
		case 154: 
			break;
		case 155: 
			break;
		case 163: 
			break;
		case 165: 
			break;
		case 171: 
			break;
		case 172: 
			break;
		case 174: 
			break;
		case 175:_dataMud=stage175MudData;
			break;
		case 177:_dataMud=stage177MudData;
			break;
		case 178: 
			break;
		case 179: 
			break;
		case 180: 
			break;
		case 183:_dataMud=stage183MudData;
			break;
		case 186:_dataMud=stage186MudData;
			break;
		case 187: 
			break;
		case 190: 
			break;
		case 191:_dataMud=stage191MudData;
			break;
		case 192: 
			break;
		case 199: 
			break;
		case 201: 
			break;
		case 202: 
			break;
		case 205: 
			break;
		case 206: 
			break;
		case 207: 
			break;
		case 209: 
			break;
		case 210:_dataMud=stage210MudData;
			break;
		case 211: 
			// Stage 211 is the only case that replaces the sand data; every other stage keeps
			// stageDefaultSandData.
			_dataSand=stage211SandData;
			break;
		case 212: 
			break;
		case 213: 
			break;
		case 214:_dataMud=stage214MudData;
			break;
		case 215: 
			break;
		case 216: 
			break;
		case 217: 
			break;
		case 219: 
			break;
		case 220: 
			break;
		case 221: _dataMud=stage221MudData;
			break;
		case 223: 
			break;
		case 229: 
			break;
		case 230: 
			break;
		case 231: 
			break;
		case 232: 
			break;
		case 235: 
			break;
		case 236: 
			break;
		case 237: 
			break;
		case 238: 
			break;
		case 239: 
			break;
		case 242: 
			break;
		case 244: 
			break;
		case 245: 
			break;
		case 246: 
			break;
		case 249: 
			break;
		case 250: 
			break;
		// Volution overrides start here: no stage below 251 sets _dataVolution, so all of them use
		// stageDefaultVolutionData.
		case 251:_dataVolution=stage251VolutionData;
			break;
		case 252:_dataVolution=stage252VolutionData;
			break;
		case 253:_dataMud=stage253MudData;
			    _dataVolution=stage253VolutionData;
			break;
		case 254:_dataVolution=stage254VolutionData;
			break;
		case 255: 
			break;
		case 256:_dataVolution=stage256VolutionData;
			break;
		case 258:_dataVolution=stage258VolutionData;
			break;
		case 259:_dataMud=stage259MudData;
			break;
		case 260:_dataVolution=stage260VolutionData;
			break;
		case 262:_dataVolution=stage262VolutionData;
			break;
		case 264:_dataVolution=stage264VolutionData;
			break;
		case 265: 
			break;
		case 266:_dataMud=stage266MudData;
			    _dataVolution=stage266VolutionData;
			break;
		case 267:_dataVolution=stage267VolutionData;
			break;
		case 268:_dataVolution=stage268VolutionData;
			break;
		case 269:_dataVolution=stage269VolutionData;
			break;
		case 270:_dataVolution=stage270VolutionData;
			break;
		case 273: 
			break;
		case 274:_dataVolution=stage274VolutionData;
			break;
		case 275:_dataVolution=stage275VolutionData;
			break;
		case 278:_dataVolution=stage278VolutionData;
			break;
		case 281:_dataVolution=stage281VolutionData;
			break;
		case 282:_dataVolution=stage282VolutionData;
			break;
		case 283: 
			break;
		case 284:_dataVolution=stage284VolutionData;
			break;
		case 286:_dataMud=stage286MudData;
			break;
		case 289:_dataVolution=stage289VolutionData;
			break;
		case 290:_dataVolution=stage290VolutionData;
			break;
		case 292: 
			break;
		case 295:_dataVolution=stage295VolutionData;
			break;
		case 297:_dataVolution=stage297VolutionData;
			break;
		case 302:_dataMud=stage302MudData;
			break;
		case 304:_dataMud=stage304MudData;
			    _dataColor=stage304ColorMuskData;
			    // Stage 304 replaces three fields at once: mud, color and volution.
			    _dataVolution=stage304VolutionData;
			break;
		case 306:_dataMud=stage306MudData;
			break;
		case 307:_dataVolution=stage307VolutionData;
			break;
		case 308:_dataVolution=stage308VolutionData;
			break;
		case 312:_dataVolution=stage312VolutionData;
			    _dataMud=stage312MudData;
			    _dataColor=stage312ColorMuskData;
			break;
		case 313:_dataVolution=stage313VolutionData;
			    _dataMud=stage313MudData;
			break;
		case 314:_dataVolution=stage314VolutionData;
			break;
		case 315:_dataVolution=stage315VolutionData;
			break;
		case 316:_dataVolution=stage316VolutionData;
			break;
		// Chain data is overridden only from stage 317 upward, here and in cases 318, 322, 342,
		// 355, 358 and 360.
		case 317:_dataChain=stage317ChainData;
			break;
		case 318:_dataChain=stage318ChainData;
			    _dataVolution=stage318VolutionData;
			break;
		case 319:_dataVolution=stage319VolutionData;
			break;
		case 320:_dataMud=stage320MudData;
			break;
		case 322:_dataChain=stage322ChainData;
			break;
		case 331:_dataMud=stage331MudData;
			break;
		case 335:_dataVolution=stage335VolutionData;
			break;
		case 342:_dataChain=stage342ChainData;
			    _dataVolution=stage342VolutionData;
			break;
		case 343:_dataVolution=stage343VolutionData;
			break;
		case 344:_dataVolution=stage344VolutionData;
			break;
		case 346:_dataMud=stage346MudData;
			    _dataVolution=stage346VolutionData;
			break;
		case 348:_dataMud=stage348MudData;
			break;
		case 351:_dataMud=stage351MudData;
			    _dataVolution=stage351VolutionData;
			break;
		case 352:_dataMud=stage352MudData;
			break;
		case 353:_dataVolution=stage353VolutionData;
			break;
		case 355:_dataChain=stage355ChainData;
			break;
		case 356:_dataMud=stage356MudData;
			    _dataVolution=stage356VolutionData;
			break;
		case 358:_dataChain=stage358ChainData;
			break;
		case 359:_dataVolution=stage359VolutionData;
			break;
		// Stage 360 is the highest number handled, so any larger stage passes through the switch
		// with all defaults.
		case 360:_dataChain=stage360ChainData;
			break;
		}
	}
}
