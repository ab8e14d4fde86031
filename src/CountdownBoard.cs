/*
 * Counts down once per second on a coroutine: each tick calls the tick callback, then lowers the
 * stored time, and reaching exactly zero calls the end callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class CountdownBoard : MonoBehaviour
{
	float _time;
	Action _onTimer;
	Action _onEnd;
	Transform timerTrs;
	/// <summary>
	/// 倒计时检测
	/// </summary>
	/// <returns>The count down.</returns>
	IEnumerator DoCountDown()
	{
		while (_time > 0)
		{
			yield return new WaitForSeconds (1);   
			if (_onTimer != null)
			{
                _onTimer();
			}
			_time--;
		}
		// A start of 2.5 stops at -0.5, so the end callback is not called.
		if (_time == 0) {
			StopAllCoroutines();
			if (_onEnd != null)
			{
				_onEnd();
			}
		}
	}
	
	void Awake(){

	}

    /// <summary>
    /// 倒计时入口
    /// </summary>
    /// <param name="time">Time.</param>
    /// <param name="onTimer">On timer.</param>
    /// <param name="onEnd">On end.</param>
    public void StartTimer(float time, Action onTimer = null, Action onEnd = null)
	{
		_time = time;
		_onTimer = onTimer;
		_onEnd = onEnd;
		StartCoroutine (DoCountDown ());
	}

	public void RestartTimer(float time){
		// Stops the running loop so two loops never lower the same count; the callbacks given to
		// StartTimer are kept.
		StopAllCoroutines ();
		_time = time;
		StartCoroutine (DoCountDown ());
	}

	
}
