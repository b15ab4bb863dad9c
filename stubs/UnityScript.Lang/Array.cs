// Stand-in for UnityScript.Lang.Array: UnityScript's dynamic JavaScript-style array of objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		private readonly List<object> items = new List<object>();

		public Array()
		{
		}

		// new Array(a, b, c): those elements (new Array(0) is [0], as the UnityScript compiler built it).
		public Array(params object[] items)
		{
			this.items.AddRange(items);
		}

		// A built-in array (string[] from Split, object[]) becomes an Array of its elements.
		public static implicit operator Array(System.Array builtin)
		{
			if (builtin == null)
			{
				return null;
			}
			Array array = new Array();
			foreach (object item in builtin)
			{
				array.items.Add(item);
			}
			return array;
		}

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public int length
		{
			get { return items.Count; }
		}

		// Adds at the end; returns the new length.
		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		// Removes and returns the first element (null when empty).
		public object Shift()
		{
			if (items.Count == 0)
			{
				return null;
			}
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}

		// Adds at the start; returns the new length.
		public int Unshift(params object[] values)
		{
			items.InsertRange(0, values);
			return items.Count;
		}

		// Removes howMany elements from index, puts values in their place; returns the removed ones.
		public Array Splice(int index, int howMany, params object[] values)
		{
			if (index < 0)
			{
				index = Math.Max(0, items.Count + index);
			}
			index = Math.Min(index, items.Count);
			howMany = Math.Max(0, Math.Min(howMany, items.Count - index));
			Array removed = new Array(items.GetRange(index, howMany).ToArray());
			items.RemoveRange(index, howMany);
			items.InsertRange(index, values);
			return removed;
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public void Clear()
		{
			items.Clear();
		}

		public string Join(string separator)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < items.Count; i++)
			{
				if (i > 0)
				{
					text.Append(separator);
				}
				IFormattable f = items[i] as IFormattable;
				text.Append(f != null ? f.ToString(null, CultureInfo.InvariantCulture) : items[i]);
			}
			return text.ToString();
		}

		public override string ToString()
		{
			return Join(",");
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
