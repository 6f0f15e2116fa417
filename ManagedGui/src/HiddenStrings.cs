// Stand-ins for the obfuscator's string decoders that the resource classes call (the decoders are
// not in the tree). They decode nothing: each returns the number it was given, as text.
namespace zkkhkkGAnpsjAHDhZYWP
{
    internal static class ClRkvKGArNotBNN8iGrs
    {
        internal static string maYGAH7vbMa(int id)
        {
            return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

namespace ManagedGui
{
    internal static class ProtectedStrings
    {
        internal static class Table
        {
            internal static string Get(int id)
            {
                return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
