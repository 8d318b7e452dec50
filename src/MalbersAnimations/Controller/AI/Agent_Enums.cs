/*
 * Types for AI brains: which side an effect hits, the values a brain compares, and when a task
 * runs.
 */
using System;
using UnityEngine;

namespace MalbersAnimations.Controller.AI
{
    public enum Affected {Self,Target}


    /// <summary>
    /// A value type, so each assignment copies all four fields.
    /// </summary>
    public struct BrainVars
    {
        [Tooltip("Integer used to compare on the Brains")]
        public int intValue;
        [Tooltip("Floating number used to compare on the Brains")]
        public float floatValue;
        [Tooltip("Boolean used to compare on the Brains")]
        public bool boolValue;

        [SerializeField]
        public Vector3 V3Value;
    }

    public enum ExecuteTask { OnStart, OnUpdate, OnExit }
}
