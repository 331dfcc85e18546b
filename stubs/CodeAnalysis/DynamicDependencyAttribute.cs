// Stands in for the .NET 5 attributes DynamicDependencyAttribute and DynamicallyAccessedMemberTypes,
// which .NET Framework 4.8 lacks. They only tell a trimmer which members a type keeps, so here they are
// plain metadata.
using System;

namespace System.Diagnostics.CodeAnalysis;

[Flags]
public enum DynamicallyAccessedMemberTypes
{
    PublicFields = 1,
    NonPublicFields = 2,
    PublicProperties = 4,
    NonPublicProperties = 8,
    PublicNestedTypes = 16,
    NonPublicNestedTypes = 32
}

[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
public sealed class DynamicDependencyAttribute : Attribute
{
    public DynamicDependencyAttribute(DynamicallyAccessedMemberTypes memberTypes, Type type)
    {
    }
}
