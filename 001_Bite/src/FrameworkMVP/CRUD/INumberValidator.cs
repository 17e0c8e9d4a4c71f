namespace Bite.FrameworkMVP.CRUD
{
    /// <summary>
    ///     Interface for the number validator class.
    /// </summary>
    public interface INumberValidator
    {
        /// <summary>
        ///     Gets a value indicating whether this instance is input enabled.
        /// </summary>
        /// <value>
        /// A value indicating whether this instance is input enabled.
        /// </value>
        bool IsInputEnabled { get; }

        /// <summary>
        /// Gets the next number.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="org">The organization.</param>
        /// <returns>
        /// The next Number in the table
        /// </returns>
        string GetNumber(string tableName, int org = 0);

        /// <summary>
        ///     Evaluates if the number <c>newNumber</c> is valid for the record with id <c>id</c>
        ///     (with id = 0 is considered a new record).
        /// </summary>
        /// <param name="id">
        ///     The new of the record to test.
        /// </param>
        /// <param name="tableName">The table name.</param>
        /// <param name="newNumber">The new number.</param>
        /// <param name="isNew">if set to <c>true</c> [is new row].</param>
        /// <param name="org">The org.</param>
        /// <param name="numberColumn">The number column.</param>
        /// <returns>
        ///     True if valid.
        /// </returns>
        ValidationResult Validate(int id, string tableName, string newNumber, bool isNew = false, int org = 0,
            string numberColumn = "num");
    }
}
