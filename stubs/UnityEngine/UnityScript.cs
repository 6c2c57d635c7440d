// Stand-in of the UnityScript runtime calls that HighScoreTable uses (a script converted from
// UnityScript): the dynamic Array and the foreach helpers.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public int length { get { return items.Count; } }

		public object this[int index] { get { return items[index]; } set { items[index] = value; } }

		public void Push(object value) { items.Add(value); }

		public void Clear() { items.Clear(); }

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection)
		{
			return collection is IEnumerable e ? e.GetEnumerator() : new object[0].GetEnumerator();
		}

		/// <summary>UnityScript writes a changed loop value back here; the game's loops change none.</summary>
		public static void Update(IEnumerator enumerator, object value) { }
	}
}
