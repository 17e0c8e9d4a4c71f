namespace Bite.Interfaces
{
    /// <summary>
    ///     Sample Interface for Bite
    /// </summary>
    public interface IExtendedTest
    {
        /// <summary>
        ///     Get string from a class.
        /// </summary>
        /// <returns>
        ///     A string.
        /// </returns>
        string ExtendedTest();
    }
}
