using System;
using System.Data;
using Ralrorio.Common.Database;

namespace Bite.FrameworkMVP.CRUD
{
    /// <summary>
    ///     Interface used for the Presenter to coomunicate with the View
    /// </summary>
    public partial interface ICRUDPresenter
    {
        /// <summary>
        ///     Gets the CRUD table used.
        /// </summary>
        DataTable CRUDTable { get; }

        /// <summary>
        ///     Gets the database instance.
        /// </summary>
        IFDatabase Database { get; }

        /// <summary>
        ///     CurrentCrud value changed.  This is an external object.
        /// </summary>
        /// <value>
        ///     Event handler.
        /// </value>
        EventHandler CurrentCrudChanged { get; set; }

        /// <summary>
        ///     Gets or sets the name of the table.
        /// </summary>
        /// <value>
        ///     The name of the table.
        /// </value>
        string TableName { get; set; }
    }
}
