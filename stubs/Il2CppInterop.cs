// Stand-in for Il2CppInterop and the Il2CppSystem types the plug-ins name: type injection,
// TryCast and reference arrays, over plain .NET objects.
using System;
using System.Collections.Generic;

namespace Il2CppInterop.Runtime.Injection
{
    public static class ClassInjector
    {
        private static readonly HashSet<Type> s_registered = new();

        /// <summary>
        /// Only records the type for the Component constructor's check; Il2CppInterop builds a real
        /// IL2CPP class here.
        /// </summary>
        public static void RegisterTypeInIl2Cpp<T>() where T : class => s_registered.Add(typeof(T));

        internal static bool IsRegistered(Type type) => s_registered.Contains(type);
    }
}

namespace Il2CppInterop.Runtime.Attributes
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public class HideFromIl2Cpp : Attribute
    {
    }
}

namespace Il2CppInterop.Runtime.InteropTypes
{
    public class Il2CppObjectBase
    {
        public T TryCast<T>() where T : Il2CppObjectBase => this as T;
    }
}

namespace Il2CppInterop.Runtime.InteropTypes.Arrays
{
    public class Il2CppReferenceArray<T> where T : class
    {
        private readonly T[] _items;

        public Il2CppReferenceArray(T[] items) => _items = items;

        public T this[int index] => _items[index];

        public static implicit operator Il2CppReferenceArray<T>(T[] items) => new(items);
    }
}

namespace Il2CppSystem.Collections.Generic
{
    public class Dictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>
    {
    }
}
