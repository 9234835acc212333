/*
 * Assembly-only attribute that keeps its constructor string unchanged in the read-only
 * BuildDateTime property.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly)]
internal class BuildTimeAttribute : Attribute
{
    public string BuildDateTime { get; }

    public BuildTimeAttribute(string buildDateTime)
    {
        BuildDateTime = buildDateTime;
    }
}
