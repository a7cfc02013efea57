namespace Teacher.module.extensions
{
using System;
using System.Reflection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

[ContentProperty("Source")]
public class ImageResourceExtension : IMarkupExtension
{
	public string Source { get; set; }

	/// <summary>
	/// Loads an app image by its file name (e.g. "godrays.png"), as MAUI resolves the app's images.
	/// </summary>
	public object ProvideValue(IServiceProvider serviceProvider)
	{
		// A null Source yields no image instead of an exception.
		if (Source == null)
		{
			return null;
		}

		return ImageSource.FromFile(Source);
	}
}
}
