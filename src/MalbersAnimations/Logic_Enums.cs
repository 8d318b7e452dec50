/*
 * Comparison operators for boolean and integer conditions, with Equal as each default.
 */
using UnityEngine;

namespace MalbersAnimations
{
    public enum ComparerBool { Equal, NotEqual }   
    public enum ComparerInt { Equal, Greater, Less, NotEqual }
}
