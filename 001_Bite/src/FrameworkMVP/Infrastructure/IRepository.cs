using System;
using System.Collections.Generic;
using System.Linq;

namespace Bite.FrameworkMVP.Infrastructure
{
    /// <summary>
    ///     A generic repository interface.
    /// </summary>
    /// <typeparam name="T">
    ///     Type.
    /// </typeparam>
    public interface IRepository<T> : IDisposable
    {
        /// <summary>
        ///     Put a value back into source, either by updating it or creating a new object in database according to the id
        ///     (id = 0 means a new object)
        /// </summary>
        /// <param name="value">
        ///     The value to be inserted or updated.
        /// </param>
        void InsertOrUpdate(T value);

        /// <summary>
        ///     Refreshes the specified entity.
        /// </summary>
        /// <param name="entity">The entity to be refreshed from database.</param>
        void Refresh(object entity);

        /// <summary>
        ///     Deletes the specified value.
        /// </summary>
        /// <param name="value">
        ///     The value to be deleted.
        /// </param>
        void Delete(T value);

        /// <summary>
        ///     Starts a transaction block.
        /// </summary>
        void BeginTransaction();

        /// <summary>
        ///     Commits the last transaction and writes back information to database.
        /// </summary>
        void Commit();

        /// <summary>
        ///     Cancels last operation and returns to last commited state of objects.
        /// </summary>
        void Rollback();

        /// <summary>
        ///     Gets an item with a given id
        /// </summary>
        /// <param name="id">
        ///     The id of the item to get.
        /// </param>
        /// <returns>
        ///     The item.
        /// </returns>
        T Get(int id);

        /// <summary>
        ///     Query supplied by LINQ
        /// </summary>
        /// <returns>
        ///     IQueryable&lt;T&gt; Collection
        /// </returns>
        IQueryable<T> Query();

        /// <summary>
        ///     Gets the named query from repository.
        /// </summary>
        /// <param name="namedQuery">The named query.</param>
        /// <param name="namedQueryParameters">The named query parameters.</param>
        /// <returns>
        ///     Returns a named query
        /// </returns>
        IList<T> GetNamedQuery(string namedQuery, Dictionary<string, object> namedQueryParameters);
    }
}
