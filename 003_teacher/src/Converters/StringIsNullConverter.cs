/*
 * True for null, empty or non-string values, because the as cast turns non-strings into null.
 */
using CommunityToolkit.Maui.Converters;

namespace teacher.Converters
{
    public class StringIsNullConverter : OneWayConverter
    {
        public override bool ConvertFrom(object value)
        {
            return string.IsNullOrEmpty(value as string);
        }
    }
}
