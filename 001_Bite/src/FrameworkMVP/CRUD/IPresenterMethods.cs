/*
 * Declares generic create, read, update, delete and cancel operations that take the caller's
 * BindingList model, its DataTable and the current item as arguments rather than holding them, so
 * an implementation works on state the presenter owns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Ralrorio.Common.Database;

namespace Bite.FrameworkMVP.CRUD
{
    public interface IPresenterMethods
    {
        T Cancel<T>(
            BindingList<T> Model,
            DataTable _crudTable,
            DataRow dr,
            T CurrentCRUD,
            CRUDActions Actions,
            Dictionary<string, string> map = null);

        /// <summary>
        /// Delete, like Update, identifies the row by id and an idField name that defaults to "id",
        /// and receives the database write as a caller-supplied UpdateDB action.
        /// </summary>
        T Delete<T>(BindingList<T> Model, DataTable _crudTable, T CurrentCRUD, Action UpdateDB, int id,
            string idField = "id", Dictionary<string, string> map = null);

        /// <summary>
        /// The table, database, number validator and validation are passed by ref, so the caller's
        /// own fields are the ones this method can assign.
        /// </summary>
        void Init<T>(BindingList<T> Model, bool designMode, ref DataTable _crudTable, ref IFDatabase _database,
            ICRUDPresenter presenter, ref INumberValidator _validator, ref IValidation _validation, string dbTable);

        T Insert<T>(BindingList<T> Model, DataTable _crudTable, T CurrentCRUD, Action UpdateDB,
            Dictionary<string, string> map = null);

        /// <summary>
        /// The optional OldId defaults to null, and OverrideExecuteAdapterSelect defaults to an
        /// empty string.
        /// </summary>
        T LoadData<T>(BindingList<T> Model, DataTable _crudTable, string dbCommand, string dbTable, IFDatabase _database,
            Dictionary<string, string> map = null, string OverrideExecuteAdapterSelect = "", int? OldId = null);

        T Update<T>(
            BindingList<T> Model,
            DataTable _crudTable,
            T CurrentCRUD,
            Action UpdateDB,
            int id,
            string idField = "id",
            Dictionary<string, string> map = null);
    }
}
