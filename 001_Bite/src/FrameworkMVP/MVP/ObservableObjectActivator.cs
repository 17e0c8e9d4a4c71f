using System;

namespace Bite.FrameworkMVP.MVP
{
    /// <summary>
    /// Creates new models and copies of models for the CRUD presenter.
    /// </summary>
    public class ObservableObjectActivator<T>
    {
        public T NewModel()
        {
            return Activator.CreateInstance<T>();
        }

        /// <summary>
        /// Returns a new model with every public read and write property copied from model.
        /// </summary>
        public T CopyModel( T model )
        {
            T copy = NewModel();
            foreach( var property in typeof( T ).GetProperties() ) {
                if( property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0 )
                    property.SetValue( copy, property.GetValue( model ) );
            }
            return copy;
        }
    }
}
