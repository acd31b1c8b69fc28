/*
 * LINQ-style extensions: ForEach runs an action on each item in enumeration order, and ToTable
 * copies a sequence into a DataTable with one column per public property and one row per item.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;

namespace PrinoRen.ExtensionMethods
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> enumeration, Action<T> action)
        {
            foreach (var item in enumeration)
            {
                action(item);
            }
        }

		public static DataTable ToTable<T>(this IEnumerable<T> enumerable)
		{
			DataTable dt = new DataTable();
			if (enumerable == null || enumerable.Count() == 0)
				return dt;

			var first = enumerable.ElementAt(0);
			// Columns come from the runtime type of the first item; a Nullable<T> property becomes
			// a column of type T, since DataColumn types cannot be nullable, and null values are
			// stored as DBNull.
			System.Reflection.PropertyInfo[] props = first.GetType().GetProperties();
			foreach (System.Reflection.PropertyInfo prop in props)
			{
				Type t = prop.PropertyType;
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>))
					t = t.GetGenericArguments()[0];
				dt.Columns.Add(new System.Data.DataColumn(prop.Name, t));
			}
			foreach (T item in enumerable)
			{
				System.Data.DataRow dr = dt.NewRow();
				foreach (System.Reflection.PropertyInfo prop in props)
					dr[prop.Name] = prop.GetValue(item, null) == null ? DBNull.Value : prop.GetValue(item, null);

				dt.Rows.Add(dr);
			}

			return dt;
		}
    }
}
