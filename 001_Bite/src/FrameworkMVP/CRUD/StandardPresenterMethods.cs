/*
 * Supplies the default IPresenterMethods, which keep a DataTable and a BindingList of models in
 * step. Rows and models are converted through the extension methods, and the optional map is
 * passed to each conversion. Insert, Update and Delete first change the table, then call UpdateDB
 * to write it to the database, and then adjust the list. Each returns the record that should
 * become current.
 */
using Bite.FrameworkMVP.CRUD;
using Bite.FrameworkMVP.Exstensions;
using Bite.Extensions;
using Ralrorio.Common.Database;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Collections.Generic;

namespace Bite.FrameworkMVP.CRUD
{
    public class StandardPresenterMethods : IPresenterMethods
    {
        public void Init<T>(BindingList<T> Model, bool designMode, ref System.Data.DataTable _crudTable, ref IFDatabase _database, ICRUDPresenter presenter, ref INumberValidator _validator, ref IValidation _validation, string dbTable)
        {
            // Only creates an empty table named after dbTable; the other reference parameters stay
            // as given.
            _crudTable = new DataTable(dbTable);
        }

        public T LoadData<T>(BindingList<T> Model, DataTable _crudTable, string dbCommand, string dbTable, IFDatabase _database, System.Collections.Generic.Dictionary<string, string> map = null, string OverrideExecuteAdapterSelect = "", int? OldId = null)
        {
            // BeginLoadData pauses notifications and constraints during the refill; finally ends
            // load mode even when the query throws.
            _crudTable.BeginLoadData();
            try {
                _crudTable.Rows.Clear();
                _database.Command(dbCommand).ExecuteAdapter(true, OverrideExecuteAdapterSelect).Fill(_crudTable, dbTable, false);
                var result = _crudTable.ToModel<T>(map);
                Model.Clear();
                foreach (var item in result)
                {
                    Model.Add(item);
                }

                // Returns the reloaded model whose Id equals OldId, or default when OldId is null
                // or no Id matches. A model without a readable Id counts as 0.
                return Model.AsEnumerable<T>().Where(r => r.GetObservablePropertyValue("Id").ToInt(0) == OldId).FirstOrDefault();
            }
            finally {
                _crudTable.EndLoadData();
            }
        }

        public T Delete<T>(BindingList<T> Model, DataTable _crudTable, T CurrentCRUD, Action UpdateDB, int id, string idField = "id", Dictionary<string, string> map = null)
        {
            // Rows with a DBNull id are skipped, and a missing row throws ArgumentException.
            var row = (from DataRow r in _crudTable.Rows select r).FirstOrDefault(r => r[idField] != DBNull.Value && Convert.ToInt32(r[idField]) == id);
            if( row == null ) {
                throw new ArgumentException( "_crudTable" );
            }
            row.Delete();
            UpdateDB();
            var currentIndex = Model.IndexOf( CurrentCRUD );
            Model.Remove( CurrentCRUD );
            // Picks the model that moved into the removed index, or the last model when the
            // removed one was last or not in the list. Example: removing index 2 of 3 leaves 2
            // items, so index 1 is picked. An empty list gives default.
            CurrentCRUD = ( currentIndex > Model.Count - 1 || currentIndex == -1 ) ? Model.LastOrDefault() : Model[currentIndex];
            return CurrentCRUD;
        }

        public T Cancel<T>(BindingList<T> Model, DataTable _crudTable, DataRow dr, T CurrentCRUD, CRUDActions Actions, Dictionary<string, string> map = null)
        {
            if( dr != null ) {
                // Copies the stored row values back into the current model, which undoes the
                // edits.
                dr.UpdateModel( CurrentCRUD, map );
            }
            Actions.IsInNormalState = true;

            if( _crudTable.Rows.Count == 0 ) {
                Actions.DeleteCommand.Enabled = false;
            }
            return CurrentCRUD;
        }

        public T Insert<T>(BindingList<T> Model, DataTable _crudTable, T CurrentCRUD, Action UpdateDB, Dictionary<string, string> map = null)
        {
            var row = _crudTable.ToRow( CurrentCRUD, map );
            // The id starts at 0, and the assert below expects UpdateDB to have replaced it with a
            // nonzero id.
            row["id"] = 0;
            _crudTable.Rows.Add( row );
            UpdateDB();
            // A detached row was not kept, so the list is left unchanged and the unsaved model is
            // returned.
            if( row.RowState != DataRowState.Detached ) {
                CurrentCRUD = row.ToModel<T>( map );
                System.Diagnostics.Debug.Assert( row["id"].ToInt() != 0, "ID was not returned, Dataset couldnt be integrated!" );
                Model.Add( CurrentCRUD );
            }
            return CurrentCRUD;
        }

        public T Update<T>(BindingList<T> Model, DataTable _crudTable, T CurrentCRUD, Action UpdateDB, int id, string idField = "id", Dictionary<string, string> map = null)
        {
            // Writes the model into the row with the given id, saves, then reads the row back into
            // the same model, so it matches the row after UpdateDB.
            DataRow row = _crudTable.UpdateFromModel( CurrentCRUD, id, map, idField );
            UpdateDB();
            if( row.RowState != DataRowState.Detached )
                row.UpdateModel( CurrentCRUD, map );
            return CurrentCRUD;

        }
    }
}
