/*
 * An attribute that carries one name, set once through its constructor and read-only afterwards.
 */
using System;

namespace VelraTro.Model
{
    /// <exclude />
    public class ProviderAttribute : Attribute
    {
        /// <exclude />
        public ProviderAttribute(string name)
        {
            Name = name;
        }

        /// <exclude />
        public string Name { get; }
    }
}
