using System.Globalization;

namespace GNOyBXQPeDkuRmUObfar
{
    /// <summary>
    /// Stand-in for an obfuscator's hidden-string decoder that is not in the tree (called by
    /// ManagedCore.PvInverter). It decodes nothing: it gives the number it was asked for, as text.
    /// </summary>
    internal static class YufYiqQPpEk9yZ5ncAv4
    {
        internal static string vUDQyJn7W4I(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
