using System.Collections.Generic;
using System.ComponentModel;

namespace Bite.FrameworkMVP.MVP
{
    /// <summary>
    /// Base of every model and presenter: raises PropertyChanged when SetField changes a value.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        private int _id;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Key of the record; 0 marks a new record.
        /// </summary>
        public int Id {
            get { return _id; }
            set { SetField( ref _id, value, "Id" ); }
        }

        protected virtual void OnPropertyChanged( string propertyName )
        {
            PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged; an equal value changes nothing.
        /// </summary>
        protected bool SetField<TField>( ref TField field, TField value, string propertyName )
        {
            if( EqualityComparer<TField>.Default.Equals( field, value ) )
                return false;
            field = value;
            OnPropertyChanged( propertyName );
            return true;
        }
    }
}
