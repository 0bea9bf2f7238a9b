// Stand-in for the UnityScript runtime (see README.md): UnityScript's Array.
using System.Collections.Generic;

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
}
