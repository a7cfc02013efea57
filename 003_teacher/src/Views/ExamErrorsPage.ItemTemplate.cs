/*
 * Builds, in code, the view tree for one item of the exam-errors list: an outer padded grid
 * holding a styled card whose vertical stack has a header row, a question label and an image row.
 * Header and body elements bind to properties of the item's binding context, and some rows hide
 * themselves through converters when their bound value is empty. Styles come from FindStyle, which
 * searches parentValues before application resources. Column widths and text alignments are parsed
 * from strings with the Xamarin.Forms type converters.
 */
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using FFImageLoading.Forms;
using teacher.module.Views;
using static OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM;

namespace teacher.Views
{
	public partial class ExamErrorsPage : BaseContentPage
	{
		private sealed partial class ItemTemplateLoader
		{
			/// <summary>
			/// Each call returns a new element tree, so every list cell gets its own controls and
			/// its own tap recognizer.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var outerGrid = new Grid
				{
					Padding = new Thickness(0.0, 5.0, 0.0, 5.0),
					Margin = new Thickness(0.0),
					ColumnSpacing = 0.0,
					RowSpacing = 0.0
				};

				var card = new Frame
				{
					Margin = new Thickness(10.0, 0.0, 10.0, 0.0),
					Padding = new Thickness(10.0, 0.0, 10.0, 0.0)
				};
				// FindStyle may return null when no resource matches the key, which leaves the
				// frame unstyled.
				card.Style = FindStyle(tnvAvmMu24(-1439477296 >> 1 ^ -719737604));

				var content = new StackLayout
				{
					VerticalOptions = LayoutOptions.Start,
					Spacing = 0.0,
					Margin = new Thickness(0.0),
					Padding = new Thickness(0.0)
				};
				var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
				// Taps on the card's stack are routed to root's ListViewItemTapped, so item
				// selection goes through root and not through the list's own selection.
				tap.Tapped += root.ListViewItemTapped;
				content.GestureRecognizers.Add(tap);

