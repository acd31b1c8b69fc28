using System;
using System.ComponentModel;
using System.Reflection;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Finds the key of an entity: the property marked [DataObjectField(true)], else "ID", else
    /// "&lt;TypeName&gt;ID" (the same rule the data layer maps by).
    /// </summary>
    public static class ReflectionHelper
    {
        public static string GetIDPropertyName(Type type)
        {
            if (type == null) throw new ArgumentNullException("type", "type can't be null");
            return GetIDProperty(type).Name;
        }

        public static object GetID(object instance)
        {
            if (instance == null) throw new ArgumentNullException("instance", "instance can't be null");
            return GetIDProperty(instance.GetType()).GetValue(instance, null);
        }

        public static K GetID<T, K>(T instance)
        {
            return (K)GetID(instance);
        }

        private static PropertyInfo GetIDProperty(Type type)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var field = Attribute.GetCustomAttribute(property, typeof(DataObjectFieldAttribute)) as DataObjectFieldAttribute;
                if (field != null && field.PrimaryKey)
                    return property;
            }
            PropertyInfo id = type.GetProperty("ID") ?? type.GetProperty(type.Name + "ID");
            if (id == null)
                throw new InvalidOperationException(String.Format("Type {0} has no key property.", type.FullName));
            return id;
        }
    }
}
