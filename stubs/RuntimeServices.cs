// Stand-in for the Boo runtime's RuntimeServices: the conversion that the compiled scripts in src/ call.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value))
                return value;
            return toType == typeof(string) ? value.ToString() : Convert.ChangeType(value, toType);
        }
    }
}
