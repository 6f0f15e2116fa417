/*
 * Attribute for fields only, carrying a resource key string that it stores without checking or
 * resolving.
 */
using System;

namespace ManagedCore
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DisplayStringAttribute : Attribute
    {
        private string _resourceKey;

        public string ResourceKey
        {
            get { return this._resourceKey; }
            set { this._resourceKey = value; }
        }
    }
}
