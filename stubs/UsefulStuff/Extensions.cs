// Stands in for the UsefulStuff library's namespace UsefulStuff.Extensions. MountingModelController
// imports it (using UsefulStuff.Extensions;) but calls none of its extension methods, so this only
// makes the namespace exist.
namespace UsefulStuff.Extensions
{
    static class NamespaceHolder
    {
    }
}
