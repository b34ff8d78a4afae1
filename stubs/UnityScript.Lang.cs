// Stand-in for the UnityScript runtime (UnityScript.Lang), with only what the scripts in src/ call.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        private readonly List<object> items = new List<object>();

        public object this[int index] => items[index];
        public int length => items.Count;
        public void Add(object value) => items.Add(value);
    }
}
