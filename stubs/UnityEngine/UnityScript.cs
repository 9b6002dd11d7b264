// Engine stand-in: the two UnityScript runtime helpers that compiled UnityScript (ObjectRenderSorting) calls.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, toType);
        }
    }
}

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj)
        {
            if (obj is IEnumerable e) return e.GetEnumerator();
            return new object[] { obj }.GetEnumerator();
        }
        /// <summary>Writes back a value changed in a foreach over a value-type collection; nothing to do for Transforms.</summary>
        public static void Update(IEnumerator e, object newValue) { }
    }
}
