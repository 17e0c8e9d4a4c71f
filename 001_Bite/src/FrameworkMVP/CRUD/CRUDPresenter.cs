/*
 * Drives a create, read, update, delete form over models of type TCrudModel. CurrentCRUD holds the
 * record being shown and _lastCrud the one shown before it. The constructor binds each command in
 * Actions to the matching Save, Create, Cancel, Copy or Delete method. Every assignment to
 * CurrentCRUD moves the property-changed subscription to the new record, so any edit switches
 * Actions into the editing state, and Save, Delete and Cancel switch it back. The base Insert does
 * nothing, while the base Update and Delete only keep CRUDCollection in step, matching items by
 * Id. CheckIfIsReadOnly and IsInUse query the database directly.
 */
using Bite.FrameworkMVP.Command;
using Bite.FrameworkMVP.MVP;
using Ralrorio.Common.Database;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using Bite.Extensions;

namespace Bite.FrameworkMVP.CRUD
{
    public partial interface ICRUDPresenter
    {
        INumberValidator Validator { get; }
        IValidation ValidatorUnique { get; }
    }

    /// <summary>
    /// This is a generic Create Read Update Delete Presenter.
    /// Inherit from this class to desing CRUD Forms
    /// T is the class that will be sotred in the Database
    /// CRUDModel is the Model for the current Presenter.
    /// </summary>
    /// <typeparam name="T">CRUDModel</typeparam>
    public class CRUDPresenter<T, TCrudModel>
        : ORMPresenter<T, TCrudModel>, ICRUDPresenter
        where TCrudModel : ObservableObject //je als ORMModel gewrappt
    {
        public delegate void ValidationEvent(object sender, object validationResult);

        /// <summary>
        /// Builds the blank model for Create and the duplicate for Copy.
        /// </summary>
        private readonly ObservableObjectActivator<TCrudModel> _activator = new ObservableObjectActivator<TCrudModel>();
        private IPresenterMethods _actualPresenterMethods;
        protected IFDatabase _database;
        /// <summary>
        /// FunctionName and UserId feed CheckIfIsReadOnly; an empty name or a user id of 0 skips
        /// the rights lookup.
        /// </summary>
        protected readonly string FunctionName;
        protected readonly int UserId;

        protected INumberValidator _validator;
        protected IValidation _validation;
        protected DataTable _crudTable;
        protected IList<TCrudModel> _crudCollection;

        /// <summary>
        /// The record shown before CurrentCRUD; Cancel and Delete return to it.
        /// </summary>
        protected TCrudModel _lastCrud = Activator.CreateInstance<TCrudModel>();
        /// <summary>
        /// Set by Create and Copy and cleared by Save and by every CurrentCRUD assignment; it makes
        /// Save call Insert instead of Update.
        /// </summary>
        protected bool _isNew;

        private CRUDActions _actions = new CRUDActions();
        private TCrudModel _currentCRUD = Activator.CreateInstance<TCrudModel>();

        #region Properties
        public EventHandler CurrentCrudChanged { get; set; }

        /// <summary>
        /// Common methods of the Presenter
        /// </summary>
        public IPresenterMethods ActualPresenterMethods {
            get { return _actualPresenterMethods; }
            set { _actualPresenterMethods = value; }
        }
        /// <summary>
        /// Database object
        /// </summary>
        public IFDatabase Database {
            get { return _database; }
        }

        public INumberValidator Validator {
            get { return _validator; }
        }
        public IValidation ValidatorUnique {
            get { return _validation; }
        }

        public DataTable CRUDTable {
            get { return _crudTable; }
        }

        public IList<TCrudModel> CRUDCollection {
            get { return _crudCollection; }
        }

        public CRUDActions Actions {
            get { return _actions; }
        }
        public TCrudModel CurrentCRUD {
            get { return _currentCRUD; }
            // Forces the browsing state first, then moves the PropertyChanged handler from the old
            // record to the new one, so later edits to the old record no longer mark the form as
            // edited. Assigning null calls Create, which assigns a fresh model; the setter then
            // stores the null in _lastCrud, so a later Cancel starts yet another new record.
            set {
                Actions.IsInNormalState = true;
                if( _currentCRUD != null )_currentCRUD.PropertyChanged -= _currentCRUD_PropertyChanged;
                _lastCrud = _currentCRUD;
                SetField( ref _currentCRUD, value, "CurrentCRUD" );
                _isNew = false;
                if( _currentCRUD != null ) _currentCRUD.PropertyChanged += _currentCRUD_PropertyChanged;
                if( _currentCRUD == null ) Create();
            }
        }

        public string TableName {
            get;
            set;
        }
        #endregion Properties

        #region Events
        public ValidationEvent Validated = null;
        /// <summary>
        /// Raised by ValidateBeforeDeletion with the name of the first table that still references
        /// the current record.
        /// </summary>
        public event ValidationEvent DeletionValidated = null;
        #endregion Events


        /// <summary>
        /// Outside design mode it picks the presenter methods, using StandardPresenterMethods when
        /// none are passed. It then creates and binds the five commands, opens the database and
        /// creates both validators. The rights check runs in either mode.
        /// </summary>
        public CRUDPresenter( string name = "", Int32 userId = 0, IPresenterMethods presenterMethods = null )
        {
            if( !designMode ) {
                _actualPresenterMethods = presenterMethods ?? new StandardPresenterMethods();

                /* COMMANDS  */
                _actions.SaveCommand = GetInterfaceImplementation<ICommand>();
                _actions.SaveCommand.Method = Save;
                _actions.CreateCommand = GetInterfaceImplementation<ICommand>();
                _actions.CreateCommand.Method = Create;
                _actions.CancelCommand = GetInterfaceImplementation<ICommand>();
                _actions.CancelCommand.Method = Cancel;
                _actions.CopyCommand = GetInterfaceImplementation<ICommand>();
                _actions.CopyCommand.Method = Copy;
                _actions.DeleteCommand = GetInterfaceImplementation<ICommand>();
                _actions.DeleteCommand.Method = Delete;
                _database = GetDatabase();
                _validator = GetInterfaceImplementation<INumberValidator>( this );
                _validation = GetInterfaceImplementation<IValidation>( this );
            }
            FunctionName = name;
            UserId = userId;

            CheckIfIsReadOnly();
        }

        protected virtual void Save()
        {
            // A false result from Validate leaves the record unsaved and the form in the editing
            // state.
            if( !Validate() ) return;
            if( _isNew )
                Insert( CurrentCRUD );
            else
                Update( CurrentCRUD );
            // Once inserted, the record is saved again by Update.
            _isNew = false;
            _actions.IsInNormalState = true;
        }

        protected virtual void Delete()
        {
            Delete( CurrentCRUD );
            // Goes back to the previous record, which may be the one just deleted if no other
            // record was selected in between. The deleted record is not kept as the previous one.
            CurrentCRUD = _lastCrud;
            _lastCrud = CurrentCRUD;
            _actions.IsInNormalState = true;

            // Once the table or the collection is empty, Delete is turned off because nothing is
            // left to delete.
            if( ( CRUDTable != null && CRUDTable.Rows.Count == 0 ) ||
                ( CRUDCollection != null && CRUDCollection.Count == 0 ) )
                _actions.DeleteCommand.Enabled = false;

        }

        protected virtual void Cancel()
        {
            // The setter stores the abandoned record in _lastCrud, so a second Cancel goes back to
            // it.
            CurrentCRUD = _lastCrud;
            _actions.IsInNormalState = true;

            if( ( CRUDTable != null && CRUDTable.Rows.Count == 0 ) ||
                ( CRUDCollection != null && CRUDCollection.Count == 0 ) )
                _actions.DeleteCommand.Enabled = false;

            // For a form backed by a collection, the restored record is reloaded through
            // Repository.Refresh.
            if( CRUDCollection != null && CurrentCRUD != null )
                Repository.Refresh( CurrentCRUD );
        }

        protected virtual void Create()
        {
            // Assigning CurrentCRUD resets _isNew and the browsing state, so both are set after
            // it.
            CurrentCRUD = _activator.NewModel();
            _isNew = true;
            _actions.IsInNormalState = false;
            // With an empty table or collection, Cancel is disabled while the new record is
            // edited.
            if( ( CRUDTable != null && CRUDTable.Rows.Count == 0 ) ||
                ( CRUDCollection != null && CRUDCollection.Count == 0 ) )
                Actions.CancelCommand.Enabled = false;

        }

        protected virtual void Copy()
        {
            // The copy gets Id 0 and _isNew, so Save calls Insert, and the copy cannot match the
            // source record by Id in Update or Delete.
            CurrentCRUD = _activator.CopyModel( CurrentCRUD );
            CurrentCRUD.Id = 0;
            _isNew = true;
            _actions.IsInNormalState = false;
        }

        protected virtual bool Validate()
        {
            /*
             Validation rules:
             You can write a Validation method in yur UI and add it to the Presenters Validated Event.
             The validator cann there invoke your own validation Method.
             You have to Implement a Type your UI interface to return a boolean and cast it in your Method.
             */

            return true;
        }

        void _currentCRUD_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // Any property change on the current record puts the form into the editing state.
            _actions.IsInNormalState = false;
            if( ( CRUDTable != null && CRUDTable.Rows.Count == 0 ) ||
                ( CRUDCollection != null && CRUDCollection.Count == 0 ) )
                Actions.CancelCommand.Enabled = false;
        }
        /// <summary>
        /// Looks up the function's id by its icode and then the user's modifys value for that
        /// function. Only a value of exactly 1 turns writing off. No row, more than one row, or a
        /// null or zero value leaves writing enabled.
        /// </summary>
        void CheckIfIsReadOnly()
        {
            if( FunctionName == string.Empty || UserId == 0 )
                return;
            using( DataTable dt = new DataTable() ) {
                using( var db = GetDatabase() ) {

                    // get the id of the current app function
                    db.Command( string.Format( @"SELECT id from [appl].[fnc] where icode = '{0}'", ( FunctionName ?? string.Empty ).Replace( "'", "''" ) ) ).ExecuteAdapter().Fill( dt );
                    if( dt.Rows.Count != 1 || dt.Rows[0]["id"].IsValueNullOrZero() )
                        return;

                    // get the rights of the user for the current app function
                    var apFuncQuery = string.Format( @"SELECT modifys FROM [appl].[usrfnc] WHERE usr = {0} AND fnc = {1}", UserId,
                                                       dt.Rows[0]["id"].ToInt() );
                    // Clear empties the rows so that the second Fill does not add to the first
                    // result.
                    dt.Clear();
                    db.Command( apFuncQuery ).ExecuteAdapter().Fill( dt );
                    if( dt.Rows.Count != 1 || dt.Rows[0]["modifys"].IsValueNullOrZero() )
                        return;
                    var optBuchen = dt.Rows[0]["modifys"].ToInt();
                    if( optBuchen == 1 )
                        Actions.IsWriteEnabled = false;
                }
            }
        }

