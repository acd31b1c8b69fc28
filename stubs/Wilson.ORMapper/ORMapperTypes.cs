// Stands in for Wilson.ORMapper, an O/R mapper over SQL Server that can't be had here; the real
// persistence is done on SQLite through Mono.Data.Sqlite (see ObjectSpace.cs). This file holds the
// small types around ObjectSpace: the states, the mapper's exception and the OPath query. Only the
// members the code calls.
using System;

namespace Wilson.ORMapper
{
    /// <summary>
    /// The state an object is tracked in by an <see cref="ObjectSpace"/>.
    /// </summary>
    public enum ObjectState
    {
        Unknown,
        Inserted,
        Updated,
        Deleted,
        Unchanged
    }

    /// <summary>
    /// The state an object starts in when tracking of it is started by hand.
    /// </summary>
    public enum InitialState
    {
        Inserted,
        Updated,
        Unchanged
    }

    /// <summary>
    /// Thrown when an object can't be mapped, loaded or saved, and for every database error (a
    /// where or sort string that doesn't compile, an unknown column, a locked database ...).
    /// </summary>
    public class ORMapperException : Exception
    {
        public ORMapperException(string message)
            : base(message)
        {
        }

        public ORMapperException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// An OPath query over the objects of type T: a where string and an optional sort string in
    /// the SQL-like syntax the code builds (<c>SiteName = 'x' AND Approved = 1</c>, <c>Created DESC</c>).
    /// </summary>
    public class OPathQuery<T>
    {
        #region Fields

        private readonly string _whereClause;
        private readonly string _sortClause;

        #endregion

        #region Constructors

        public OPathQuery(string whereClause)
            : this(whereClause, null)
        {
        }

        public OPathQuery(string whereClause, string sortClause)
        {
            _whereClause = whereClause;
            _sortClause = sortClause;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks the query against the table of T and returns it compiled. Throws an
        /// ORMapperException when the where or sort string doesn't compile against the table.
        /// </summary>
        public CompiledQuery<T> Compile(ObjectSpace objectSpace)
        {
            if (objectSpace == null) throw new ArgumentNullException("objectSpace", "objectSpace can't be null");

            objectSpace.CheckQuery(typeof(T), _whereClause, _sortClause);
            return new CompiledQuery<T>(_whereClause, _sortClause);
        }

        #endregion
    }

    /// <summary>
    /// An OPath query that compiled against the table of T.
    /// </summary>
    public class CompiledQuery<T>
    {
        #region Fields

        private readonly string _whereClause;
        private readonly string _sortClause;

        #endregion

        internal CompiledQuery(string whereClause, string sortClause)
        {
            _whereClause = whereClause;
            _sortClause = sortClause;
        }

        #region Properties

        /// <summary>
        /// The where string of the query, as given.
        /// </summary>
        public string WhereClause
        {
            get { return _whereClause; }
        }

        /// <summary>
        /// The sort string of the query, as given (null when there is none).
        /// </summary>
        public string SortClause
        {
            get { return _sortClause; }
        }

        #endregion
    }
}
