using System;
using UnityEngine;

/// <summary>
/// A timer driven by TimerManager.update. A count of 0 makes it a one-shot delay timer that
/// finishes once delay seconds have passed; a positive count makes it tick count times, delay
/// seconds apart. A finished or stopped timer reports isDispose and TimerManager drops it.
/// Time is game time (Time.time), so it does not depend on how often update is called.
/// </summary>
public class Timer
{
    private float m_delay;
    private int m_count;
    private int m_ticks;
    private float m_nextTime;
    private bool m_disposed;

    public Timer(float delay, int count)
    {
        m_delay = delay;
        m_count = count;
        m_nextTime = Time.time + delay;
    }

    public void update()
    {
        if (m_disposed)
        {
            return;
        }

        while (!m_disposed && Time.time >= m_nextTime)
        {
            m_ticks++;
            m_nextTime += m_delay;
            if (m_ticks >= Math.Max(m_count, 1))
            {
                m_disposed = true;
            }
        }
    }

    public void stop()
    {
        m_disposed = true;
    }

    public bool isDispose()
    {
        return m_disposed;
    }
}

/// <summary>
/// Unix time stamps (seconds since 1970-01-01 UTC), as the server sends and expects them, to and
/// from local DateTime.
/// </summary>
public class TimeManager
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public DateTime StampToDateTime(int stamp)
    {
        return Epoch.AddSeconds(stamp).ToLocalTime();
    }

    public int DateTimeToStamp(DateTime time)
    {
        return (int)(time.ToUniversalTime() - Epoch).TotalSeconds;
    }
}
