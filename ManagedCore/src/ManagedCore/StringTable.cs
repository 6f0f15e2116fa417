using System.Globalization;

namespace ManagedCore
{
    /// <summary>
    /// Stand-in for an obfuscator's hidden-string decoder that is not in the tree. It decodes
    /// nothing: it gives the number it was asked for, as text.
    /// </summary>
    internal static class StringTable
    {
        internal static string Get(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
