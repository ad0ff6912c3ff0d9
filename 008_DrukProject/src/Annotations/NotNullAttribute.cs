using System;

namespace DrukProject.Annotations
{
    /// <summary>
    /// Marks an element whose value is never null (a code-analysis hint only).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
