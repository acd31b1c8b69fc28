using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PrinoRen.ExtensionMethods
{
	/// <summary>
	/// Extension methods for collections.
	/// </summary>
	public static class CollectionExtensions
	{
		/// <summary>
		/// Adds the items at the end of the collection, in their order.
		/// </summary>
		public static void AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
		{
			if (collection == null) throw new ArgumentNullException("collection", "collection can't be null");
			if (items == null) throw new ArgumentNullException("items", "items can't be null");
			foreach (T item in items)
				collection.Add(item);
		}
	}
}
