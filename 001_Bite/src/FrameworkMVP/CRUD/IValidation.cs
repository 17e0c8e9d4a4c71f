using Ralrorio.Common.Database;

namespace Bite.FrameworkMVP.CRUD
{
    /// <summary>
    ///     Interface for the validator class.
    /// </summary>
    public interface IValidation
    {
        /// <summary>
        ///     validateUnique validates that the new value for a unique field is indeed not existing in database already.
        /// </summary>
        /// <param name="_isNew">
        ///     Is it a new record to be inserted?
        /// </param>
        /// <param name="fieldName">
        ///     Database field name to verify
        /// </param>
        /// <param name="fieldValue">
        ///     New value to test
        /// </param>
        /// <param name="table">
        ///     Table to be verified.
        /// </param>
        /// <param name="idField">
        ///     ID field name.  Normally it's just id
        /// </param>
        /// <param name="currentId">
        ///     ID of the curretn record.  De default value is -1
        /// </param>
        /// <param name="isLanguageTable">if set to <c>true</c> [is language table].</param>
        /// <param name="isOrgsensitive">if set to <c>true</c> [is orgsensitive].</param>
        /// <returns>
        ///     <c>true</c> if it's valid to save it.
        /// </returns>
        bool validateUnique(bool _isNew, string fieldName, string fieldValue, string table, string idField,
            int currentId, bool isLanguageTable = false, bool isOrgsensitive = false);
    }
}
