using System;

namespace Bite.FrameworkMVP.Command
{
    /// <summary>
    ///     Inversion of control command binder interface
    /// </summary>
    public interface ICommandBinder
    {
        /// <summary>
        ///     Gets the type of the source.
        /// </summary>
        /// <value>
        ///     The type of the source.
        /// </value>
        Type SourceType { get; }

        /// <summary>
        ///     Binds the specified command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="source">The source object.</param>
        void Bind(ICommand command, object source);
    }
}
