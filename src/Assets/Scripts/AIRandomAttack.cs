using UnityEngine;

/// <summary>
/// 乘机附械光。
/// </summary>
public class AIRandomAttack : MonoBehaviour
{
}
