// Stand-in for UnityScript's runtime Array: a growable list of objects, with only the members that src/
// calls.
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        public Array(params object[] items) => this.items.AddRange(items);

        public Array(IEnumerable items)
        {
            foreach (var item in items)
                this.items.Add(item);
        }

        public static implicit operator Array(System.Array items) => new Array((IEnumerable)items);

        public int length => items.Count;

        public object this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public void RemoveAt(int index) => items.RemoveAt(index);

        /// <summary>A plain array of that element type, each item coerced to it.</summary>
        public System.Array ToBuiltin(Type type)
        {
            var result = System.Array.CreateInstance(type, items.Count);
            for (var i = 0; i < items.Count; i++)
                result.SetValue(RuntimeServices.Coerce(items[i], type), i);
            return result;
        }
    }
}
