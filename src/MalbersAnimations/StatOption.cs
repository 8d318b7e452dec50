/*
 * Operations that can be applied to a stat, with None, value 0, as the default.
 */
using UnityEngine;

namespace MalbersAnimations
{
    public enum StatOption {  None ,  AddValue, SetValue , SubstractValue, ModifyMaxValue, SetMaxValue , Degenerate, StopDegenerate , Regenerate, StopRegenerate , Reset }
}