        /// <summary>
        /// An empty hook: Save calls it for new records, so a subclass must override it to store
        /// anything.
        /// </summary>
        protected virtual void Insert(TCrudModel model )
        {
        }

        /// <summary>
        /// Puts the model at the index of the collection item with the same Id, which keeps the
        /// list order. Without a collection or a matching Id, nothing changes.
        /// </summary>
        protected virtual void Update(TCrudModel model )
        {
            if( CRUDCollection == null ) return;
            TCrudModel item = CRUDCollection.FirstOrDefault( x => x.Id == model.Id );
            if( item != null ) {
                var index = CRUDCollection.IndexOf( item );
                CRUDCollection.RemoveAt( index );
                CRUDCollection.Insert( index, model );
            }
        }

        /// <summary>
        /// Removes the first collection item whose Id matches; without a collection or a match,
        /// nothing happens.
        /// </summary>
        protected virtual void Delete(TCrudModel model )
        {
            if( CRUDCollection == null ) return;
            var item = CRUDCollection.FirstOrDefault( x => x.Id == model.Id );
            if( item != null ) {
                CRUDCollection.Remove( item );
            }
        }

        /// <summary>
        /// Disposes the database that the constructor opened, then runs the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            if( _database != null )
                _database.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Opens its own connection and counts the rows of table whose field equals value,
        /// appending the optional where text with AND. Example: value 5, table Orders, field
        /// CustomerId gives SELECT COUNT (*) FROM Orders WHERE CustomerId = 5, and any count above
        /// 0 returns true.
        /// </summary>
        public bool IsInUse( int value, string table, string field , string where ="") 
        {
            using( IFDatabase db = GetDatabase() ) {
                try {
                    string query = "SELECT COUNT (*) FROM " + table + " WHERE " + field + " = " + value.ToString();
                    if( where != string.Empty ) {
                        query = string.Format("{0} AND {1}", query, where);
                    }
                    int relations = (int) db.Command( query ).ExecuteScalar();
                    if( relations > 0 ) {
                        return true;
                    }
                    return false;
                } catch( Exception ex ) {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// check the relation of the crud model according to the passed in parameters
        /// if one table holds a reference to the current model it raises DeletionValidated and returns false
        /// </summary>
        /// <param name="tablesToCheck"></param>
        /// <param name="fieldToCheck"></param>
        /// <returns></returns>
        public virtual bool ValidateBeforeDeletion( string[] tablesToCheck, string fieldToCheck )
        {
            
            // Without a current record, deletion is refused.
            if( CurrentCRUD == null )
                return false;
            // Tables are checked in the given order, and the loop stops at the first reference, so
            // DeletionValidated fires at most once per call.
            foreach( var table in tablesToCheck ) {
                if( IsInUse( CurrentCRUD.Id, table, fieldToCheck ) ) {
                    if( DeletionValidated != null )
                        DeletionValidated( this, table );
                    return false;
                }
            }
            return true;
        }
    }
}
