using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using MediaLibrarianCore.Helpers;
using Wilson.ORMapper;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A manager over DataManager.ObjectSpace: retrieval by key, OPath where/sort queries with
    /// paging, counts, saves and deletes of one entity type.
    /// </summary>
    public abstract class ORMapperBasedManager<T, K> : BaseManager<T, K> where T : class
    {
        /// <summary>
        /// The total count of the last page query, for object data sources.
        /// </summary>
        private int _totalCount;

        /// <summary>
        /// The entity type this manager persists.
        /// </summary>
        public Type TypeManaged
        {
            get { return typeof(T); }
        }

        protected ObjectSpace ObjectSpace
        {
            get { return DataManager.ObjectSpace; }
        }

        public override T Retrieve(K id)
        {
            return ObjectSpace.GetObject<T>(id);
        }

        /// <summary>
        /// The entities matching the OPath where expression (null or empty for all), in the sort order.
        /// </summary>
        public Collection<T> RetrieveQuery(string whereClause, string sortClause)
        {
            return ObjectSpace.GetCollection<T>(whereClause, sortClause);
        }

        public Collection<T> RetrieveQuery(string whereClause)
        {
            return RetrieveQuery(whereClause, null);
        }

        public Collection<T> RetrieveAll(string sortExpression)
        {
            return RetrieveQuery(null, sortExpression);
        }

        public Collection<T> RetrieveAll()
        {
            return RetrieveQuery(null, null);
        }

        /// <summary>
        /// The first entity matching the where expression, or null.
        /// </summary>
        public T RetrieveScalar(string whereExpression)
        {
            Collection<T> found = ObjectSpace.GetCollection<T>(whereExpression, null, 1, 0);
            return found.Count > 0 ? found[0] : null;
        }

        /// <summary>
        /// The entities matching a where expression whose values are the parameters @p0, @p1 ...
        /// </summary>
        protected Collection<T> Query(string whereExpression, string sortExpression, params object[] parameters)
        {
            return ObjectSpace.GetCollection<T>(whereExpression, sortExpression, 0, 0, parameters);
        }

        /// <summary>
        /// The first entity matching a where expression with parameters, or null.
        /// </summary>
        protected T QueryScalar(string whereExpression, params object[] parameters)
        {
            Collection<T> found = ObjectSpace.GetCollection<T>(whereExpression, null, 1, 0, parameters);
            return found.Count > 0 ? found[0] : null;
        }

        /// <summary>
        /// One page of the matching entities for an object data source: startRowIndex is the
        /// first row, maximumRows the page size. The total is kept for Count.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public Collection<T> RetrievePageForObjectDataSource(string whereExpression, string sortExpression, int maximumRows, int startRowIndex)
        {
            SetTotalCount(ObjectSpace.GetObjectCount<T>(whereExpression));
            if (maximumRows <= 0)
                return ObjectSpace.GetCollection<T>(whereExpression, sortExpression);
            return ObjectSpace.GetCollection<T>(whereExpression, sortExpression, maximumRows, startRowIndex / maximumRows);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public Collection<T> Find(string whereExpression, string sortExpression, int pageSize, int firstItemIndex)
        {
            return RetrievePageForObjectDataSource(whereExpression, sortExpression, pageSize, firstItemIndex);
        }

        public int Count(string whereExpression)
        {
            return ObjectSpace.GetObjectCount<T>(whereExpression);
        }

        /// <summary>
        /// The total of the last page query: the count method of the object data sources.
        /// </summary>
        public int Count()
        {
            return GetTotalCount();
        }

        /// <summary>
        /// The total of the last page query.
        /// </summary>
        public int GetTotalCount()
        {
            return _totalCount;
        }

        public void SetTotalCount(int totalCount)
        {
            _totalCount = totalCount;
        }

        public override void Save(T instance, bool persistChanges)
        {
            if (instance == null) throw new ArgumentNullException("instance", "instance can't be null");
            if (ObjectSpace.GetObjectState(instance) == ObjectState.Unknown)
                ObjectSpace.StartTracking(instance, IsSaved(instance) ? InitialState.Updated : InitialState.Inserted);
            if (persistChanges)
                ObjectSpace.PersistChanges(instance);
        }

        public override bool IsSaved(T instance)
        {
            if (instance == null) throw new ArgumentNullException("instance", "instance can't be null");
            ObjectState state = ObjectSpace.GetObjectState(instance);
            if (state == ObjectState.Inserted)
                return false;
            if (state != ObjectState.Unknown)
                return true;
            return ObjectSpace.GetObject<T>(ReflectionHelper.GetID(instance)) != null;
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public virtual void Delete(T instance)
        {
            if (instance == null) throw new ArgumentNullException("instance", "instance can't be null");
            if (ObjectSpace.GetObjectState(instance) == ObjectState.Unknown)
                ObjectSpace.StartTracking(instance, InitialState.Unchanged);
            ObjectSpace.MarkForDeletion(instance);
            ObjectSpace.PersistChanges(instance);
        }

        /// <summary>
        /// Deletes every entity matching the where expression; returns how many.
        /// </summary>
        public int Delete(string whereExpression)
        {
            return ObjectSpace.ExecuteDelete<T>(whereExpression);
        }
    }
}
