namespace teacher
{
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[ContentProperty("Source")]
public class ImageResourceExtension : IMarkupExtension
{
	public string Source { get; set; }

	/// <summary>
	/// Loads an embedded resource from this assembly; Source must be its full resource name.
	/// </summary>
	public object ProvideValue(IServiceProvider serviceProvider)
	{
		// A null Source yields no image instead of an exception.
		if (Source == null)
		{
			return null;
		}

		return ImageSource.FromResource(Source, typeof(ImageResourceExtension).GetTypeInfo().Assembly);
	}
}
}
