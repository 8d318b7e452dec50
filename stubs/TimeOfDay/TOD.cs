// Stand-in for the Time of Day asset (third-party, not in this repository): TOD_Sky keeps the
// cycle (hour, day, month, year) and the day/night colours, and it is day from 6:00 until 18:00;
// TOD_Time moves the hour on while ProgressTime is on, a whole day taking DayLengthInMinutes of
// game time, and rolls over day, month and year. Rays, image effects and weather keep what is set
// and render nothing. The TOD_* enums are the game's copy in src/rb_TODSystemManager.cs.
using System;
using UnityEngine;

namespace TOD { }

[Serializable]
public class TOD_CycleParameters
{
    public float Hour = 12f;
    public int Day = 1, Month = 3, Year = 2000;
}

[Serializable]
public class TOD_DayParameters
{
    public Gradient LightColor = new Gradient(), FogColor = new Gradient(), AmbientColor = new Gradient();
}

[Serializable]
public class TOD_NightParameters
{
    public Gradient LightColor = new Gradient(), FogColor = new Gradient(), AmbientColor = new Gradient();
}

public class TOD_Sky : MonoBehaviour
{
    public static TOD_Sky Instance { get; private set; }

    public TOD_CycleParameters Cycle = new TOD_CycleParameters();
    public TOD_DayParameters Day = new TOD_DayParameters();
    public TOD_NightParameters Night = new TOD_NightParameters();

    const float SunriseHour = 6f, SunsetHour = 18f;

    public bool IsDay { get { return Cycle.Hour >= SunriseHour && Cycle.Hour < SunsetHour; } }

    void OnEnable() { Instance = this; }

    void OnDisable() { if (Instance == this) Instance = null; }
}

public class TOD_Time : MonoBehaviour
{
    public float DayLengthInMinutes = 30f;
    public bool ProgressTime = true;

    TOD_Sky sky;

    void AddHours(float hours)
    {
        TOD_CycleParameters c = sky.Cycle;
        c.Hour += hours;
        while (c.Hour >= 24f)
        {
            c.Hour -= 24f;
            if (++c.Day > DateTime.DaysInMonth(Mathf.Clamp(c.Year, 1, 9999), Mathf.Clamp(c.Month, 1, 12)))
            {
                c.Day = 1;
                if (++c.Month > 12) { c.Month = 1; c.Year++; }
            }
        }
    }

    void Update()
    {
        if (sky == null) sky = GetComponent<TOD_Sky>();
        if (sky == null) sky = TOD_Sky.Instance;
        if (sky == null || !ProgressTime || DayLengthInMinutes <= 0f) return;
        AddHours(Time.deltaTime / (DayLengthInMinutes * 60f) * 24f);
    }
}

public class TOD_ImageEffect : MonoBehaviour
{
    public enum ResolutionType { Low, Normal, High }

    public ResolutionType Resolution = ResolutionType.Normal;
}

public class TOD_Rays : TOD_ImageEffect
{
}

public class TOD_WeatherManager : MonoBehaviour
{
    public enum AtmosphereType { Clear, Storm, Dust, Fog }
    public enum CloudType { None, Few, Scattered, Broken, Overcast }

    public float FadeTime = 10f;
    public AtmosphereType Atmosphere = AtmosphereType.Clear;
    public CloudType Clouds = CloudType.None;
}
