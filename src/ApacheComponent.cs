using System;
using System.Collections;
using UnityEngine;

namespace Apache.Shared
{
}

/// <summary>
/// Base of the project's components.
/// </summary>
public class ApacheComponent : MonoBehaviour
{
    /// <summary>
    /// Runs the action after the given seconds as a coroutine of this component, so StopAllCoroutines
    /// cancels it.
    /// </summary>
    public void InvokeAction(float seconds, Action action)
    {
        StartCoroutine(InvokeActionCoroutine(seconds, action));
    }

    protected virtual void OnDestroy()
    {
    }

    private IEnumerator InvokeActionCoroutine(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
