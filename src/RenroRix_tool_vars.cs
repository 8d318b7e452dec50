/*
 * Static toolkit shared across the game: cached vectors, waits, tag and layer values, colour codes
 * and helpers. SetSeed stores a single noise generator and GetSeed reads it. Every SelectRandom
 * method turns a noise sample at an x,z position into an integer by ceiling, absolute value and an
 * added start offset, so the pick depends only on the generator and the position passed in.
 * GetActualTimestamp writes the fixed-width text that TimestampToSeconds and GetLastCheckSeconds
 * parse back, and UCS_DeleteOldBackupData reads backup folder names on the scale
 * ConvertToTimestamp produces. Most helpers keep results in static scratch fields that every call
 * overwrites.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.IO;
using System.Globalization;

/// <summary>
/// Plain mutable pair of ints whose public fields A and B are set by the constructor.
/// </summary>
public class RenroRix_intDouble
{
    public int A;
    public int B;

    public RenroRix_intDouble(int intA, int intB)
    {
        A = intA;
        B = intB;
    }
}

public class RenroRix_tool_vars : MonoBehaviour
{
    /// <summary>
    /// Set through SetCore and returned by GetCore; it stays null until SetCore runs.
    /// </summary>
    static A_Game.A_GameCore CORE;

    /// <summary>
    /// Shared noise generator behind all procedural picks; it is null until SetSeed is called, so
    /// GetSeed returns null before that.
    /// </summary>
    static RenroRix_PerlinNoise RenroRix_Seed;

    /// <summary>
    /// Shared vectors read by other scripts; they are plain static fields, so any assignment
    /// changes the value seen everywhere.
    /// </summary>
    public static Vector3 Vector3zero = new Vector3(0, 0, 0);
    public static Vector3 Vector3half = new Vector3(0.5f, 0.5f, 0.5f);
    public static Vector3 Vector3one = new Vector3(1, 1, 1);
    public static Vector3 Vector3two = new Vector3(2, 2, 2);
    public static Vector3 Vector3three = new Vector3(3, 3, 3);
    public static Vector3 Vector3AwayPool = new Vector3(1000, 1000, 1000);
    public static Vector3 Vector3FixNPCPos = new Vector3(0, 0.105f, 0);


    public static Vector2 Vector2zero = new Vector2(0, 0);
    public static Vector2 Vector2one = new Vector2(1, 1);
    public static Vector2 Vector2Away = new Vector2(-1024, -1024);

    /// <summary>
    /// Cached wait objects let coroutines yield the same instance repeatedly instead of allocating
    /// a new WaitForSeconds each time, as ShowCorountine does with WAIT_1_SEC.
    /// </summary>
    public static WaitForSeconds WAIT_0_001_SEC = new WaitForSeconds(0.001f);
    public static WaitForSeconds WAIT_0_01_SEC = new WaitForSeconds(0.01f);

    public static WaitForSeconds WAIT_0_05_SEC = new WaitForSeconds(0.05f);
    public static WaitForSeconds WAIT_0_075_SEC = new WaitForSeconds(0.075f);
    public static WaitForSeconds WAIT_0_1_SEC = new WaitForSeconds(0.1f);
    public static WaitForSeconds WAIT_0_15_SEC = new WaitForSeconds(0.15f);
    public static WaitForSeconds WAIT_0_2_SEC = new WaitForSeconds(0.2f);
    public static WaitForSeconds WAIT_0_25_SEC = new WaitForSeconds(0.25f);

    public static WaitForSeconds WAIT_0_5_SEC = new WaitForSeconds(0.5f);
    public static WaitForSeconds WAIT_0_6_SEC = new WaitForSeconds(0.6f);
    public static WaitForSeconds WAIT_0_66_SEC = new WaitForSeconds(0.66f);
    public static WaitForSeconds WAIT_0_7_SEC = new WaitForSeconds(0.7f);
    public static WaitForSeconds WAIT_0_75_SEC = new WaitForSeconds(0.75f);

    public static WaitForSeconds WAIT_1_SEC = new WaitForSeconds(1f);
    public static WaitForSeconds WAIT_1_5_SEC = new WaitForSeconds(1.5f);
    public static WaitForSeconds WAIT_2_SEC = new WaitForSeconds(2f);
    public static WaitForSeconds WAIT_3_SEC = new WaitForSeconds(3f);
    public static WaitForSeconds WAIT_4_SEC = new WaitForSeconds(4f);
    public static WaitForSeconds WAIT_5_SEC = new WaitForSeconds(5f);
    public static WaitForSeconds WAIT_6_SEC = new WaitForSeconds(6f);

    public static WaitForSeconds WAIT_10_SEC = new WaitForSeconds(10f);
    public static WaitForSeconds WAIT_15_SEC = new WaitForSeconds(15f);
    public static WaitForSeconds WAIT_20_SEC = new WaitForSeconds(20f);
    public static WaitForSeconds WAIT_25_SEC = new WaitForSeconds(25f);
    public static WaitForSeconds WAIT_30_SEC = new WaitForSeconds(30f);
    public static WaitForSeconds WAIT_35_SEC = new WaitForSeconds(35f);
    public static WaitForSeconds WAIT_40_SEC = new WaitForSeconds(40f);
    public static WaitForSeconds WAIT_45_SEC = new WaitForSeconds(45f);

    public static WaitForSeconds WAIT_60_SEC = new WaitForSeconds(60f);
    public static WaitForSeconds WAIT_75_SEC = new WaitForSeconds(75f);
    public static WaitForSeconds WAIT_90_SEC = new WaitForSeconds(90f);

    /// <summary>
    /// Tag strings must match tags defined in the project, and comparisons use the string values,
    /// so TAG_Enemy matches objects tagged Animal.
    /// </summary>
    public static string TAG_Untagged = "Untagged";
    public static string TAG_Water = "Water";
    public static string TAG_Tree = "Tree";

    public static string TAG_Player = "Player";
    public static string TAG_FriendlyNPC = "Friendly";
    public static string TAG_EnemyNPC = "Enemy";

    public static string TAG_VehiclePlayer = "PlayerCar";
    public static string TAG_VehicleEnemy = "EnemyCar";
    public static string TAG_VehicleFriendly = "FriendlyCar";
    public static string TAG_VehicleNormal = "Car";

    public static string TAG_Terrain = "Terrain";
    public static string TAG_Road = "Road";

    public static string TAG_Enemy = "Animal";

    public static string TAG_DontHitEnemy = "DontHitEnemy";
    public static string TAG_Interact = "Interact";
    public static string TAG_BigTrigger = "InteractBigTrigger";

    public static string TAG_SafeUnderwater = "SafeUnderwater";
    public static string TAG_WeaponCamera = "WeaponCamera";
    public static string TAG_UnderwaterCamera = "UnderwaterCamera";
    public static string TAG_EnemyCarAiDetector = "EnemyCarAIDetector";
    public static string TAG_Waypoints = "MapWaypoint";

    /// <summary>
    /// Layer indices in Unity's 0 to 31 range; use 1 &lt;&lt; value to turn one into a layer mask
    /// bit.
    /// </summary>
    public static int LAYER_Player = 30;
    public static int LAYER_Water = 4;
    public static int LAYER_Car = 13;
    public static int LAYER_MovableObject = 21;
    public static int LAYER_IgnoreBullets = 24;
    public static int LAYER_Animal = 20;

    public enum XYZ
    {
        X, Y, Z
    }

    public static int WORLD_ID_MAIN = 1;

    /// <summary>
    /// Six-digit hex RGB codes without the hash sign; the StringColor helpers add it when they
    /// build rich-text tags.
    /// </summary>
    public static string StringColorRED = "AA0003";
    public static string StringColorREDLight = "C2413D";
    public static string StringColorGREEN = "659A2A";
    public static string StringColorORANGE = "FA8501";
    public static string StringColorGRAYLight = "6D6E72";

    /// <summary>
    /// Stores the core for GetCore and always returns true; a later call replaces the stored core.
    /// </summary>
    public static bool SetCore(A_Game.A_GameCore _core)
    {
        CORE = _core;
        return true;
    }
    public static A_Game.A_GameCore GetCore() { return CORE; }

    /// <summary>
    /// Scratch fields reused by GetActualTimestamp and overwritten on every call.
    /// </summary>
    static string GAT_result = "";
    static string GAT_year = "";
    static string GAT_month = "";
    static string GAT_day = "";
    static string GAT_hours = "";
    static string GAT_minutes = "";
    static string GAT_seconds = "";

    /// <summary>
    /// Builds a new generator from the seed and replaces the shared one, so every later GetSeed
    /// caller, including other objects' picks, uses the new seed.
    /// </summary>
    public static RenroRix_PerlinNoise SetSeed(int _seed)
    {
        RenroRix_Seed = new RenroRix_PerlinNoise(_seed);
        return RenroRix_Seed;
    }
    public static RenroRix_PerlinNoise GetSeed() { return RenroRix_Seed; }

    /// <summary>
    /// Samples the noise with 100 as the last argument, rounds up with Ceil and then drops the
    /// sign, so a sample of 42.3 gives 43 and -7.8 gives 7.
    /// </summary>
    public static float GetRandomPercent(float x, float z, RenroRix_PerlinNoise perlin, bool _debug)
    {
        float selectPerc = Mathf.Abs(Mathf.Ceil(perlin.FractalNoise2D(x, z, 16, 128, 100)));
        if (_debug) { Debug.Log("Select Percent --- " + x + " - " + z + " // 0% - 100% = " + selectPerc + "%"); }
        return selectPerc;
    }


    /// <summary>
    /// The end bound goes into the noise call and start is added afterwards. Ceil runs before Abs,
    /// so a sample of -1.3 becomes 1 and 2.2 becomes 3, giving index 3 when start is 0. Callers in
    /// this code pass start 0 and end Count-1 and index a list with the result.
    /// </summary>
    public static int SelectRandomObject(float x, float z, RenroRix_PerlinNoise perlin, float start, float end, bool _debug)
    {
        float SelectRandom = Mathf.Abs(Mathf.Ceil(perlin.FractalNoise2D(x, z, 16, 128, end)));
        if (_debug) { Debug.Log("Select Random --- " + x + " - " + z + " # " + start + "#" + end + " = " + (int)(SelectRandom + start)); }
        return (int)(SelectRandom + start);
    }

    /// <summary>
    /// Takes the third and fourth noise arguments from OctNum and freq, where the other pickers fix
    /// them at 16 and 128. It sets _debug to true itself, so it logs on every call whatever the
    /// caller passes.
    /// </summary>
    public static int SelectRandomObjectForHouseGenDev(int OctNum, float freq, float x, float z, RenroRix_PerlinNoise perlin, float start, float end, bool _debug)
    {
        _debug = true;
        float SelectRandom = Mathf.Abs(Mathf.Ceil(perlin.FractalNoise2D(x, z, OctNum, freq, end)));
        if (_debug) { Debug.Log("B Select Random --- " + x + " - " + z + " # " + start + "#" + end + " = " + (int)(SelectRandom + start)); }
        return (int)(SelectRandom + start);
    }
    /// <summary>
    /// Same pick as SelectRandomObject, but with 0.5 in place of 128 as the fourth noise argument.
    /// </summary>
    public static int SelectRandomObjectForHouseGen(float x, float z, RenroRix_PerlinNoise perlin, float start, float end, bool _debug)
    {
        float SelectRandom = Mathf.Abs(Mathf.Ceil(perlin.FractalNoise2D(x, z, 16, 0.5f, end)));
        if (_debug) { Debug.Log("B Select Random --- " + x + " - " + z + " # " + start + "#" + end + " = " + (int)(SelectRandom + start)); }
        return (int)(SelectRandom + start);
    }
    /// <summary>
    /// Multiplies both coordinates by 72 before sampling and uses 32 as the fourth noise argument,
    /// so inputs one unit apart are sampled 72 units apart.
    /// </summary>
    public static int SelectRandomDungeon(float x, float z, RenroRix_PerlinNoise perlin, float start, float end, bool _debug)
    {

        float SelectRandom = Mathf.Abs(Mathf.Ceil(perlin.FractalNoise2D(x * 72, z * 72, 16, 32, end)));
        if (_debug) { Debug.Log("Select Random --- " + x + " - " + z + " // " + start + " " + end + " = " + (int)(SelectRandom + start)); }
        return (int)(SelectRandom + start);
    }
    /// <summary>
    /// Samples unscaled coordinates with 16 as the fourth noise argument.
    /// </summary>
    public static int SelectRandomDungeonRoom(float x, float z, RenroRix_PerlinNoise perlin, float start, float end, bool _debug)
    {
        float SelectRandom = Mathf.Abs(Mathf.Ceil(perlin.FractalNoise2D(x, z, 16, 16, end)));
        if (_debug) { Debug.Log("Select Random --- " + x + " - " + z + " // " + start + " " + end + " = " + (int)(SelectRandom + start)); }
        return (int)(SelectRandom + start);
    }

    /// <summary>
    /// Builds local time as year-month-day hours:minutes:seconds, padding each part below ten with
    /// a leading zero, which gives a 19-character string. TimestampToSeconds reads this layout back
    /// by character position. DateTime.Now is read again for every part.
    /// </summary>
    public static string GetActualTimestamp()
    {
        GAT_result = "";
        GAT_year = DateTime.Now.Year.ToString();
        GAT_month = DateTime.Now.Month.ToString();
        // Parses the text back to test for a single digit, so 7 becomes 07 while 12 stays as it
        // is.
        if (int.Parse(GAT_month) < 10)
        {
            GAT_month = "0" + GAT_month;
        }
        GAT_day = DateTime.Now.Day.ToString();
        if (int.Parse(GAT_day) < 10)
        {
            GAT_day = "0" + GAT_day;
        }
        GAT_hours = DateTime.Now.Hour.ToString();
        if (int.Parse(GAT_hours) < 10)
        {
            GAT_hours = "0" + GAT_hours;
        }
        GAT_minutes = DateTime.Now.Minute.ToString();
        if (int.Parse(GAT_minutes) < 10)
        {
            GAT_minutes = "0" + GAT_minutes;
        }
        GAT_seconds = DateTime.Now.Second.ToString();
        if (int.Parse(GAT_seconds) < 10)
        {
            GAT_seconds = "0" + GAT_seconds;
        }
        GAT_result = GAT_year + "-" + GAT_month + "-" + GAT_day + " " + GAT_hours + ":" + GAT_minutes + ":" + GAT_seconds;
        return GAT_result;
    }

    /// <summary>
    /// Formats with group separators and no decimals in the current culture, so 1234567 gives
    /// 1,234,567 under an English culture and other separators elsewhere.
    /// </summary>
    public static string ConvertIntToCultireInfo(int value)
    {
        return value.ToString("n0", CultureInfo.CurrentCulture);
    }

    static int GLCS_result = 0;
    static int GLCS_sL;
    static int GLCS_sA;
    /// <summary>
    /// Returns the seconds from last until now, with both sides converted by TimestampToSeconds.
    /// Last must therefore use GetActualTimestamp's layout, and a last time ahead of now gives a
    /// negative result.
    /// </summary>
    public static int GetLastCheckSeconds(string create, string last)
    {
        GLCS_result = 0;
        GLCS_sL = TimestampToSeconds(last);

        GLCS_sA = TimestampToSeconds(GetActualTimestamp());
        GLCS_result = GLCS_sA - GLCS_sL;
        return GLCS_result;
    }
    static string STT_result;
    /// <summary>
    /// D2 pads each part to two digits: 90061 seconds gives 01d 01h 01m 01s, and day counts above
    /// 99 print more digits.
    /// </summary>
    public static string secondToTime(int s)
    {
        TimeSpan t = TimeSpan.FromSeconds(s);

        STT_result = string.Format("{0:D2}d {1:D2}h {2:D2}m {3:D2}s", t.Days, t.Hours, t.Minutes, t.Seconds);
        return STT_result;
    }
    static string STTL_result;
    /// <summary>
    /// Same as secondToTime without the seconds part, so 90061 gives 01d 01h 01m.
    /// </summary>
    public static string secondToTimeLate(int s)
    {
        TimeSpan t = TimeSpan.FromSeconds(s);

        STTL_result = string.Format("{0:D2}d {1:D2}h {2:D2}m", t.Days, t.Hours, t.Minutes);
        return STTL_result;
    }
    static string STTOMaS_result;
    /// <summary>
    /// Shows only the minutes and seconds parts of the span and drops whole hours and days, so 3725
    /// seconds gives 02m 05s.
    /// </summary>
    public static string secondToTimeOnlyMinutesAndSec(int s)
    {
        TimeSpan t = TimeSpan.FromSeconds(s);

        STTOMaS_result = string.Format("{0:D2}m {1:D2}s", t.Minutes, t.Seconds);
        return STTOMaS_result;
    }
    static string STTOS_result;
    /// <summary>
    /// Shows only the seconds part of the span, so 125 gives 05s.
    /// </summary>
    public static string secondToTimeOnlySec(int s)
    {
        TimeSpan t = TimeSpan.FromSeconds(s);

        STTOS_result = string.Format("{0:D2}s", t.Seconds);
        return STTOS_result;
    }

    static int TTS_result = 0;
    static int TTS_rok;
    static int TTS_mesic;
    static int TTS_den;
    static int TTS_h;
    static int TTS_m;
    static int TTS_s;
    /// <summary>
    /// Reads character positions 0, 5, 8, 11, 14 and 17 of the GetActualTimestamp layout. It sums
    /// years after 2015 at 31536000 seconds (365 days), months at 2629800 seconds (30.4375 days),
    /// then days, hours, minutes and seconds. Month and day are not reduced by one, and that
    /// constant offset cancels when two results are subtracted, as GetLastCheckSeconds does.
    /// Shorter or differently laid out text makes Substring or int.Parse throw.
    /// </summary>
    public static int TimestampToSeconds(string date)
    {
        TTS_result = 0;
        TTS_rok = int.Parse(date.Substring(0, 4));
        TTS_rok = TTS_rok - 2015;
        TTS_mesic = int.Parse(date.Substring(5, 2));
        TTS_den = int.Parse(date.Substring(8, 2));
        TTS_h = int.Parse(date.Substring(11, 2));
        TTS_m = int.Parse(date.Substring(14, 2));
        TTS_s = int.Parse(date.Substring(17, 2));

        TTS_result = TTS_result + (TTS_rok * 31536000);
        TTS_result = TTS_result + (TTS_mesic * 2629800);
        TTS_result = TTS_result + (TTS_den * 86400);
        TTS_result = TTS_result + (TTS_h * 3600);
        TTS_result = TTS_result + (TTS_m * 60);
        TTS_result = TTS_result + TTS_s;

        return TTS_result;
    }

    /// <summary>
    /// Subtracts the Unix epoch, converted to local time, from value, so a local DateTime yields
    /// seconds since the epoch as a double. UCS_DeleteOldBackupData compares folder names against
    /// this scale.
    /// </summary>
    public static double ConvertToTimestamp(DateTime value)
    {
        TimeSpan span = (value - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime());
        return (double)span.TotalSeconds;
    }

    /// <summary>
    /// Fits List.Sort as a comparison; string.CompareTo orders by the current culture and throws
    /// when i1 is null.
    /// </summary>
    public static int CompareListByName(string i1, string i2)
    {
        return i1.CompareTo(i2);
    }

    /// <summary>
    /// Scales by ten to the power of digits, rounds to a whole number and scales back: 3.14159 with
    /// 2 digits becomes 314.159, then 314, then 3.14. Mathf.Round sends exact halves to the even
    /// neighbour.
    /// </summary>
    public static float Round(float value, int digits)
    {
        float mult = Mathf.Pow(10.0f, (float)digits);
        return Mathf.Round(value * mult) / mult;
    }

    /// <summary>
    /// Day of the month without padding, from 1 to 31.
    /// </summary>
    public static string GetCurrentSystemDayAsString()
    {
        return DateTime.Now.Day.ToString();
    }

    /// <summary>
    /// Must be polled every frame, since GetKeyDown is true only on the frame a key goes down;
    /// top-row and keypad digits count alike. The checks run in order and the last match wins. Zero
    /// maps to 10, and a result of 0 means no digit key went down this frame.
    /// </summary>
    public static int GetPressedNumberKey()
    {
        int _result = 0;
        if (Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.Alpha1)) { _result = 1; }
        if (Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.Alpha2)) { _result = 2; }
        if (Input.GetKeyDown(KeyCode.Keypad3) || Input.GetKeyDown(KeyCode.Alpha3)) { _result = 3; }
        if (Input.GetKeyDown(KeyCode.Keypad4) || Input.GetKeyDown(KeyCode.Alpha4)) { _result = 4; }
        if (Input.GetKeyDown(KeyCode.Keypad5) || Input.GetKeyDown(KeyCode.Alpha5)) { _result = 5; }
        if (Input.GetKeyDown(KeyCode.Keypad6) || Input.GetKeyDown(KeyCode.Alpha6)) { _result = 6; }
        if (Input.GetKeyDown(KeyCode.Keypad7) || Input.GetKeyDown(KeyCode.Alpha7)) { _result = 7; }
        if (Input.GetKeyDown(KeyCode.Keypad8) || Input.GetKeyDown(KeyCode.Alpha8)) { _result = 8; }
        if (Input.GetKeyDown(KeyCode.Keypad9) || Input.GetKeyDown(KeyCode.Alpha9)) { _result = 9; }
        if (Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Alpha0)) { _result = 10; }


        return _result;
    }

    /// <summary>
    /// Parallel caches: both lists are appended together, so an input's position in
    /// SplitEnumSysNames is also the position of its spaced form in SplitEnumGameNames. They grow
    /// with every new input and never shrink.
    /// </summary>
    static List<string> SplitEnumSysNames = new List<string>();
    static List<string> SplitEnumGameNames = new List<string>();

    /// <summary>
    /// Inserts a space before every uppercase letter except the first one found, so HouseGenDev
    /// becomes House Gen Dev and myValue stays myValue. A repeated input returns the cached result
    /// found by a linear search.
    /// </summary>
    public static string SplitEnum(string _value)
    {
        if (SplitEnumSysNames.Contains(_value))
        {
            return SplitEnumGameNames[SplitEnumSysNames.IndexOf(_value)];
        }
        StringBuilder r = new StringBuilder();
        int _charsCnt = 0;
        foreach (char c in _value)
        {
            if (char.IsUpper(c))
            {
                if (_charsCnt > 0)
                    r.Append(" ");
                _charsCnt++;
            }
            r.Append(c);
        }
        SplitEnumSysNames.Add(_value);

        SplitEnumGameNames.Add(r.ToString());

        return r.ToString();
    }

    /// <summary>
    /// Returns at once for null and calls SetActive only when activeSelf differs from the requested
    /// state. activeSelf is the object's own flag, so a child of an inactive parent can still
    /// report true.
    /// </summary>
    public static void ActiveObject(GameObject _go, bool _active = true)
    {
        if (_go == null) { return; }
        if (_active)
        {
            if (!_go.activeSelf)
            {
                _go.SetActive(true);
            }
        }
        else
        {
            if (_go.activeSelf)
            {
                _go.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Maps 1 to 9 to Roman numerals; every other value, including 0, negatives and anything above
    /// 10, returns X.
    /// </summary>
    public static string NumericToRimskeN(int n)
    {
        if (n == 1) { return "I"; }
        if (n == 2) { return "II"; }
        if (n == 3) { return "III"; }
        if (n == 4) { return "IV"; }
        if (n == 5) { return "V"; }
        if (n == 6) { return "VI"; }
        if (n == 7) { return "VII"; }
        if (n == 8) { return "VIII"; }
        if (n == 9) { return "IX"; }

        return "X";
    }

    static System.Random TRI_rnd = new System.Random();

    /// <summary>
    /// Returns a value from from up to but not including to, so TryRandomInt(0, Count) is a valid
    /// list index for a non-empty list. Equal bounds return from, and to below from throws.
    /// </summary>
    public static int TryRandomInt(int from, int to)
    {
        return TRI_rnd.Next(from, to);
    }

    //Pomocná data
    public static string StringColorREDLightString(string _htmlString)
    {
        // Wraps text in a Unity rich-text colour tag, so StringColorREDString with Hi returns
        // <color=#AA0003>Hi</color>. The colour shows only where rich text is enabled.
        return "<color=#" + StringColorREDLight + ">" + _htmlString + "</color>";
    }
    public static string StringColorREDString(string _htmlString)
    {
        return "<color=#" + StringColorRED + ">" + _htmlString + "</color>";
    }
    public static string StringColorORANGEString(string _htmlString)
    {
        return "<color=#" + StringColorORANGE + ">" + _htmlString + "</color>";
    }
    public static string StringColorGRAYString(string _htmlString)
    {
        return "<color=#" + StringColorGRAYLight + ">" + _htmlString + "</color>";
    }
    public static string StringColorGREENString(string _htmlString)
    {
        return "<color=#" + StringColorGREEN + ">" + _htmlString + "</color>";
    }

    public static Vector2 Ico32x32 = new Vector2(32, 32);
    public static Vector2 Ico40x40 = new Vector2(40, 40);

    /// <summary>
    /// Both parts are joined directly after Application.persistentDataPath, giving
    /// persistentDataPath/Saves/bcp/ as the backup root.
    /// </summary>
    public static string UCS_folderPath = "/Saves/";
    public static string UCS_folderPathBackUp = "bcp/";

    /// <summary>
    /// Midnight of the local day on which the class is first initialised; it is not refreshed, so a
    /// session that runs past midnight keeps the earlier day.
    /// </summary>
    public static DateTime UCS_curDT = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

    /// <summary>
    /// Creates the backup root if it is missing. It then deletes, with all contents, every
    /// subfolder whose name read as an integer is at or below the ConvertToTimestamp seconds of
    /// midnight seven days before UCS_curDT. A folder named one below that cutoff is removed, and
    /// one named above it is kept. Every subfolder name must parse as an int, or int.Parse throws
    /// and stops the scan.
    /// </summary>
    public static void UCS_DeleteOldBackupData()
    {

        if (!Directory.Exists(Application.persistentDataPath + UCS_folderPath + UCS_folderPathBackUp)) { Directory.CreateDirectory(Application.persistentDataPath + UCS_folderPath + UCS_folderPathBackUp); }
        foreach (DirectoryInfo level1Dir in new DirectoryInfo(Application.persistentDataPath + UCS_folderPath + UCS_folderPathBackUp).GetDirectories())
        {
            if (int.Parse(level1Dir.Name) <= (int)ConvertToTimestamp(UCS_curDT.AddDays(-7)))
            {
                Directory.Delete(level1Dir.FullName, true);
            }
        }
    }
}
