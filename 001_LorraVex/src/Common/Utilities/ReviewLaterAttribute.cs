/*
 * Marks a class, method, enum or interface, once per target, with an optional reason; the
 * parameterless constructor leaves Reason null.
 */
using System;

namespace LorraVex.Common.Utilities
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Enum | AttributeTargets.Interface, AllowMultiple = false)]
	public class ReviewLaterAttribute : Attribute
	{
		public string Reason { get; }

		public ReviewLaterAttribute()
		{
			Reason = null;
		}

		public ReviewLaterAttribute(string reason)
		{
			Reason = reason;
		}
	}
}
