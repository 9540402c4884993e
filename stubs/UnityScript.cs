// Stand-in for the two pieces of Unity's UnityScript runtime that src/ calls
// (Boo.Lang.Runtime.RuntimeServices and UnityScript.Lang.Array), which no registry serves here.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string left, string right) => left + right;

        /// <summary>
        /// The value converted to the type asked.
        /// </summary>
        public static object Coerce(object value, System.Type toType) =>
            value == null || toType.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, toType);
    }
}

namespace UnityScript.Lang
{
    /// <summary>
    /// UnityScript's array: made from a .NET array, indexed, with its length.
    /// </summary>
    public class Array
    {
        readonly System.Collections.ArrayList items = new System.Collections.ArrayList();

        public object this[int index] => items[index];

        public int length => items.Count;

        public static implicit operator Array(System.Array array)
        {
            var result = new Array();
            result.items.AddRange(array);
            return result;
        }
    }
}
