/*
 * Rocks its object back and forth without end. iTween turns the local z rotation to 90 degrees and
 * back to 0, each leg taking 0.2 s, and each leg's completion callback starts the other.
 */
using UnityEngine;

/// <summary>
/// 指址械涧系均炔。
/// </summary>
public class ChuiScript : MonoBehaviour
{
    private static ChuiScript _instance;
    private float tweenTime = 0.2f;

    void Start()
    {
        _instance = this;

        // iTween finds the callbacks by method name on this object, so renaming either handler
        // stops the loop.
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 90), "time", tweenTime, "islocal", true, "onComplete", "RotationFadeInComplete", "onCompleteTarget", gameObject));
    }

    private void RotationFadeInComplete()
    {
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", tweenTime, "islocal", true, "onComplete", "RotationFadeOutComplete", "onCompleteTarget", gameObject));
    }

    private void RotationFadeOutComplete()
    {
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 90), "time", tweenTime, "islocal", true, "onComplete", "RotationFadeInComplete", "onCompleteTarget", gameObject));
    }

    void Update()
    {

    }

    /// <summary>
    /// 魄函秒宙炔。
    /// </summary>
    public static ChuiScript GetInstance()
    {
        return _instance;
    }
}
