// Stand-in for the Boo runtime (Boo.Lang.Runtime), with only what the scripts in src/ call.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>A public property or field of target, by name.</summary>
        public static object GetProperty(object target, string name)
        {
            Type type = target.GetType();
            PropertyInfo property = type.GetProperty(name);
            return property != null ? property.GetValue(target) : type.GetField(name).GetValue(target);
        }

        public static float UnboxSingle(object value) => Convert.ToSingle(value);

        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null)
            {
                return lhs == rhs;
            }
            if (lhs.GetType().IsPrimitive && rhs.GetType().IsPrimitive)
            {
                return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            }
            return lhs.Equals(rhs);
        }

        public static bool ToBool(object value)
        {
            switch (value)
            {
                case null: return false;
                case bool flag: return flag;
                case string text: return text.Length > 0;
                default: return !value.GetType().IsPrimitive || Convert.ToDouble(value) != 0;
            }
        }

        /// <summary>The named comparison of two numbers.</summary>
        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            double left = Convert.ToDouble(lhs);
            double right = Convert.ToDouble(rhs);
            switch (operatorName)
            {
                case "op_LessThan": return left < right;
                case "op_LessThanOrEqual": return left <= right;
                case "op_GreaterThan": return left > right;
                case "op_GreaterThanOrEqual": return left >= right;
                default: throw new NotSupportedException(operatorName);
            }
        }

        public static object Coerce(object value, Type toType)
        {
            return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
        }
    }
}