				var headerGrid = new Grid
				{
					ColumnSpacing = 20.0,
					RowSpacing = 0.0,
					Padding = new Thickness(0.0, 10.0, 0.0, 0.0),
					Margin = new Thickness(0.0)
				};
				// Both header columns get their widths from strings parsed by ToGridLength.
				headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ToGridLength(tnvAvmMu24(1507815226 ^ 1507805526)) });
				headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ToGridLength(tnvAvmMu24(~1799399040 ^ -1799389427)) });

				var titleLabel = new Label
				{
					Margin = new Thickness(0.0),
					Padding = new Thickness(0.0),
					HorizontalTextAlignment = ToTextAlignment(tnvAvmMu24(~-1814353529 ^ 1814363760))
				};
				Grid.SetColumn(titleLabel, 0);
				titleLabel.SetBinding(Label.TextProperty, new Binding(tnvAvmMu24(1791437922 ^ 1791490836)));
				titleLabel.SetBinding(Label.FontSizeProperty, new Binding(tnvAvmMu24(1270245593 ^ 1270250487)));
				titleLabel.Style = FindStyle(tnvAvmMu24(unchecked(-(-379111380)) ^ 379110114));
				headerGrid.Children.Add(titleLabel);

				var stateLabel = new Label
				{
					Margin = new Thickness(5.0, 0.0, 5.0, 0.0),
					Padding = new Thickness(0.0),
					HorizontalTextAlignment = ToTextAlignment(tnvAvmMu24(1739921119 ^ 1739944841)),
					Text = tnvAvmMu24(878073134 ^ 878078380),
					VerticalTextAlignment = ToTextAlignment(tnvAvmMu24(85837917 ^ 85844053))
				};
				// The stateLabel and alternateStateLabel share column 1 and overlap, so each one's
				// visibility binding decides what that column shows.
				Grid.SetColumn(stateLabel, 1);
				stateLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(tnvAvmMu24(2041908123 ^ -340220945 ^ -1844616752)));
				stateLabel.SetBinding(Label.FontSizeProperty, new Binding(tnvAvmMu24(311271266 ^ 311266380)));
				stateLabel.Style = FindStyle(tnvAvmMu24(-908142245 ^ -908139821));
				headerGrid.Children.Add(stateLabel);

				var alternateStateLabel = new Label
				{
					Margin = new Thickness(5.0, 0.0, 5.0, 0.0),
					Padding = new Thickness(0.0),
					Text = tnvAvmMu24(-501205117 >> 1 ^ -250559555),
					HorizontalTextAlignment = ToTextAlignment(tnvAvmMu24(unchecked(-1599193057 + 1390095369) ^ -209122946)),
					VerticalTextAlignment = ToTextAlignment(tnvAvmMu24(1460709637 ^ 1460699405))
				};
				Grid.SetColumn(alternateStateLabel, 1);
				// InvertedBoolConverter makes this label visible only when its bound boolean is
				// false.
				alternateStateLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(tnvAvmMu24(1499549373 ^ 1499563801), converter: new InvertedBoolConverter()));
				alternateStateLabel.SetBinding(Label.FontSizeProperty, new Binding(tnvAvmMu24(209548339 << 1 ^ 419101512)));
				alternateStateLabel.Style = FindStyle(tnvAvmMu24(-29363529 << 3 ^ -234926796));
				headerGrid.Children.Add(alternateStateLabel);

				content.Children.Add(headerGrid);

				var questionLabel = new Label
				{
					Padding = new Thickness(0.0, 0.0, 0.0, 10.0),
					VerticalOptions = LayoutOptions.Center
				};
				// IsNullOrEmptyConverter shows this label only while its bound value is null or
				// empty.
				questionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(tnvAvmMu24(1861547290 ^ 1861493430), converter: new IsNullOrEmptyConverter()));
				Grid.SetColumn(questionLabel, 1);
				questionLabel.SetBinding(Label.TextProperty, new Binding(tnvAvmMu24(unchecked(-373610759 + 1043745750) ^ 670154443)));
				questionLabel.Style = FindStyle(tnvAvmMu24(281900178 ^ 1073561523 ^ 791694981));
				questionLabel.SetBinding(Label.FontSizeProperty, new Binding(tnvAvmMu24(-1537477130 ^ -1537480948)));
				content.Children.Add(questionLabel);

				var imageGrid = new Grid
				{
					ColumnSpacing = 10.0,
					RowSpacing = 0.0,
					Padding = new Thickness(0.0, 2.0, 0.0, 10.0),
					Margin = new Thickness(0.0)
				};
				// IsNotNullOrEmptyConverter hides the whole image row, the image and its caption
				// together, while the bound value is null or empty.
				imageGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding(tnvAvmMu24(-413230934 ^ -413249786), converter: new IsNotNullOrEmptyConverter()));
				imageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ToGridLength(tnvAvmMu24(unchecked(1761512821 + -895258072) ^ 866245105)) });
				imageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ToGridLength(tnvAvmMu24(-1199769139 ^ -1199821311)) });

				// The fixed 75 by 75 request with AspectFill crops the picture to fill a square
				// thumbnail.
				var image = new CachedImage
				{
					Aspect = Aspect.AspectFill,
					HeightRequest = 75.0,
					WidthRequest = 75.0,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				Grid.SetColumn(image, 0);
				image.SetBinding(CachedImage.SourceProperty, new Binding(tnvAvmMu24(1753948269 ^ 1754000307)));
				imageGrid.Children.Add(image);

				var imageLabel = new Label
				{
					Padding = new Thickness(0.0),
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetColumn(imageLabel, 1);
				imageLabel.SetBinding(Label.TextProperty, new Binding(tnvAvmMu24(1654541523 ^ 1654554839)));
				imageLabel.Style = FindStyle(tnvAvmMu24(-1537477130 ^ -1537478574));
				imageLabel.SetBinding(Label.FontSizeProperty, new Binding(tnvAvmMu24(480962816 ^ 480967674)));
				imageGrid.Children.Add(imageLabel);

				content.Children.Add(imageGrid);
				card.Content = content;
				outerGrid.Children.Add(card);
				return outerGrid;
			}

			/// <summary>
			/// Returns the Style stored under key, or null when none is found.
			/// </summary>
			private Style FindStyle(string key)
			{
				if (parentValues != null)
				{
					// parentValues is searched in its own order, and the first VisualElement whose
					// Resources holds the key decides the result.
					foreach (object parent in parentValues)
					{
						if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
						{
							// A match ends the search even if the resource is not a Style; the
							// cast then yields null and no further parent or application resources
							// are checked.
							return value as Style;
						}
					}
				}
				// Application-level resources are checked only after no parent element matched.
				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appValue))
				{
					return appValue as Style;
				}
				return null;
			}

			private static GridLength ToGridLength(string value)
			{
				// Accepts the usual grid length text, for example "Auto", "*", or "2*", where "2*"
				// gives a star length of 2.
				return (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value);
			}

			private static TextAlignment ToTextAlignment(string value)
			{
				// Parses alignment names such as "Start", "Center" or "End" into a TextAlignment
				// value.
				return (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(value);
			}
		}
	}
}
