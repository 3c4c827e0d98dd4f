using System;
using UnityEngine;

/// <summary>
/// The player's energy, kept in PlayerPrefs. Playing a next level costs one; from zero, one unit
/// comes back every EachEnergyTimeInMints minutes.
/// </summary>
public static class EnergyHandler
{
    public static bool isTimerActive;
    public static int EachEnergyTimeInMints = 10;

    public static int GetEnergy()
    {
        return PlayerPrefs.GetInt("Energy", 0);
    }

    /// <summary>
    /// Sets the energy to n; SetEnergy(-1) spends one. Reaching zero starts the refill clock.
    /// </summary>
    public static void SetEnergy(int n)
    {
        int energy = n < 0 ? Mathf.Max(GetEnergy() + n, 0) : n;
        PlayerPrefs.SetInt("Energy", energy);
        if (energy == 0)
        {
            PlayerPrefs.SetInt("InitialTimeInSeconds", TimeInSeconds());
        }
    }

    /// <summary>
    /// "mm:ss" left until the next unit, "00:00" once it is due.
    /// </summary>
    public static string EnergyRefillPanelTimer
    {
        get
        {
            int left = PlayerPrefs.GetInt("InitialTimeInSeconds", 0) + EachEnergyTimeInMints * 60 - TimeInSeconds();
            if (left <= 0)
            {
                return "00:00";
            }
            return string.Format("{0:00}:{1:00}", left / 60, left % 60);
        }
    }

    // The same origin as EnergyUI.TimeInSeconds: 08:00 UTC on 1 Jan 1970.
    static int TimeInSeconds()
    {
        DateTime epochStart = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
        return Convert.ToInt32((DateTime.UtcNow - epochStart).TotalSeconds);
    }
}
