/*
 * Holds one Credentials value behind a read-write property, starting at its default value.
 */
using PvDesignerLogging;

namespace ManagedGui
{
    public class AuthorizedInput
    {
        private Credentials credentials;
        public Credentials Credentials { get { return credentials; } set { credentials = value; } }
        public AuthorizedInput() { }
    }
}
