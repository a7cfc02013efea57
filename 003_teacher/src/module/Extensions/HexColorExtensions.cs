/*
 * Formats a colour as uppercase "#RRGGBB", scaling each channel from 0–1 to 0–255; alpha is
 * dropped.
 */
namespace teacher.module.Extensions
{
    public static class HexColorExtensions
    {
        public static string ToHex(this Color c)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}",
                (byte)(c.Red * 255),
                (byte)(c.Green * 255),
                (byte)(c.Blue * 255));
        }
    }
}
