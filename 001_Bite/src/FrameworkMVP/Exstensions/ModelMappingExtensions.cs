using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Bite.FrameworkMVP.Exstensions
{
    /// <summary>
    /// Copies values between data rows and models: a column meets the public property of the same
    /// name (case ignored); map pairs a property name (key) with a column of another name (value).
    /// DBNull gives the property's default.
    /// </summary>
    public static class ModelMappingExtensions
    {
        public static IEnumerable<T> ToModel<T>( this DataTable table, Dictionary<string, string> map = null )
        {
            return table.Rows.Cast<DataRow>().Where( r => r.RowState != DataRowState.Deleted ).Select( r => r.ToModel<T>( map ) ).ToList();
        }

        public static T ToModel<T>( this DataRow row, Dictionary<string, string> map = null )
        {
            T model = Activator.CreateInstance<T>();
            row.UpdateModel( model, map );
            return model;
        }

        /// <summary>
        /// Writes the row's values into the model's properties.
        /// </summary>
        public static void UpdateModel<T>( this DataRow row, T model, Dictionary<string, string> map = null )
        {
            foreach( var pair in Pairs( row.Table, model.GetType(), map ) ) {
                if( !pair.Key.CanWrite ) continue;
                object value = row[pair.Value];
                pair.Key.SetValue( model, ToPropertyType( value, pair.Key.PropertyType ) );
            }
        }

        /// <summary>
        /// Returns a new row of the table, not yet added, holding the model's values.
        /// </summary>
        public static DataRow ToRow<T>( this DataTable table, T model, Dictionary<string, string> map = null )
        {
            DataRow row = table.NewRow();
            WriteRow( row, model, map );
            return row;
        }

        /// <summary>
        /// Writes the model's values into the row whose idField equals id and returns that row.
        /// </summary>
        public static DataRow UpdateFromModel<T>( this DataTable table, T model, int id, Dictionary<string, string> map = null, string idField = "id" )
        {
            DataRow row = table.Rows.Cast<DataRow>().FirstOrDefault( r => r.RowState != DataRowState.Deleted && r[idField] != DBNull.Value && Convert.ToInt32( r[idField] ) == id );
            if( row == null )
                throw new ArgumentException( "id" );
            WriteRow( row, model, map );
            return row;
        }

        /// <summary>
        /// Value of the public property name of any object; null where it has none.
        /// </summary>
        public static object GetObservablePropertyValue( this object model, string name )
        {
            PropertyInfo property = model == null ? null : model.GetType().GetProperty( name );
            return property == null ? null : property.GetValue( model );
        }

        private static void WriteRow<T>( DataRow row, T model, Dictionary<string, string> map )
        {
            foreach( var pair in Pairs( row.Table, model.GetType(), map ) ) {
                if( row.Table.Columns[pair.Value].ReadOnly ) continue;
                row[pair.Value] = pair.Key.GetValue( model ) ?? DBNull.Value;
            }
        }

        private static IEnumerable<KeyValuePair<PropertyInfo, string>> Pairs( DataTable table, Type type, Dictionary<string, string> map )
        {
            foreach( var property in type.GetProperties( BindingFlags.Public | BindingFlags.Instance ) ) {
                if( property.GetIndexParameters().Length > 0 ) continue;
                string column = map != null && map.ContainsKey( property.Name ) ? map[property.Name] : property.Name;
                if( table.Columns.Contains( column ) )
                    yield return new KeyValuePair<PropertyInfo, string>( property, column );
            }
        }

        private static object ToPropertyType( object value, Type type )
        {
            if( value == null || value == DBNull.Value )
                return type.IsValueType ? Activator.CreateInstance( type ) : null;
            Type target = Nullable.GetUnderlyingType( type ) ?? type;
            if( target.IsInstanceOfType( value ) )
                return value;
            return target.IsEnum ? Enum.ToObject( target, value ) : Convert.ChangeType( value, target );
        }
    }
}
