namespace Bite.FrameworkMVP.CRUD
{
    /// <summary>
    /// Shows the result of some validations.
    /// </summary>
    public enum ResultType
    {
        /// <summary>
        /// Everything went fine.
        /// </summary>
        Ok,
        /// <summary>
        /// Warning.
        /// </summary>
        Warrning,
        /// <summary>
        /// Error.
        /// </summary>
        Error,
        /// <summary>
        /// Correct a cell/field.  Similar to error.
        /// </summary>
        Correct
    }
}
