/*
 * Turns a press on a background cell into grid coordinates and ignores cells that StageManager
 * reports as walled. While the engine's ChuiMode is on, the first press moves the ChuiScript
 * marker onto the cell. A second press on the marked cell spends corns and reports the cell
 * destroyed.
 */
using UnityEngine;

public class GameCubeBackground : MonoBehaviour {
	private int _xCo;
	private int _yCo;
    public GameCubeBackground()
    { 
        
    }
	void Start () {
	}
	
	void Update () {
	}
	
	void OnPress(bool press)
	{
		// Cells are 80 units wide, and the row comes from y while the column comes from x. For
		// example, x=240 and y=160 give _xCo=2 and _yCo=3.
		_xCo = (int)(transform.localPosition.y/80f);
		_yCo = (int)(transform.localPosition.x/80f);	
		
			
		if(StageManager.GetInstance().BackgroundBlockWall(_xCo,_yCo))
		{
			return;
		}
		
		if(GameEngine.GetInstance().ChuiMode)
		{
			if(press)
			{
                if (GameEngine.GetInstance().ChuiX == _xCo && GameEngine.GetInstance().ChuiY == _yCo)
                {
                    DestroyByChui();
                    GameEngine.GetInstance().ChuiMode = false;
                }
                else
                {
				    // The marker sits 40 units in, at the cell centre, and the cell becomes the
				    // one a second press must match.
				    ChuiScript.GetInstance().transform.localPosition = new Vector3(transform.localPosition.x + 40f, transform.localPosition.y + 40f, -2f);
				    GameEngine.GetInstance().ChuiX = _xCo; 
				    GameEngine.GetInstance().ChuiY = _yCo; 
                }
			}
		}
	}
	
	private void DestroyByChui()
	{
		UserManager.GetInstance().UseCorns(UserManager.GetInstance().CHUI_COST_CORNS);
		MusicManager.GetInstance().PlaySE(3,100,1);
		GameEngine.GetInstance().NotifyCubeDestroyed(_xCo,_yCo,gameObject,_xCo,_yCo,true);
	}
}
