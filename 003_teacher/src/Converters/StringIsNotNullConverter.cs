/*
 * Gives true for non-empty strings; null, empty or non-string values give false.
 */
using CommunityToolkit.Maui.Converters;

namespace teacher.Converters
{
    public class StringIsNotNullConverter : OneWayConverter
    {
        public override bool ConvertFrom(object value)
        {
            return !string.IsNullOrEmpty(value as string);
        }
    }
}
