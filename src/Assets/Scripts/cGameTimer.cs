/*
 * An accelerated match clock capped at 90 minutes (5400 seconds). UpdateTime advances it by frame
 * time times m_TimeAcceleration, clamps it, refreshes the "MM:SS" label, and returns false once
 * full time is reached. Reset and SetHalftime jump to 0 and 2700 seconds.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using System.Text;

public class cGameTimer : MonoBehaviour
{
    public TextMeshProUGUI m_TimerText;

    private float m_Time;
    public float m_TimeAcceleration = 100.0f;

    StringBuilder m_sb = new StringBuilder();

    public float GetTimeAcceleration()
    {
        return m_TimeAcceleration;
    }

    public int GetTime()
    {
        return (int)m_Time;
    }

    /// <summary>
    /// Returns the label text, which reflects the last SetTime call and not m_Time directly.
    /// </summary>
    public string GetTimeAsString()
    {
        if (m_TimerText != null)
        {
            return m_TimerText.text;
        }
        else
        {
            return string.Empty;
        }
    }

    public bool UpdateTime()
    {
        // With an acceleration of 100, a 0.02 s frame adds 2 game seconds.
        m_Time += Time.deltaTime * m_TimeAcceleration;

        if(m_Time > 90 * 60)
        {
            m_Time = 90 * 60;
        }

        SetTime();

        if(m_Time >= 90 * 60)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void Reset()
    {
        m_Time = 0f;
        SetTime();
    }

    public void SetHalftime()
    {
        m_Time = (90 * 60) * 0.5f;
        SetTime();
    }

    void SetTime()
    {
        // The builder is reused, so it is emptied first to avoid appending onto the previous time.
        m_sb.Remove(0, m_sb.Length);

        int mins = Mathf.FloorToInt(m_Time / 60f);
        // For example, 2712.7 seconds gives 45 minutes and 12 seconds, shown as "45:12"; full time
        // shows "90:00".
        int secs = Mathf.FloorToInt(m_Time % 60);

        m_sb.Append(mins.ToString("D" + 2));
        m_sb.Append(":");
        m_sb.Append(secs.ToString("D" + 2));

        if (m_TimerText != null)
        {
            m_TimerText.text = m_sb.ToString();
        }
    }
}
