// Stand-in of the UnityScript runtime's dynamic Array, which HighScoreTable uses (a script
// converted from UnityScript).
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public int length { get { return items.Count; } }

		public object this[int index] { get { return items[index]; } set { items[index] = value; } }

		public void Push(object value) { items.Add(value); }

		public void Clear() { items.Clear(); }
	}
}
