/*
 * An attribute that carries one file name string, set once through the constructor.
 */
using System;

namespace SymeLia.Common.KResources
{
    public class PathName : Attribute
    {
        public string Name { get; private set; }
        public PathName(string name)
        {
            this.Name = name;
        }
    }
}
