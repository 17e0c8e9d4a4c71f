/*
 * Each property looks its image up by name on every read and casts the result to Bitmap, so the
 * names must match the entries of the embedded resources.
 */
using System.Drawing;
using System.Resources;

namespace QuateFen
{
    /// <summary>
    /// The program's images, read from Data.resx.
    /// </summary>
    internal static class Data
    {
        /// <summary>
        /// The base name is the namespace plus the resource file's name; lookups only succeed when
        /// it matches the embedded resource.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager("QuateFen.Data", typeof(Data).Assembly);

        internal static Bitmap close => (Bitmap)resourceManager.GetObject("close");
        internal static Bitmap page_save => (Bitmap)resourceManager.GetObject("page_save");
        internal static Bitmap page_white_get => (Bitmap)resourceManager.GetObject("page_white_get");
        internal static Bitmap folder_wrench => (Bitmap)resourceManager.GetObject("folder_wrench");
        internal static Bitmap printer1 => (Bitmap)resourceManager.GetObject("printer1");
    }
}
