/*
 * Keeps a float stored plus a random integer offset, and every read subtracts the offset again.
 */
using UnityEngine;

// Floats Are not Safe for games - Becouse Can be changed by Cheat Engine so
// I'm changing it to my Own SafeFloat - I'm create offset while creating
// SafeFloat and add it to value - then I'll Just FLoat - offset and thats my
// value.

public struct SafeFloat
{
    private float
        offset,
        value;

    // if not send offset are random.
    public SafeFloat(float NewValue = 0.0f)
    {
        // The integer Range overload gives -1000 to 999; 5 with offset 300 is stored as 305 and
        // read as 5.
        offset = Random.Range(-1000, 1000);
        value = NewValue + this.offset;
    }
    public float GetValue()
    {
        return value - offset;
    }
    public void Dispose()
    {
        offset = value = 0.0f;
    }
    public override string ToString()
    {
        return GetValue().ToString();
    }
    /// <summary>
    /// Changes the stored field only, so the read value moves by the same amount.
    /// </summary>
    public void ValuePlus(float NewValue)
    {
        value += NewValue;
    }
    public void ValueMinus(float NewValue)
    {
        value -= NewValue;
    }
    /// <summary>
    /// The sum gets a fresh offset.
    /// </summary>
    public static SafeFloat operator +(SafeFloat f1, SafeFloat f2)
    {
        return new SafeFloat(f1.GetValue() + f2.GetValue());
    }
}
