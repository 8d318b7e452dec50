/// <summary>
/// Delegate shapes for global events taking zero to three arguments, with or without a return
/// value, plus modes for whether a listener or receiver must exist.
/// </summary>
public delegate void vp_GlobalCallback();
public delegate void vp_GlobalCallback<T>(T arg1);
public delegate void vp_GlobalCallback<T, U>(T arg1, U arg2);
public delegate void vp_GlobalCallback<T, U, V>(T arg1, U arg2, V arg3);

/// <summary>
/// R is always the last type parameter.
/// </summary>
public delegate R vp_GlobalCallbackReturn<R>();
public delegate R vp_GlobalCallbackReturn<T, R>(T arg1);
public delegate R vp_GlobalCallbackReturn<T, U, R>(T arg1, U arg2);
public delegate R vp_GlobalCallbackReturn<T, U, V, R>(T arg1, U arg2, V arg3);

public enum vp_GlobalEventMode
{
    DONT_REQUIRE_LISTENER,
    REQUIRE_LISTENER
}

public enum vp_TargetEventOptions
{
    /// <summary>
    /// Powers of two but no [Flags], so RequireReceiver | IncludeInactive yields 6, which has no
    /// name.
    /// </summary>
    DontRequireReceiver = 1,
    RequireReceiver = 2,
    IncludeInactive = 4
}
