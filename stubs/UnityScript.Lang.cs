// Stand-in for the UnityScript runtime (UnityScript.Lang), with only what the scripts in src/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityScript.Lang
{
    public class Array
    {
        private readonly List<object> items = new List<object>();

        public object this[int index] => items[index];
        public int length => items.Count;
        public void Add(object value) => items.Add(value);
    }

    public static class UnityRuntimeServices
    {
        /// <summary>Calls the named method on target with the given arguments.</summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            return target.GetType().GetMethods()
                .First(method => method.Name == name && method.GetParameters().Length == args.Length)
                .Invoke(target, args);
        }
    }
}
