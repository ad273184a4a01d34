using System.Collections.Generic;

namespace ElbeRix.Unity
{
	/// <summary>
	/// Queue operations on a List, for lists used as queues that also need Insert and Remove.
	/// </summary>
	public static class ListExtension
	{
		/// <summary>
		/// Adds the item at the end.
		/// </summary>
		public static void Enqueue<T>(this List<T> list, T item)
		{
			list.Add(item);
		}

		/// <summary>
		/// Takes out and returns the first item; throws when the list is empty, as Queue does.
		/// </summary>
		public static T Dequeue<T>(this List<T> list)
		{
			if (list.Count == 0)
			{
				throw new System.InvalidOperationException("List empty.");
			}
			T item = list[0];
			list.RemoveAt(0);
			return item;
		}
	}
}
