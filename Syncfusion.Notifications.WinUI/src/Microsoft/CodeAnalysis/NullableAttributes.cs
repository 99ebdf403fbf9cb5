/*
 * Declares three internal, sealed attribute types: a marker attribute for types, and two
 * attributes that carry nullability flags as bytes, one as an array and one as a single value.
 * None of them does more than store its constructor argument in a public readonly field.
 */
namespace Microsoft.CodeAnalysis
{
    using System;

    /// <summary>
    /// Specifies that the attributed type is visible only within its containing assembly.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class
        | AttributeTargets.Interface
        | AttributeTargets.Delegate
        | AttributeTargets.Struct
        | AttributeTargets.Enum)]
    internal sealed class EmbeddedAttribute : Attribute
    {
    }

}
namespace System.Runtime.CompilerServices
{
	[AttributeUsage(
		AttributeTargets.Class |
		AttributeTargets.Parameter |
		AttributeTargets.Property |
		AttributeTargets.Field |
		AttributeTargets.Event |
		AttributeTargets.ReturnValue |
		AttributeTargets.GenericParameter,
		AllowMultiple = false,
		Inherited = false)]
	internal sealed class NullableAttribute : Attribute
	{
		public readonly byte[] NullableFlags;

		/// <summary>
		/// The single-byte form wraps the value in a one-element array, so NullableFlags is an
		/// array whichever constructor ran.
		/// </summary>
		public NullableAttribute(byte d) => NullableFlags = new[] { d };
		/// <summary>
		/// Stores the caller's array itself, not a copy; a null argument leaves NullableFlags null.
		/// </summary>
		public NullableAttribute(byte[] d) => NullableFlags = d;
	}

	[AttributeUsage(
		AttributeTargets.Class |
		AttributeTargets.Struct |
		AttributeTargets.Delegate |
		AttributeTargets.Method |
		AttributeTargets.Interface,
		AllowMultiple = false,
		Inherited = false)]
	internal sealed class NullableContextAttribute : Attribute
	{
		public readonly byte Flag;

		public NullableContextAttribute(byte d) => Flag = d;
	}
}
