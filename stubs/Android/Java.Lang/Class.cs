// Stands in for Java.Lang.Class (Mono.Android): the class object of a managed type.
using System;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        private Class(Type type)
        {
            Type = type;
        }

        internal Type Type { get; }

        public string Name => Type.FullName;

        public static Class FromType(Type type) => new Class(type);
    }
}
