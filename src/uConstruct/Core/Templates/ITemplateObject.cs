/*
 * Template objects expose their Transform through a single method.
 */
using UnityEngine;

namespace uConstruct.Core.Templates
{
    public interface ITemplateObject
    {
        Transform GetTransform();
    }
}
