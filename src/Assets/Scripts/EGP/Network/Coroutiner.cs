/*
 * Lets code that is not a MonoBehaviour run coroutines. Each StartCoroutine call creates a new
 * GameObject with CoroutinerInstance, which survives scene loads and destroys itself once the
 * wrapped coroutine finishes.
 */
using UnityEngine;
using System;
using System.Collections;

public class Coroutiner
{
    public static  Coroutine StartCoroutine(IEnumerator iterationResult)
    {
        var go = new GameObject("Coroutiner");

        CoroutinerInstance component = go.AddComponent(typeof(CoroutinerInstance)) as CoroutinerInstance;
        return component.ProcessWork(iterationResult);
    }
}

public class CoroutinerInstance : MonoBehaviour
{
    void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
    }


    public Coroutine ProcessWork(IEnumerator iterationResult)
    {
        return StartCoroutine(DestroyWhenComplete(iterationResult));
    }

    public IEnumerator DestroyWhenComplete(IEnumerator iterationResult)
    {
        // Yielding the nested coroutine suspends here until iterationResult completes, so the host
        // object is destroyed only afterwards.
        yield return StartCoroutine(iterationResult);
        UnityEngine.Object.Destroy(gameObject);
    }
}
