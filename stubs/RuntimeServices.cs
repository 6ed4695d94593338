// Stand-in for the Boo runtime's RuntimeServices: the conversions and string addition that the compiled
// scripts in src/ call.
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

        public static string op_Addition(string lhs, string rhs) => lhs + rhs;

        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
    }
}
