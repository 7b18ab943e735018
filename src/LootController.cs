/*
 * Runs a persistent countdown until the next loot is ready. The end time is kept in a field, shown
 * as hh:mm:ss each frame, and saved to PlayerPrefs as DateTime.ToBinary text on pause, quit and
 * each change, then read back on start and resume. Current time comes from
 * UnbiasedTime.Instance.Now() throughout.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LootController : MonoBehaviour
{
    public GameObject FXLoot;
    public Animator animLoot;

    DateTime unbiasedTimerEndTimestamp;

    public Text txtTime;
    public string strTime;

    public bool lootReady = false;

    /// <summary>
    /// Set in Start; null until then.
    /// </summary>
    public static LootController instance;

    // Use this for initialization
    void Start()
    {
        instance = this;

        // With no saved end, the countdown starts 60 seconds from now.
        unbiasedTimerEndTimestamp = ReadTimestamp("unbiasedTimer", UnbiasedTime.Instance.Now().AddSeconds(60));
    }

    // Update is called once per frame
    void Update()
    {
        TimeSpan timer = unbiasedTimerEndTimestamp - UnbiasedTime.Instance.Now();

        // Shown as hh:mm:ss, 00:00:00 once the end has passed.
        lootReady = timer.TotalSeconds <= 0;
        if (lootReady)
        {
            timer = TimeSpan.Zero;
        }
        // (int)TotalHours lets hours pass 24: 26 hours and 5 seconds left shows 26:00:05.
        strTime = string.Format("{0:00}:{1:00}:{2:00}", (int)timer.TotalHours, timer.Minutes, timer.Seconds);

        txtTime.text = strTime;
    }

    void OnApplicationPause(bool paused)
    {
        if (paused == true)
        {
            WriteTimestamp("unbiasedTimer", unbiasedTimerEndTimestamp);
        }
        else
        {
            unbiasedTimerEndTimestamp = ReadTimestamp("unbiasedTimer", UnbiasedTime.Instance.Now().AddSeconds(60));
        }
    }

    void OnApplicationQuit()
    {
        WriteTimestamp("unbiasedTimer", unbiasedTimerEndTimestamp);
    }

    DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        // A missing key reads as "0", which selects defaultValue.
        long tmp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        if (tmp == 0)
        {
            return defaultValue;
        }
        return DateTime.FromBinary(tmp);
    }

    void WriteTimestamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

    public void addSegundos()
    {
        // A running countdown gains a minute; once it has expired, it restarts a minute from now
        // instead of extending an end already past.
        if ((unbiasedTimerEndTimestamp - UnbiasedTime.Instance.Now()).TotalSeconds > 0)
        {
            unbiasedTimerEndTimestamp = unbiasedTimerEndTimestamp.AddSeconds(60);
            WriteTimestamp("unbiasedTimer", unbiasedTimerEndTimestamp);
        }
        else
        {
            unbiasedTimerEndTimestamp = UnbiasedTime.Instance.Now().AddSeconds(60);
            WriteTimestamp("unbiasedTimer", unbiasedTimerEndTimestamp);
        }
    }

    /// <summary>
    /// Discards any remaining time and restarts the countdown at 12 hours from now.
    /// </summary>
    public void add12Hours()
    {
        unbiasedTimerEndTimestamp = UnbiasedTime.Instance.Now().AddHours(12);
        // Persisted at once rather than waiting for pause or quit.
        WriteTimestamp("unbiasedTimer", unbiasedTimerEndTimestamp);
    }
} //end
