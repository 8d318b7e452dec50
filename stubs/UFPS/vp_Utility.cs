// Stand-in for the UFPS asset's static helpers (third-party, not in this repository): cursor lock,
// Destroy/Instantiate forwarding to the engine, random sound playback, a NaN-safe vector, the time
// scale adjusted to a 50 Hz fixed step, and target events delivered to the target's GameObject by
// message name.
using System.Collections.Generic;
using UnityEngine;

public static class vp_Utility
{
    public static bool LockCursor
    {
        get => Cursor.lockState == CursorLockMode.Locked;
        set { Cursor.lockState = value ? CursorLockMode.Locked : CursorLockMode.None; Cursor.visible = !value; }
    }

    public static void Destroy(Object obj) { if (obj != null) Object.Destroy(obj); }
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Object.Instantiate(original, position, rotation);
}

public static class vp_AudioUtility
{
    public static void PlayRandomSound(AudioSource audioSource, List<AudioClip> sounds) => PlayRandomSound(audioSource, sounds, Vector2.one);

    public static void PlayRandomSound(AudioSource audioSource, List<AudioClip> sounds, Vector2 pitchRange)
    {
        if (audioSource == null || sounds == null || sounds.Count == 0) return;
        AudioClip clip = sounds[Random.Range(0, sounds.Count)];
        if (clip == null) return;
        audioSource.pitch = Random.Range(pitchRange.x, pitchRange.y);
        audioSource.PlayOneShot(clip);
    }
}

public static class vp_MathUtility
{
    public static Vector3 NaNSafeVector3(Vector3 vector, Vector3 prevVector = default)
    {
        return new Vector3(float.IsNaN(vector.x) ? prevVector.x : vector.x,
                           float.IsNaN(vector.y) ? prevVector.y : vector.y,
                           float.IsNaN(vector.z) ? prevVector.z : vector.z);
    }
}

public static class vp_TimeUtility
{
    public static float AdjustedTimeScale => Time.timeScale * (Time.fixedDeltaTime / 0.02f);
}

public static class vp_TargetEvent<T>
{
    public static void Send(Transform target, string eventName, T arg, vp_TargetEventOptions options = vp_TargetEventOptions.DontRequireReceiver)
    {
        if (target == null) return;
        if ((options & vp_TargetEventOptions.IncludeInactive) == 0 && !target.gameObject.activeInHierarchy) return;
        target.SendMessage(eventName, arg, (options & vp_TargetEventOptions.RequireReceiver) != 0
            ? SendMessageOptions.RequireReceiver : SendMessageOptions.DontRequireReceiver);
    }
}
