/*
 * Static helpers for Unix-second timestamps, the gap between two of them, and formatting a second
 * count either as localized units or as zero-padded clock text.
 */
using UnityEngine;
using System;

public class TimeKit  {

	static int timeFix = 0;
	private static readonly DateTime initTime2 = new DateTime (1970,1,1,0,0,0,DateTimeKind.Utc);

	public static int currentTimestamp()
	{
		return Convert.ToInt32(DateTime.UtcNow.Subtract(initTime2).TotalSeconds);
	}
    

    /// <summary>
    /// 计算 两个时间之差
    /// </summary>
    /// <returns>The equation.</returns>
    /// <param name="dest">Dest.</param>
    /// <param name="now">Now.</param>
    public static TimeSpan Equation(int dest,int now = 0){
        // Zero means now, so the gap is measured from the current UTC second.
        if (now == 0) { 
			now = currentTimestamp();
		}
		return TimeSpan.FromSeconds(dest - now);
	}

	/// <summary>
    /// 时间数字转字符串——分时秒
	/// </summary>
	/// <returns>The transform.</returns>
	/// <param name="time">Time.</param>
	public static string TimeTransformHMS(int time){

        // For 3725 this gives 1 hour, 2 minutes and 5 seconds, with unit words taken from
        // LanguageRead.
        int tempH = time/3600;
        int tempM = (time/60)%60;
		int tempS = time%60;
		string tempTime = string.Empty;
		if (tempH > 0) {
			tempTime += tempH+LanguageRead.TextById("Basic_1001");
		}
		if (tempM > 0) {
			tempTime += tempM+ LanguageRead.TextById("Basic_1002");
		}
		// Seconds print when nonzero or when they are the only part, so 0 gives a zero-seconds
		// string and 3600 gives hours only.
		if (tempS > 0 || (tempH == 0 && tempM == 0)) {
			tempTime += tempS+ LanguageRead.TextById("Basic_1003");
		}
		return tempTime;

	}

	/// <summary>
    /// 时间数字转字符串——时:分:秒
	/// </summary>
	/// <returns>The transform.</returns>
	/// <param name="time">Time.</param>
	public static string TimeTransformHHMMSS(int time){

        int tempH = time/3600;
        int tempM = (time/60)%60;
		int tempS = time%60;
		// Pads each part to two digits, so 3725 gives 01:02:05, while hours of 100 or more keep
		// all their digits.
		string sh = tempH>=10?tempH.ToString():"0"+tempH;
		string sm = tempM>=10?tempM.ToString():"0"+tempM;
		string ss = tempS>=10?tempS.ToString():"0"+tempS;
		return sh+":"+sm+":"+ss;
		
	}


}
