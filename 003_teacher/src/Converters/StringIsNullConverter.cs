using Xamarin.CommunityToolkit.Converters;

namespace teacher.Converters
{
    public class StringIsNullConverter : BaseNullableConverterOneWay<object, bool>
    {
        public override bool ConvertFrom(object value)
        {
            // Non-string values convert to true.
            return string.IsNullOrEmpty(value as string);
        }
    }
}
