/*
 * Tell whether a value is present; the argument's static type picks the overload.
 */
namespace VelraTro.Security.Upstream.Abstractions.Extensions
{
    /// <exclude />
    public static class ValueExtensions
    {
        /// <exclude />
        public static bool HasVal(this object value)
        {
            return value != null;
        }

        /// <exclude />
        public static bool HasVal(this string value)
        {
            // Null, empty and whitespace-only strings all fail.
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
