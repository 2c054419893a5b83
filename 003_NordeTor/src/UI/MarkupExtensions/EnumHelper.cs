/*
 * Extension methods that convert ints and names to enum values, and names to their int value.
 */
namespace NordeTor.UI.MarkupExtensions
{
    public static class EnumHelper
    {
        public static TEnum ToEnum<TEnum>(this int val)
        {
            // Enum.ToObject does not check the value, so an undefined number becomes an unnamed
            // enum value.
            return (TEnum)Enum.ToObject(typeof(TEnum), val);
        }

        public static TEnum ToEnum<TEnum>(this string val)
        {
            return (TEnum)Enum.Parse(typeof(TEnum), val);
        }

        public static int ToInt<TEnum>(this string val)
        {
            return (int)Enum.Parse(typeof(TEnum), val);
        }
    }
}
