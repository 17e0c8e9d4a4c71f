/*
 * Drives CRUDPresenter through its commands, using a presenter backed by a list and a repository
 * held in memory. It also checks that StandardPresenterMethods keeps a DataTable and a BindingList
 * in step. Person reports changes through SetField, and the presenter reacts by switching between
 * a normal state (create, delete and copy on) and an editing state (cancel and save on).
 * PersonRepository keeps saved names in a static dictionary keyed by id, shared by every presenter
 * in the process. DatabaseProxy answers each call on the database interface and records whether
 * Dispose arrived.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Bite.FrameworkMVP.CRUD;
using Bite.FrameworkMVP.Infrastructure;
using Bite.FrameworkMVP.MVP;
using Ralrorio.Common.Database;
using Xunit;

namespace Tests.Bite
{
    /// <summary>
    /// Id is not declared here, so it comes from ObservableObject.
    /// </summary>
    public class Person : ObservableObject
    {
        private string _name;
        public string Name {
            get { return _name; }
            set { SetField( ref _name, value, "Name" ); }
        }
    }

    /// <summary>
    /// The application's repository, found by the presenter among the loaded assemblies; Refresh
    /// reloads the stored name.
    /// </summary>
    public class PersonRepository : IRepository<Person>
    {
        /// <summary>
        /// Static, so names saved in one test are still there in the next. Refresh throws
        /// KeyNotFoundException for an id that was never saved.
        /// </summary>
        public static Dictionary<int, string> Stored = new Dictionary<int, string>();
        public void Refresh( object entity ) { var p = (Person) entity; p.Name = Stored[p.Id]; }
        public void InsertOrUpdate( Person value ) { Stored[value.Id] = value.Name; }
        public void Delete( Person value ) { Stored.Remove( value.Id ); }
        /// <summary>
        /// Reading by id, by query or by named query is not supported and throws.
        /// </summary>
        public Person Get( int id ) { throw new NotSupportedException(); }
        public IQueryable<Person> Query() { throw new NotSupportedException(); }
        public IList<Person> GetNamedQuery( string namedQuery, Dictionary<string, object> namedQueryParameters ) { throw new NotSupportedException(); }
        public void BeginTransaction() { }
        public void Commit() { }
        public void Rollback() { }
        public void Dispose() { }
    }

    public class PersonPresenter : CRUDPresenter<Person, Person>
    {
        /// <summary>
        /// Each name goes through Insert, so it gets the next id and is saved before the first
        /// entry becomes current. With no names, CurrentCRUD is set to null, which the empty-list
        /// test expects to start a new record.
        /// </summary>
        public PersonPresenter( params string[] names )
        {
            _crudCollection = new List<Person>();
            foreach( var name in names ) Insert( new Person { Name = name } );
            CurrentCRUD = _crudCollection.FirstOrDefault();
        }

        public void UseDatabase( IFDatabase database ) { _database = database; }

        protected override void Insert( Person model )
        {
            // Ids count up from the highest id in the list: an empty list gives 1, and ids 1 and 2
            // give 3.
            model.Id = _crudCollection.Count == 0 ? 1 : _crudCollection.Max( p => p.Id ) + 1;
            _crudCollection.Add( model );
            Repository.InsertOrUpdate( model );
        }

        protected override void Update( Person model )
        {
            // base.Update runs first and the repository write follows, so saving an existing
            // record reaches Stored.
            base.Update( model );
            Repository.InsertOrUpdate( model );
        }
    }

    /// <summary>
    /// A database that only notes whether it was disposed.
    /// </summary>
    public class DatabaseProxy : RealProxy
    {
        public bool Disposed;
        public DatabaseProxy() : base( typeof( IFDatabase ) ) { }
        public override IMessage Invoke( IMessage msg )
        {
            var call = (IMethodCallMessage) msg;
            // Every call on the transparent proxy arrives here, and only its method name is
            // checked.
            Disposed |= call.MethodName == "Dispose";
            // Hands a null return value, with no out arguments, back to the caller.
            return new ReturnMessage( null, null, 0, call.LogicalCallContext, call );
        }
    }

    public class PresenterTests
    {
        /// <summary>
        /// Encodes the enabled state of create, delete, copy, cancel and save as a five-character
        /// string of 0 and 1. 11100 is the normal state and 00011 the editing state.
        /// </summary>
        private static string Flags( CRUDActions a )
        {
            return string.Concat( new[] { a.CreateCommand, a.DeleteCommand, a.CopyCommand, a.CancelCommand, a.SaveCommand }.Select( c => c.Enabled ? "1" : "0" ) );
        }

        [Fact]
        public void CrudPresenterRunsCreateEditSaveCopyCancelDelete()
        {
            var presenter = new PersonPresenter( "Anna" );
            var actions = presenter.Actions;
            Assert.Equal( "11100", Flags( actions ) );

            actions.CreateCommand.Execute();
            // A new record has id 0 until it is saved. Saving gives it the highest id plus one,
            // which is 2 here.
            Assert.Equal( 0, presenter.CurrentCRUD.Id );
            Assert.Equal( "00011", Flags( actions ) );
            actions.CreateCommand.Execute();          // disabled while editing: nothing happens
            presenter.CurrentCRUD.Name = "Bert";
            actions.SaveCommand.Execute();
            Assert.Equal( "11100", Flags( actions ) );
            Assert.Equal( new[] { "Anna", "Bert" }, presenter.CRUDCollection.Select( p => p.Name ) );
            Assert.Equal( 2, presenter.CurrentCRUD.Id );
            presenter.CurrentCRUD.Name = "Berta";     // saved again after its insert: an update
            actions.SaveCommand.Execute();
            Assert.Equal( "Berta", PersonRepository.Stored[2] );
            Assert.Equal( 2, presenter.CRUDCollection.Count );

            // Changing a property of the current record is enough to enter the editing state,
            // without pressing create first.
            presenter.CurrentCRUD = presenter.CRUDCollection[0];
            presenter.CurrentCRUD.Name = "Anne";
            Assert.Equal( "00011", Flags( actions ) );
            actions.SaveCommand.Execute();
            Assert.Equal( "Anne", PersonRepository.Stored[1] );

            // Copy makes an unsaved record with the same name and id 0, and saving it adds id 3.
            actions.CopyCommand.Execute();
            Assert.Equal( 0, presenter.CurrentCRUD.Id );
            Assert.Equal( "Anne", presenter.CurrentCRUD.Name );
            actions.SaveCommand.Execute();
            Assert.Equal( 3, presenter.CRUDCollection.Count );

            presenter.CurrentCRUD = presenter.CRUDCollection[1];
            // Cancel after create drops the new record and returns to the record that was current
            // before it, leaving the list unchanged.
            actions.CreateCommand.Execute();
            actions.CancelCommand.Execute();
            Assert.Equal( "Berta", presenter.CurrentCRUD.Name );
            Assert.Equal( 3, presenter.CRUDCollection.Count );
            Assert.Equal( "11100", Flags( actions ) );

            presenter.CurrentCRUD = presenter.CRUDCollection[2];
            // Deleting the last entry leaves ids 1 and 2 and makes the entry before it current.
            actions.DeleteCommand.Execute();
            Assert.Equal( new[] { 1, 2 }, presenter.CRUDCollection.Select( p => p.Id ) );
            Assert.Equal( 2, presenter.CurrentCRUD.Id );

            var database = new DatabaseProxy();
            presenter.UseDatabase( (IFDatabase) database.GetTransparentProxy() );
            // Disposing the presenter is expected to dispose the database it was given.
            using( presenter ) { }
            Assert.True( database.Disposed );
        }

        [Fact]
        public void EmptyListTurnsCancelAndDeleteOff()
        {
            var presenter = new PersonPresenter();
            Assert.NotNull( presenter.CurrentCRUD );             // null starts a new record
            Assert.False( presenter.Actions.CancelCommand.Enabled );
            Assert.True( presenter.Actions.SaveCommand.Enabled );
            presenter.CurrentCRUD.Name = "Erste";
            presenter.Actions.SaveCommand.Execute();
            // Deleting the only record empties the list, and delete is then switched off.
            presenter.Actions.DeleteCommand.Execute();
            Assert.Empty( presenter.CRUDCollection );
            Assert.False( presenter.Actions.DeleteCommand.Enabled );
        }

        [Fact]
        public void StandardMethodsKeepTableAndListInStep()
        {
            // The map links model property names to table column names for every call below.
            var methods = new StandardPresenterMethods();
            var table = new DataTable( "person" );
            table.Columns.Add( "id", typeof( int ) );
            table.Columns.Add( "vorname", typeof( string ) );
            var map = new Dictionary<string, string> { { "Name", "vorname" } };
            var list = new BindingList<Person>();
            var actions = new PersonPresenter( "x" ).Actions;
            int nextId = 10;
            // Plays the part of the database update. Rows still marked Added get the next id,
            // counting up from 10, and AcceptChanges then marks every row unchanged, so later
            // calls see committed rows.
            Action updateDb = () => {
                foreach( DataRow r in table.Rows )
                    if( r.RowState == DataRowState.Added ) r["id"] = nextId++;
                table.AcceptChanges();
            };

            // Insert adds a row from the mapped properties, runs the update and is expected to
            // write the new id back into the model.
            var anna = methods.Insert( list, table, new Person { Name = "Anna" }, updateDb, map );
            var bert = methods.Insert( list, table, new Person { Name = "Bert" }, updateDb, map );
            Assert.Equal( 10, anna.Id );
            Assert.Equal( "Bert", table.Rows[1]["vorname"] );
            Assert.Equal( 2, list.Count );

            bert.Name = "Berta";
            // The id value and the key column name locate the row that gets the changed name.
            methods.Update( list, table, bert, updateDb, bert.Id, "id", map );
            Assert.Equal( "Berta", table.Rows[1]["vorname"] );

            anna.Name = "geändert";
            // Cancel with a row copies the row's values back into the model and puts the actions
            // into their normal state.
            methods.Cancel( list, table, table.Rows[0], anna, actions, map );
            Assert.Equal( "Anna", anna.Name );
            Assert.True( actions.IsInNormalState );

            // Delete returns the model to show next, here the one that remains.
            var next = methods.Delete( list, table, anna, updateDb, anna.Id, "id", map );
            Assert.Same( bert, next );
            Assert.Single( table.Rows.Cast<DataRow>() );
            // A delete with an id that is not in the table, and with no key column or map, is
            // rejected with ArgumentException.
            Assert.Throws<ArgumentException>( () => methods.Delete( list, table, anna, updateDb, 99 ) );

            // Deleting the last entry returns null. Cancel with no row then switches delete off.
            Assert.Null( methods.Delete( list, table, bert, updateDb, bert.Id, "id", map ) );
            methods.Cancel( list, table, null, bert, actions, map );
            Assert.False( actions.DeleteCommand.Enabled );
        }
    }
}
