/*
 * Pads a string on the left or right to exactly length characters, passing longer strings to
 * Truncate first; "7".FillPrefixWithChar(3) gives 007 and FillSuffixWithChar gives 700.
 */
namespace Bite.Extensions
{
    public static class StringExtensions
    {
        public static string FillPrefixWithChar(this string myString, int length, char myChar = '0')
        {
            myString = myString.Length > length ? myString.Truncate(length) : myString;

            while (myString.Length < length)
                myString = myChar + myString;

            return myString;
        }

        public static string FillSuffixWithChar(this string myString, int length, char myChar = '0')
        {
            myString = myString.Length > length ? myString.Truncate(length) : myString;

            while (myString.Length < length)
                myString = myString + myChar;

            return myString;
        }
    }
}
