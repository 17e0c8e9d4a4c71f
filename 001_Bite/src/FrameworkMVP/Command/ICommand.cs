using System;
using System.ComponentModel;

namespace Bite.FrameworkMVP.Command
{
    /// <summary>
    ///     Inversion of Control Command Interface.
    /// </summary>
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    public interface ICommand : INotifyPropertyChanged
    {
        /// <summary>
        ///     Gets or sets a value indicating whether this <see cref="ICommand" /> is enabled.
        /// </summary>
        /// <value>
        ///     A value indicating whether this <see cref="ICommand" /> is enabled.
        /// </value>
        bool Enabled { get; set; }

        /// <summary>
        ///     Gets or sets the method.
        /// </summary>
        /// <value>
        ///     Action to be taken as a method.
        /// </value>
        Action Method { get; set; }

        /// <summary>
        ///     Executes this instance.
        /// </summary>
        void Execute();
    }
}
