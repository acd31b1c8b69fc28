using System;
using System.ComponentModel;
using System.Reflection;

namespace PrinoRen.Extensions
{
	/// <summary>
	/// Extension methods for strings.
	/// </summary>
	public static class StringExtensions
	{
		/// <summary>
		/// Converts the text to K through K's TypeConverter with the invariant culture, e.g. "42"
		/// to the int 42, a Guid's text to the Guid, or an enum member's name or number to the
		/// member. Text that K can't take throws.
		/// </summary>
		public static K ConvertToType<K>(this string value)
		{
			if (value == null)
				throw new ArgumentNullException("value", "value can't be null");

			return (K)TypeDescriptor.GetConverter(typeof(K)).ConvertFromInvariantString(value);
		}
	}

	/// <summary>
	/// Extension methods for entities.
	/// </summary>
	public static class EntityExtensions
	{
		/// <summary>
		/// Reads the entity's ID: the public property marked [DataObjectField(true)] (primary key),
		/// else the property named "ID", else the one named after T plus "ID" (e.g. User.UserID).
		/// An entity with none of them throws InvalidOperationException; a null ID gives
		/// default(K).
		/// </summary>
		public static K GetID<T, K>(this T instance)
		{
			if (instance == null)
				throw new ArgumentNullException("instance", "instance can't be null");

			Type type = instance.GetType();
			PropertyInfo idProperty = null;
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				DataObjectFieldAttribute field = (DataObjectFieldAttribute)Attribute.GetCustomAttribute(property, typeof(DataObjectFieldAttribute));
				if (field != null && field.PrimaryKey)
				{
					idProperty = property;
					break;
				}
			}
			if (idProperty == null)
				idProperty = type.GetProperty("ID", BindingFlags.Public | BindingFlags.Instance)
					?? type.GetProperty(typeof(T).Name + "ID", BindingFlags.Public | BindingFlags.Instance);
			if (idProperty == null)
				throw new InvalidOperationException(String.Format("{0} has no ID property: mark one [DataObjectField(true)] or name it \"ID\" or \"{1}ID\".", type.Name, typeof(T).Name));

			object id = idProperty.GetValue(instance, null);
			return id == null ? default(K) : (K)id;
		}
	}
}
