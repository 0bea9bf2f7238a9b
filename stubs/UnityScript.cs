// Stand-in for the UnityScript and Boo runtime (see README.md): UnityScript's Array and its
// late-bound member access, done for real by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items;

		public Array(int capacity) { items = new List<object>(capacity); }

		public static explicit operator Array(System.Array array)
		{
			var result = new Array(array.Length);
			foreach (var item in array) result.items.Add(item);
			return result;
		}

		public object this[int index] { get => items[index]; set => items[index] = value; }

		public int length => items.Count;
	}

	public static class Extensions
	{
		public static int get_length(System.Array array) => array.Length;
	}

	public static class UnityRuntimeServices
	{
		internal const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance;

		public static object GetProperty(object target, string name) =>
			target.GetType().InvokeMember(name, Members | BindingFlags.GetProperty | BindingFlags.GetField, null, target, null);

		public static object Invoke(object target, string name, object[] args, Type scriptBaseType) =>
			target.GetType().InvokeMember(name, Members | BindingFlags.InvokeMethod, null, target, args);

		// Writes a changed copy of a value type back to the member that it was read from.
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (var change in changes) change.Propagate();
		}

		public abstract class ValueTypeChange
		{
			internal abstract void Propagate();
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			readonly object target, value;
			readonly string member;

			public MemberValueTypeChange(object target, string member, object value) { this.target = target; this.member = member; this.value = value; }

			internal override void Propagate()
			{
				if (value is ValueType) Boo.Lang.Runtime.RuntimeServices.SetProperty(target, member, value);
			}
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs) => lhs == null ? rhs == null : lhs.Equals(rhs);

		public static object Coerce(object value, Type toType) => value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);

		public static void SetProperty(object target, string name, object value) =>
			target.GetType().InvokeMember(name, UnityScript.Lang.UnityRuntimeServices.Members | BindingFlags.SetProperty | BindingFlags.SetField, null, target, new[] { value });
	}
}
