/*
 * Reads a whole file as text with FileShare.ReadWrite, so a file another process holds open for
 * writing can still be read.
 */
using System.IO;


namespace Bite.Extensions
{
    public static class FileOperations
    {
        public static string ReadAllText(string filename)
        {
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(fs))
            {
                return reader.ReadToEnd();
            }

        }        
    }
}
