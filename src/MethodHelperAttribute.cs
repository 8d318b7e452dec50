/*
 * Attribute that can mark methods only; it has no members.
 */
using System;

[AttributeUsage(AttributeTargets.Method)]
public class MethodHelperAttribute : Attribute
{

}
