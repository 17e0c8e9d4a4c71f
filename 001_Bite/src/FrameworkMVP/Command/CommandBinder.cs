using System;
using System.ComponentModel;

namespace Bite.FrameworkMVP.Command
{
    /// <summary>
    /// A base class for command binders
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class CommandBinder<T> : ICommandBinder
            where T : IComponent
    {
        /// <summary>
        /// When overriden in a derived class, binds
        /// the command to the UI control
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="source">the UI command</param>
        protected abstract void Bind( ICommand command, T source );

        /// <summary>
        /// Gets the type of the source object
        /// </summary>
        public Type SourceType {
            // Lets a registry choose the binder that matches a control's type.
            get { return typeof( T ); }
        }

        /// <summary>
        /// Binds the command to the source
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="source">the UI object</param>
        public void Bind( ICommand command, object source ) {
            // Throws InvalidCastException when source is not a T.
            Bind( command, (T) source );
        }
    }
}
