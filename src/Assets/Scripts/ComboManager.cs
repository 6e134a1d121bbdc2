/*
 * Holds one shared combo count that rises while actions come within 3000 ms of each other and
 * resets otherwise, refreshing the combo slider and adding combo × 10 score on each action.
 */
using UnityEngine;

public class ComboManager
{
	private static ComboManager _instance;

	private const int COMBO_TIME_GAP = 3000;

	private int _combo;
	private System.DateTime lastComboTime;

	private ComboManager(){
		_combo = 0;
	}

	public static ComboManager GetInstance(){
		if(_instance == null){
			_instance = new ComboManager();
		}
		
		return _instance;       
	}

	public void Start(){
		_combo = 0;
		lastComboTime = System.DateTime.Now;
	}

	public void Wrong(){
		_combo = 0;
	}

	public void Action(){
		System.DateTime now = System.DateTime.Now;
		// An action after a longer gap scores 0; the second action inside the gap gives combo 1
		// and 10 points.
		if(now.Subtract(lastComboTime).TotalMilliseconds > COMBO_TIME_GAP){
			_combo = 0;
			ComboSlider.GetInstance().UpdateAmt(0);
		}else{
			_combo ++;
		}
		lastComboTime = System.DateTime.Now;

		ComboSlider.GetInstance().UpdateAmt(1f);

		GameView.GetInstance().AddScoreByCombo(_combo * 10);
	}

	public int GetCombo(){
		System.DateTime now = System.DateTime.Now;
		if(now.Subtract(lastComboTime).TotalMilliseconds > COMBO_TIME_GAP){
			_combo = 0;
			ComboSlider.GetInstance().UpdateAmt(0);
		}else{		
			// The slider shows the time left in the gap, e.g. 1500 ms elapsed gives 0.5.
			ComboSlider.GetInstance().UpdateAmt((float)(1 - now.Subtract(lastComboTime).TotalMilliseconds / COMBO_TIME_GAP));
		}
		return _combo;
	}
}
