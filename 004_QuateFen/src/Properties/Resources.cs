using System.Resources;

namespace QuateFen.Properties
{
    /// <summary>
    /// The program's texts, read from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("QuateFen.Properties.Resources", typeof(Resources).Assembly);

        internal static string Auswertung => resourceManager.GetString("Auswertung");
    }
}
