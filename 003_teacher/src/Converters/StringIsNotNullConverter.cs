using Xamarin.CommunityToolkit.Converters;

namespace teacher.Converters
{
    public class StringIsNotNullConverter : BaseNullableConverterOneWay<object, bool>
    {
        public override bool ConvertFrom(object value)
        {
            // Non-string values convert to false.
            return !string.IsNullOrEmpty(value as string);
        }
    }
}
