// Stands in for Wilson.ORMapper, an O/R mapper over SQL Server that can't be had here. The real
// persistence is done on SQLite through Mono.Data.Sqlite. Mapping is by convention instead of the
// original's mapping file: one table per entity class, named after the class, one column per public
// read/write property of a simple type (and per non-public one marked [DataObjectField]), the key found by [DataObjectField(true)], "ID" or
// "<ClassName>ID". Values are stored as: Guid as text, DateTime as invariant ISO-8601 text
// ("yyyy-MM-dd HH:mm:ss.fffffff"), bool as integers, enums as their names (the code's OPath compares them so:
// "Type = 'Error'"), decimal as invariant text (declare
// such a column TEXT to keep every digit; NUMERIC stores it as a number), TimeSpan as ticks,
// float and double as reals. A quoted date compared with a date column in a where string is read in
// the current culture, as SQL Server does. Only the members the code calls.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Wilson.ORMapper
{
    /// <summary>
    /// Loads, tracks and saves entity objects in a SQLite database. Every call opens its own
    /// connection, so one instance may be shared by all requests at once. Tracking is held weakly
    /// by reference, so tracked objects can still be collected.
    /// </summary>
    public class ObjectSpace
    {
        #region Fields

        private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fffffff";
        private const int BusyTimeoutMilliseconds = 5000;

        private static readonly string[] _dateTimeFormats = { DateTimeFormat, "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-dd" };
        private static readonly HashSet<Type> _simpleTypes = new HashSet<Type>
        {
            typeof(string), typeof(bool), typeof(byte), typeof(short), typeof(int), typeof(long), typeof(float), typeof(double),
            typeof(decimal), typeof(Guid), typeof(DateTime), typeof(TimeSpan), typeof(byte[])
        };
        private static readonly Regex _dateComparison = new Regex(@"(\w+)(\]?\s*(?:>=|<=|<>|=|<|>)\s*)'([^']*)'");
        private static readonly ConcurrentDictionary<Type, EntityMap> _maps = new ConcurrentDictionary<Type, EntityMap>();

        private readonly ConditionalWeakTable<object, TrackedEntry> _tracked = new ConditionalWeakTable<object, TrackedEntry>();
        private readonly string _connectionString;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an object space over the SQLite database of the given Mono.Data.Sqlite
        /// connection string (e.g. "Data Source=|DataDirectory|MediaLibrarian.db").
        /// </summary>
        public ObjectSpace(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString)) throw new ArgumentNullException("connectionString", "connectionString can't be null");
            _connectionString = connectionString;
        }

        #endregion

        #region Retrieving

        /// <summary>
        /// Returns a new object of type T, tracked as Inserted. An empty Guid key gets a new Guid.
        /// </summary>
        public T GetObject<T>()
        {
            T entity = (T)Activator.CreateInstance(typeof(T), true);
            EntityMap map = GetMap(typeof(T));
            AssignNewKey(map, entity);
            Track(entity, ObjectState.Inserted, null);
            return entity;
        }

        /// <summary>
        /// Returns the object of type T with the given key, tracked as Unchanged, or null when
        /// there is no such row.
        /// </summary>
        public T GetObject<T>(object key)
        {
            if (key == null) throw new ArgumentNullException("key", "key can't be null");

            EntityMap map = GetMap(typeof(T));
            List<object[]> rows = ReadRows(map, BuildSelect(map, map.SelectList, map.KeyCondition, null), "@key", KeyToDb(map, key));
            return rows.Count == 0 ? default(T) : (T)Materialize(map, rows[0], null);
        }

        /// <summary>
        /// Returns the objects of type T that match the where string, in the order of the sort
        /// string; null or empty strings mean no condition and no order.
        /// </summary>
        public Collection<T> GetCollection<T>(string whereClause, string sortClause)
        {
            return GetCollection<T>(whereClause, sortClause, 0, 0);
        }

        /// <summary>
        /// Returns one page of the objects of type T that match the where string, in the order of
        /// the sort string. pageIndex counts from 0; a pageSize of 0 returns all objects.
        /// </summary>
        public Collection<T> GetCollection<T>(string whereClause, string sortClause, int pageSize, int pageIndex)
        {
            return GetCollection<T>(whereClause, sortClause, pageSize, pageIndex, new object[0]);
        }

        /// <summary>
        /// Returns one page of the objects of type T that match a where string whose values are
        /// the parameters @p0, @p1 ... (stored the way property values are: a Guid as text ...).
        /// </summary>
        public Collection<T> GetCollection<T>(string whereClause, string sortClause, int pageSize, int pageIndex, params object[] parameters)
        {
            if (parameters == null) throw new ArgumentNullException("parameters", "parameters can't be null");
            if (pageSize < 0) throw new ArgumentOutOfRangeException("pageSize", "pageSize can't be negative");
            if (pageIndex < 0) throw new ArgumentOutOfRangeException("pageIndex", "pageIndex can't be negative");

            EntityMap map = GetMap(typeof(T));
            string sql = BuildSelect(map, map.SelectList, whereClause, sortClause);
            List<object> namesAndValues = new List<object>();
            for (int i = 0; i < parameters.Length; i++)
            {
                namesAndValues.Add("@p" + i);
                namesAndValues.Add(ToDb(parameters[i]));
            }
            if (pageSize > 0)
            {
                sql += " LIMIT @limit OFFSET @offset";
                namesAndValues.AddRange(new object[] { "@limit", (long)pageSize, "@offset", (long)pageSize * pageIndex });
            }
            List<object[]> rows = ReadRows(map, sql, namesAndValues.ToArray());

            Collection<T> result = new Collection<T>();
            foreach (object[] row in rows)
            {
                result.Add((T)Materialize(map, row, null));
            }
            return result;
        }

        /// <summary>
        /// Returns the number of objects of type T that match the where string.
        /// </summary>
        public int GetObjectCount<T>(string whereClause)
        {
            return Convert.ToInt32(GetScalar<T>("COUNT(*)", whereClause), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the value of a SQL expression (e.g. "MAX(Position)") over the rows of type T
        /// that match the where string; null when it is NULL.
        /// </summary>
        public object GetScalar<T>(string expression, string whereClause)
        {
            if (string.IsNullOrEmpty(expression)) throw new ArgumentNullException("expression", "expression can't be null");

            string sql = BuildSelect(GetMap(typeof(T)), expression, whereClause, null);
            object value = Execute(command =>
            {
                command.CommandText = sql;
                return command.ExecuteScalar();
            });
            return value == DBNull.Value ? null : value;
        }

        /// <summary>
        /// Runs the given SQL text as is and returns its rows in a table named "Table".
        /// </summary>
        public DataSet GetDataSet(string sql)
        {
            if (string.IsNullOrEmpty(sql)) throw new ArgumentNullException("sql", "sql can't be null");

            return Execute(command =>
            {
                command.CommandText = sql;
                DataSet dataSet = new DataSet();
                using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
                {
                    adapter.Fill(dataSet, "Table");
                }
                return dataSet;
            });
        }

        /// <summary>
        /// Reloads the row of the object into its own properties and returns it, tracked as
        /// Unchanged. When the row no longer exists, tracking ends and null is returned.
        /// </summary>
        public object Resync(object entity)
        {
            if (entity == null) throw new ArgumentNullException("entity", "entity can't be null");

            EntityMap map = GetMap(entity.GetType());
            List<object[]> rows = ReadRows(map, BuildSelect(map, map.SelectList, map.KeyCondition, null), "@key", ToDb(map.Key.GetValue(entity, null)));
            if (rows.Count == 0)
            {
                EndTracking(entity);
                return null;
            }
            return Materialize(map, rows[0], entity);
        }

        #endregion

        #region Tracking

        /// <summary>
        /// Starts (or restarts) tracking of an object in the given state. An object started as
        /// Inserted with an empty Guid key gets a new Guid.
        /// </summary>
        public void StartTracking(object entity, InitialState state)
        {
            if (entity == null) throw new ArgumentNullException("entity", "entity can't be null");

            EntityMap map = GetMap(entity.GetType());
            if (state == InitialState.Inserted)
            {
                AssignNewKey(map, entity);
                Track(entity, ObjectState.Inserted, null);
            }
            else
            {
                Track(entity, state == InitialState.Updated ? ObjectState.Updated : ObjectState.Unchanged, ReadSnapshot(map, entity));
            }
        }

        /// <summary>
        /// Returns the state of an object: Unknown when it isn't tracked, Updated when an Unchanged
        /// object's values differ from those it was loaded or saved with.
        /// </summary>
        public ObjectState GetObjectState(object entity)
        {
            if (entity == null) throw new ArgumentNullException("entity", "entity can't be null");

            TrackedEntry entry;
            if (!_tracked.TryGetValue(entity, out entry)) return ObjectState.Unknown;
            lock (entry)
            {
                if (entry.State == ObjectState.Unchanged && IsChanged(GetMap(entity.GetType()), entity, entry.Snapshot))
                {
                    return ObjectState.Updated;
                }
                return entry.State;
            }
        }

        /// <summary>
        /// Marks an object for deletion; the row goes at the next PersistChanges.
        /// </summary>
        public void MarkForDeletion(object entity)
        {
            if (entity == null) throw new ArgumentNullException("entity", "entity can't be null");

            TrackedEntry entry = _tracked.GetValue(entity, key => new TrackedEntry());
            lock (entry)
            {
                entry.State = ObjectState.Deleted;
            }
        }

        /// <summary>
        /// Stops tracking an object; its state becomes Unknown.
        /// </summary>
        public void EndTracking(object entity)
        {
            if (entity == null) throw new ArgumentNullException("entity", "entity can't be null");
            _tracked.Remove(entity);
        }

        #endregion

        #region Persisting

        /// <summary>
        /// Saves a tracked object: INSERT when Inserted, UPDATE when Updated or changed, DELETE
        /// when Deleted (which ends its tracking). A saved object is Unchanged afterwards.
        /// </summary>
        public void PersistChanges(object entity)
        {
            if (entity == null) throw new ArgumentNullException("entity", "entity can't be null");
            PersistChanges(new[] { entity });
        }

        /// <summary>
        /// Saves tracked objects in one transaction: all of them or, on an error, none.
        /// </summary>
        public void PersistChanges(ICollection entities)
        {
            if (entities == null) throw new ArgumentNullException("entities", "entities can't be null");

            List<KeyValuePair<object, TrackedEntry>> work = new List<KeyValuePair<object, TrackedEntry>>();
            foreach (object entity in entities)
            {
                if (entity == null) throw new ArgumentException("entities can't hold null", "entities");
                TrackedEntry entry;
                if (!_tracked.TryGetValue(entity, out entry))
                {
                    throw new ORMapperException("The " + entity.GetType().Name + " object isn't tracked, so it can't be persisted");
                }
                work.Add(new KeyValuePair<object, TrackedEntry>(entity, entry));
            }

            Execute(command =>
            {
                using (SqliteTransaction transaction = command.Connection.BeginTransaction())
                {
                    command.Transaction = transaction;
                    foreach (KeyValuePair<object, TrackedEntry> item in work)
                    {
                        Persist(command, item.Key, item.Value);
                    }
                    transaction.Commit();
                }
                return 0;
            });

            foreach (KeyValuePair<object, TrackedEntry> item in work)
            {
                if (item.Value.State == ObjectState.Deleted)
                {
                    _tracked.Remove(item.Key);
                }
                else
                {
                    Track(item.Key, ObjectState.Unchanged, ReadSnapshot(GetMap(item.Key.GetType()), item.Key));
                }
            }
        }

        /// <summary>
        /// Deletes the rows of type T that match the where string and returns their number.
        /// </summary>
        public int ExecuteDelete<T>(string whereClause)
        {
            string sql = "DELETE FROM " + GetMap(typeof(T)).Table + (IsEmpty(whereClause) ? string.Empty : " WHERE (" + whereClause + "\n)");
            return Execute(command =>
            {
                command.CommandText = sql;
                return command.ExecuteNonQuery();
            });
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Checks that a where and sort string compile against the table of the type (used by
        /// OPathQuery.Compile); throws an ORMapperException when they don't.
        /// </summary>
        internal void CheckQuery(Type type, string whereClause, string sortClause)
        {
            string sql = BuildSelect(GetMap(type), "*", whereClause, sortClause) + " LIMIT 0";
            Execute(command =>
            {
                command.CommandText = sql;
                using (command.ExecuteReader())
                {
                }
                return 0;
            });
        }

        private void Persist(SqliteCommand command, object entity, TrackedEntry entry)
        {
            EntityMap map = GetMap(entity.GetType());
            ObjectState state;
            object[] snapshot;
            lock (entry)
            {
                state = entry.State;
                snapshot = entry.Snapshot;
            }
            if (state == ObjectState.Unchanged && !IsChanged(map, entity, snapshot)) return;

            object[] values = ReadSnapshot(map, entity);
            object originalKey = snapshot != null ? snapshot[map.KeyIndex] : values[map.KeyIndex];
            command.Parameters.Clear();
            if (state == ObjectState.Deleted)
            {
                AddParameter(command, "@key", originalKey);
                command.CommandText = "DELETE FROM " + map.Table + " WHERE " + map.KeyCondition;
                command.ExecuteNonQuery();
                return;
            }

            for (int i = 0; i < values.Length; i++)
            {
                AddParameter(command, "@p" + i, values[i]);
            }
            if (state == ObjectState.Inserted)
            {
                command.CommandText = "INSERT INTO " + map.Table + " (" + string.Join(", ", map.Columns.Select(p => "[" + p.Name + "]"))
                    + ") VALUES (" + string.Join(", ", map.Columns.Select((p, i) => "@p" + i)) + ")";
                command.ExecuteNonQuery();
            }
            else
            {
                AddParameter(command, "@key", originalKey);
                command.CommandText = "UPDATE " + map.Table + " SET " + string.Join(", ", map.Columns.Select((p, i) => "[" + p.Name + "] = @p" + i))
                    + " WHERE " + map.KeyCondition;
                if (command.ExecuteNonQuery() == 0)
                {
                    throw new ORMapperException("The " + map.Type.Name + " row with key '" + originalKey + "' doesn't exist, so it can't be updated");
                }
            }
        }

        private void Track(object entity, ObjectState state, object[] snapshot)
        {
            TrackedEntry entry = _tracked.GetValue(entity, key => new TrackedEntry());
            lock (entry)
            {
                entry.State = state;
                entry.Snapshot = snapshot;
            }
        }

        /// <summary>
        /// Fills the object (a new one when null) from a row of raw values and tracks it Unchanged.
        /// </summary>
        private object Materialize(EntityMap map, object[] row, object entity)
        {
            if (entity == null) entity = Activator.CreateInstance(map.Type, true);
            for (int i = 0; i < map.Columns.Length; i++)
            {
                PropertyInfo property = map.Columns[i];
                try
                {
                    property.SetValue(entity, FromDb(row[i], property.PropertyType), null);
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException)
                {
                    throw new ORMapperException("Column [" + property.Name + "] of " + map.Table + " can't be read as " + property.PropertyType.Name + ": " + ex.Message, ex);
                }
            }
            Track(entity, ObjectState.Unchanged, ReadSnapshot(map, entity));
            return entity;
        }

        private List<object[]> ReadRows(EntityMap map, string sql, params object[] namesAndValues)
        {
            return Execute(command =>
            {
                command.CommandText = sql;
                for (int i = 0; i < namesAndValues.Length; i += 2)
                {
                    AddParameter(command, (string)namesAndValues[i], namesAndValues[i + 1]);
                }
                List<object[]> rows = new List<object[]>();
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] row = new object[map.Columns.Length];
                        for (int i = 0; i < row.Length; i++)
                        {
                            row[i] = reader.GetValue(i);
                        }
                        rows.Add(row);
                    }
                }
                return rows;
            });
        }

        /// <summary>
        /// Runs an action on a command over a new open connection; database errors become
        /// ORMapperExceptions with the database's message.
        /// </summary>
        private TResult Execute<TResult>(Func<SqliteCommand, TResult> action)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(_connectionString))
                {
                    connection.Open();
                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "PRAGMA busy_timeout = " + BusyTimeoutMilliseconds;
                        command.ExecuteNonQuery();
                        return action(command);
                    }
                }
            }
            catch (Exception ex) when (ex is SqliteException || ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                throw new ORMapperException(ex.Message, ex);
            }
        }

        private static string BuildSelect(EntityMap map, string selectList, string whereClause, string sortClause)
        {
            StringBuilder sql = new StringBuilder("SELECT ").Append(selectList).Append(" FROM ").Append(map.Table);
            if (!IsEmpty(whereClause)) sql.Append(" WHERE (").Append(DatesToStored(map, whereClause)).Append("\n)");
            if (!IsEmpty(sortClause)) sql.Append(" ORDER BY ").Append(sortClause).Append("\n");
            return sql.ToString();
        }

        /// <summary>
        /// SQL Server reads a quoted date compared with a datetime column as an unseparated
        /// yyyyMMdd date in any culture (the code builds "ExpirationDate >= '20101231'"), else in
        /// the current culture; such a date is put in the stored form.
        /// </summary>
        private static string DatesToStored(EntityMap map, string whereClause)
        {
            return _dateComparison.Replace(whereClause, m =>
            {
                PropertyInfo column = map.Columns.FirstOrDefault(p => string.Equals(p.Name, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
                DateTime date;
                if (column == null || (Nullable.GetUnderlyingType(column.PropertyType) ?? column.PropertyType) != typeof(DateTime)
                    || !DateTime.TryParseExact(m.Groups[3].Value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                    && !DateTime.TryParse(m.Groups[3].Value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                    return m.Value;
                return m.Groups[1].Value + m.Groups[2].Value + "'" + date.ToString(DateTimeFormat, CultureInfo.InvariantCulture) + "'";
            });
        }

        private static bool IsEmpty(string clause)
        {
            return string.IsNullOrEmpty(clause) || clause.Trim().Length == 0;
        }

        private static void AddParameter(SqliteCommand command, string name, object value)
        {
            SqliteParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }

        private static void AssignNewKey(EntityMap map, object entity)
        {
            Type keyType = Nullable.GetUnderlyingType(map.Key.PropertyType) ?? map.Key.PropertyType;
            object key = map.Key.GetValue(entity, null);
            if (keyType == typeof(Guid) && (key == null || (Guid)key == Guid.Empty))
            {
                map.Key.SetValue(entity, Guid.NewGuid(), null);
            }
        }

        private static object KeyToDb(EntityMap map, object key)
        {
            try
            {
                return ToDb(FromDb(key, map.Key.PropertyType));
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                throw new ORMapperException("'" + key + "' isn't a valid key of " + map.Table + ": " + ex.Message, ex);
            }
        }

        private static object[] ReadSnapshot(EntityMap map, object entity)
        {
            return map.Columns.Select(p => ToDb(p.GetValue(entity, null))).ToArray();
        }

        private static bool IsChanged(EntityMap map, object entity, object[] snapshot)
        {
            if (snapshot == null) return true;
            object[] values = ReadSnapshot(map, entity);
            for (int i = 0; i < values.Length; i++)
            {
                byte[] bytes = values[i] as byte[];
                bool same = bytes != null && snapshot[i] is byte[] ? bytes.SequenceEqual((byte[])snapshot[i]) : Equals(values[i], snapshot[i]);
                if (!same) return true;
            }
            return false;
        }

        /// <summary>
        /// Converts a property value to the value stored in SQLite.
        /// </summary>
        private static object ToDb(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is Guid) return ((Guid)value).ToString();
            if (value is DateTime) return ((DateTime)value).ToString(DateTimeFormat, CultureInfo.InvariantCulture);
            if (value is bool) return (bool)value ? 1L : 0L;
            if (value is Enum) return value.ToString();
            if (value is decimal) return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            if (value is TimeSpan) return ((TimeSpan)value).Ticks;
            if (value is float) return (double)(float)value;
            if (value is byte || value is short || value is int) return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            return value;
        }

        /// <summary>
        /// Converts a value read from SQLite (or a key given by the caller) to the property type.
        /// </summary>
        private static object FromDb(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value == DBNull.Value)
            {
                return type.IsValueType && target == type ? Activator.CreateInstance(type) : null;
            }
            if (target.IsInstanceOfType(value)) return value;

            CultureInfo invariant = CultureInfo.InvariantCulture;
            string text = value as string;
            if (target == typeof(string)) return value is byte[] ? Encoding.UTF8.GetString((byte[])value) : Convert.ToString(value, invariant);
            if (target == typeof(byte[])) return Encoding.UTF8.GetBytes(Convert.ToString(value, invariant));
            if (target == typeof(Guid)) return value is byte[] ? new Guid((byte[])value) : new Guid(Convert.ToString(value, invariant));
            if (target == typeof(DateTime) && text != null)
            {
                DateTime result;
                return DateTime.TryParseExact(text, _dateTimeFormats, invariant, DateTimeStyles.None, out result) ? result : DateTime.Parse(text, invariant);
            }
            if (target == typeof(TimeSpan)) return text != null ? TimeSpan.Parse(text, invariant) : TimeSpan.FromTicks(Convert.ToInt64(value, invariant));
            if (target == typeof(bool) && text != null) return text == "1" || bool.Parse(text);
            if (target == typeof(decimal) && text != null) return decimal.Parse(text, NumberStyles.Float, invariant);
            if (target.IsEnum) return text != null ? Enum.Parse(target, text, true) : Enum.ToObject(target, Convert.ToInt64(value, invariant));
            return Convert.ChangeType(value, target, invariant);
        }

        private static EntityMap GetMap(Type type)
        {
            return _maps.GetOrAdd(type, t => new EntityMap(t));
        }

        #endregion

        #region Nested types

        /// <summary>
        /// The tracking record of one object: its state and its stored values when last loaded or saved.
        /// </summary>
        private sealed class TrackedEntry
        {
            public ObjectState State;
            public object[] Snapshot;
        }

        /// <summary>
        /// The mapping of an entity class to its table, by convention.
        /// </summary>
        private sealed class EntityMap
        {
            public readonly Type Type;
            public readonly string Table;
            public readonly PropertyInfo[] Columns;
            public readonly PropertyInfo Key;
            public readonly int KeyIndex;
            public readonly string KeyCondition;
            public readonly string SelectList;

            public EntityMap(Type type)
            {
                Type = type;
                Table = "[" + type.Name + "]";
                HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                // Non-public properties are columns too when marked [DataObjectField] (for values
                // an entity keeps out of its public surface).
                Columns = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(p => p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType)
                        && (p.GetGetMethod() != null && p.GetSetMethod() != null
                            || p.IsDefined(typeof(DataObjectFieldAttribute), true) && p.GetGetMethod(true) != null && p.GetSetMethod(true) != null)
                        && names.Add(p.Name))
                    .ToArray();

                Key = Columns.FirstOrDefault(p => p.GetCustomAttributes(typeof(DataObjectFieldAttribute), true).Cast<DataObjectFieldAttribute>().Any(a => a.PrimaryKey))
                    ?? Columns.FirstOrDefault(p => string.Equals(p.Name, "ID", StringComparison.OrdinalIgnoreCase))
                    ?? Columns.FirstOrDefault(p => string.Equals(p.Name, type.Name + "ID", StringComparison.OrdinalIgnoreCase));
                if (Key == null)
                {
                    throw new ORMapperException("The type " + type.FullName + " has no key property ([DataObjectField(true)], ID or " + type.Name + "ID), so it can't be mapped");
                }
                KeyIndex = Array.IndexOf(Columns, Key);
                KeyCondition = "[" + Key.Name + "] = @key";
                // "+[Column]" reads the stored value as it is, past the declared column type that
                // Mono.Data.Sqlite would otherwise convert by (REAL to float, INT to int ...).
                SelectList = string.Join(", ", Columns.Select(p => "+[" + p.Name + "] AS [" + p.Name + "]"));
            }

            private static bool IsSimple(Type type)
            {
                Type underlying = Nullable.GetUnderlyingType(type) ?? type;
                return _simpleTypes.Contains(underlying) || underlying.IsEnum;
            }
        }

        #endregion
    }
}
