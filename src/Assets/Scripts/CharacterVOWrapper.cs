using UnityEngine;

/// <summary>
/// 炮忿部俐俐
/// </summary>
public class CharacterVOWrapper : MonoBehaviour
{
	/// <summary>
	/// Stays null until assigned from outside; Start does not set it.
	/// </summary>
	private CharacterVO _cVO;

    void Start()
    {
		
	}
	
	/// <summary>
	/// 魄函秒宙忿俐部俐俐
	/// </summary>
	public CharacterVO CVO
	{
		get { return _cVO; }
		set { this._cVO = value; }
	}
}
