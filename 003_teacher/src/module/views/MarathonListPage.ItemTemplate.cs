/*
 * Builds, in code, the visual tree for one marathon entry in the list. LoadDataTemplate creates a
 * set of binding descriptions and turns each into a Binding through ToBinding. It then nests a
 * frame holding two alternative blocks: a header row shown when isGameTabVisible is true, and a
 * detail block with date, note, info and help icons, name, item name and progress bar, shown when
 * it is false. Styles are looked up through FindStyle, which checks root's resources before the
 * application's. Taps are routed to three handlers on root.
 */
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    public partial class MarathonListPage : BaseContentPage
    {
        private sealed partial class MarathonItemTemplate
        {
            /// <summary>
            /// Returns the outer StackLayout as the root of one item's view. None of the bindings
            /// set a Source, so each resolves against the BindingContext the item view inherits,
            /// and every path names a property of that item object.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // The frame's TranslationX, Scale, Opacity and BorderColor come from item
                // properties, so changing those values on the item moves, resizes, fades or
                // recolours the card without rebuilding the view.
                BindingExtension layout_translationX_binding = new BindingExtension()
                {
                    Path = "TranslationX"
                };
                BindingExtension layout_scale_binding = new BindingExtension()
                {
                    Path = "Scale"
                };
                BindingExtension layout_opacity_binding = new BindingExtension()
                {
                    Path = "Opacity"
                };
                BindingExtension frame_border_color_binding = new BindingExtension()
                {
                    Path = "BorderColor"
                };
                BindingExtension layout_visible_binding = new BindingExtension()
                {
                    Path = "isGameTabVisible"
                };
                // Same path as the binding above but run through InvertedBoolConverter, so the
                // header block and the detail block get opposite visibility. When isGameTabVisible
                // is true only the header shows, and when it is false only the details show.
                BindingExtension layout_hidden_binding = new BindingExtension()
                {
                    Converter = new InvertedBoolConverter(),
                    Path = "isGameTabVisible",
                };
                BindingExtension label_text_binding = new BindingExtension()
                {
                    Path = "name"
                };
                // defaultTextSize is bound by five separate extensions, one per label. ToBinding
                // makes a new Binding from an extension on each call, and each label's FontSize
                // gets its own Binding object.
                BindingExtension label_priority_binding = new BindingExtension()
                {
                    Path = "defaultTextSize"
                };
                BindingExtension label_event_date_binding = new BindingExtension()
                {
                    Path = "event_date"
                };
                BindingExtension label_priority_binding2 = new BindingExtension()
                {
                    Path = "defaultTextSize"
                };
                BindingExtension label_note_get_from_status_binding = new BindingExtension()
                {
                    Path = "note_get_from_status"
                };
                BindingExtension label_priority_binding3 = new BindingExtension()
                {
                    Path = "defaultTextSize"
                };
                BindingExtension label_n_item_get_name_binding = new BindingExtension()
                {
                    Path = "n_item_get_name"
                };
                // IsNotNullOrEmptyConverter turns n_item_get_name into a bool for IsVisible, so
                // the item-name label collapses when that name is null or an empty string.
                BindingExtension is_not_null_or_empty_binding = new BindingExtension()
                {
                    Converter = new IsNotNullOrEmptyConverter(),
                    Path = "n_item_get_name",
                };
                BindingExtension label_priority_binding4 = new BindingExtension()
                {
                    Path = "defaultTextSize"
                };
                BindingExtension label_priority_binding5 = new BindingExtension()
                {
                    Path = "defaultTextSize"
                };
                BindingExtension progressBar_progress_binding = new BindingExtension()
                {
                    Path = "now_classes_present_percent"
                };

                // Outermost container whose 10/5 padding gives the gap between neighbouring cards.
                StackLayout contentView = new StackLayout()
                {
                    Padding = new Thickness(10, 5, 10, 5),
                    Margin = new Thickness(0),
                    Spacing = 0
                };

                StackLayout game = new StackLayout()
                {
                    StyleId = "game",
                    Padding = new Thickness(0),
                    Margin = new Thickness(0),
                    Spacing = 0
                };
                // The name scope is attached to contentView and "game" is registered in it, so a
                // name lookup started from this item's root finds its own header block.
                Xamarin.Forms.Internals.NameScope nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(contentView, nameScope);
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("game", game);

                // A style from FindStyle is applied first. The bindings below set the same
                // element's values directly, and a bound value takes precedence over a style
                // setter.
                Frame frame = new Frame()
                {
                    Style = FindStyle("ContainerStyle"),
                    Margin = new Thickness(0),
                    CornerRadius = 8,
                    Padding = new Thickness(10, 5)
                };
                frame.SetBinding(VisualElement.TranslationXProperty, ToBinding(layout_translationX_binding));
                frame.SetBinding(VisualElement.ScaleProperty, ToBinding(layout_scale_binding));
                frame.SetBinding(VisualElement.OpacityProperty, ToBinding(layout_opacity_binding));
                frame.SetBinding(Frame.BorderColorProperty, ToBinding(frame_border_color_binding));

                StackLayout frameLayout = new StackLayout()
                {
                    Padding = new Thickness(5),
                    Margin = new Thickness(0),
                    Spacing = 0
                };

                // The header block is visible only while isGameTabVisible is true.
                game.SetBinding(VisualElement.IsVisibleProperty, ToBinding(layout_visible_binding));
                TapGestureRecognizer gameTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // The header and the detail block both raise root.ItemClickHandler, so a tap on
                // the visible part of the card reaches the same handler whichever block is
                // showing.
                gameTap.Tapped += root.ItemClickHandler;
                game.GestureRecognizers.Add(gameTap);

                Grid gameGrid = new Grid()
                {
                    ColumnSpacing = 10,
                    RowSpacing = 5,
                    Padding = new Thickness(0, 0, 0, 0),
                    Margin = new Thickness(0),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition()
                        {
                            // Star widths share the width left after column spacing in a 1.2 : 0.8
                            // ratio, that is 60 % and 40 %. For example, 210 units of width minus
                            // 10 of spacing leaves 200, split into 120 and 80.
                            Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.2*")
                        },
                        new ColumnDefinition()
                        {
                            Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("0.8*")
                        }
                    }
                };

                // Fixed header text. No Grid.SetColumn call is made, so the label sits in column 0
                // by default and takes the wider share.
                Label gameLabel = new Label()
                {
                    Text = "競技日",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                    Padding = new Thickness(5),
                    Margin = new Thickness(0),
                    FontAttributes = (FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                    Style = FindStyle("XLargeLabelStyle")
                };
                // The bound defaultTextSize overrides any font size set by XLargeLabelStyle.
                gameLabel.SetBinding(Label.FontSizeProperty, ToBinding(label_priority_binding));
                gameGrid.Children.Add(gameLabel);
                game.Children.Add(gameGrid);
                frameLayout.Children.Add(game);

                StackLayout itemLayout = new StackLayout()
                {
                    Padding = new Thickness(0),
                    Margin = new Thickness(0),
                    Spacing = 5
                };
                // Bound through the inverted converter, so this block appears exactly when the
                // header block is hidden.
                itemLayout.SetBinding(VisualElement.IsVisibleProperty, ToBinding(layout_hidden_binding));
                TapGestureRecognizer itemTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                itemTap.Tapped += root.ItemClickHandler;
                itemLayout.GestureRecognizers.Add(itemTap);

                Grid itemGrid = new Grid()
                {
                    ColumnSpacing = 10,
                    RowSpacing = 5,
                    Padding = new Thickness(0, 0, 0, 0),
                    Margin = new Thickness(0),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition()
                        {
                            Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.2*")
                        },
                        new ColumnDefinition()
                        {
                            Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("0.8*")
                        }
                    }
                };

                // Column 0 stacks the event date above the status note.
                StackLayout dateLayout = new StackLayout();
                Grid.SetColumn(dateLayout, 0);

                Label eventDateLabel = new Label()
                {
                    Padding = new Thickness(0),
                    Margin = new Thickness(0),
                    FontAttributes = (FontAttributes)new FontAttributesConverter().ConvertFromInvariantString("Bold"),
                    Style = FindStyle("XLargeLabelStyle")
                };
                eventDateLabel.SetBinding(Label.TextProperty, ToBinding(label_event_date_binding));
                eventDateLabel.SetBinding(Label.FontSizeProperty, ToBinding(label_priority_binding2));
                dateLayout.Children.Add(eventDateLabel);

                // The negative top margin pulls the note 5 units up toward the date label above
                // it.
                Label noteLabel = new Label()
                {
                    Padding = new Thickness(0),
                    Margin = new Thickness(0, -5, 0, 0),
                    Style = FindStyle("NoteLabelStyle")
                };
                noteLabel.SetBinding(Label.TextProperty, ToBinding(label_note_get_from_status_binding));
                noteLabel.SetBinding(Label.FontSizeProperty, ToBinding(label_priority_binding3));
                dateLayout.Children.Add(noteLabel);
                itemGrid.Children.Add(dateLayout);

                // Column 1 holds the info and help icons, aligned to the right end and top. The
                // negative top and right padding pushes the icons slightly outward, toward the
                // card's corner.
                StackLayout iconLayout = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.End,
                    Margin = new Thickness(0),
                    Padding = new Thickness(0, -5, -5, 0),
                    Spacing = 5,
                    VerticalOptions = LayoutOptions.Start
                };
                Grid.SetColumn(iconLayout, 1);

                // The tap is attached to a padded StackLayout around the 18-unit icon rather than
                // to the image. With 5 units of padding on each side, the target grows to about 28
                // by 28.
                StackLayout infoLayout = new StackLayout()
                {
                    Padding = new Thickness(5)
                };
                TapGestureRecognizer infoTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // Info taps go to InfoClickHandler, separate from the item tap on the surrounding
                // block.
                infoTap.Tapped += root.InfoClickHandler;
                infoLayout.GestureRecognizers.Add(infoTap);

                Image infoImage = new Image()
                {
                    Style = FindStyle("IconImageStyle"),
                    Margin = new Thickness(0, 2, 0, 0),
                    Source = LoadImage("ImageResourceinfo"),
                    Opacity = 0.4,
                    HeightRequest = 18,
                    WidthRequest = 18,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start
                };
                infoLayout.Children.Add(infoImage);
                iconLayout.Children.Add(infoLayout);

                StackLayout helpLayout = new StackLayout()
                {
                    Padding = new Thickness(5)
                };
                TapGestureRecognizer helpTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // Help taps go to root.HelpClickHandler. The icon is 20 units square, slightly
                // larger than the info icon, and has no top margin.
                helpTap.Tapped += root.HelpClickHandler;
                helpLayout.GestureRecognizers.Add(helpTap);

                Image helpImage = new Image()
                {
                    Style = FindStyle("IconImageStyle"),
                    Margin = new Thickness(0),
                    Source = LoadImage("ImageResourceHelp"),
                    Opacity = 0.4,
                    HeightRequest = 20,
                    WidthRequest = 20,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start
                };
                helpLayout.Children.Add(helpImage);
                iconLayout.Children.Add(helpLayout);
                itemGrid.Children.Add(iconLayout);
                itemLayout.Children.Add(itemGrid);

                // Horizontal row with the entry name expanding from the start and the item name
                // pushed to the end.
                StackLayout nameLayout = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0, 10, 0, 0),
                    Spacing = 10,
                    Margin = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                Label nameLabel = new Label()
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start"),
                    Style = FindStyle("PriorityLabelStyle"),
                    VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Start")
                };
                nameLabel.SetBinding(Label.TextProperty, ToBinding(label_text_binding));
                nameLabel.SetBinding(Label.FontSizeProperty, ToBinding(label_priority_binding4));
                nameLayout.Children.Add(nameLabel);

                Label itemNameLabel = new Label()
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("End"),
                    Style = FindStyle("RateLabelStyle"),
                    VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center")
                };
                // Visibility and text both read n_item_get_name. The converted binding decides
                // whether the label takes space at all.
                itemNameLabel.SetBinding(VisualElement.IsVisibleProperty, ToBinding(is_not_null_or_empty_binding));
                itemNameLabel.SetBinding(Label.TextProperty, ToBinding(label_n_item_get_name_binding));
                itemNameLabel.SetBinding(Label.FontSizeProperty, ToBinding(label_priority_binding5));
                nameLayout.Children.Add(itemNameLabel);
                itemLayout.Children.Add(nameLayout);

                // ProgressBar treats Progress as a fraction from 0 to 1, so a bound value of 0.25
                // fills a quarter of the bar's width.
                ProgressBar progressBar = new ProgressBar()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 5,
                    Margin = new Thickness(0, 3, 0, 0),
                    Style = FindStyle("ProgressStyle")
                };
                progressBar.SetBinding(ProgressBar.ProgressProperty, ToBinding(progressBar_progress_binding));
                itemLayout.Children.Add(progressBar);
                frameLayout.Children.Add(itemLayout);

                // The frame's single Content is the stack holding both alternative blocks. Only
                // one of them is visible at a time, as set by the two visibility bindings.
                frame.Content = frameLayout;
                contentView.Children.Add(frame);
                return contentView;
            }

            /// <summary>
            /// Calls the markup extension directly with a null service provider and returns the
            /// Binding built from the extension's Path and Converter. Every call produces a
            /// separate Binding.
            /// </summary>
            private static BindingBase ToBinding(BindingExtension extension)
            {
                return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
            }

            /// <summary>
            /// Resolves an image through ImageResourceExtension with no service provider and casts
            /// the result to ImageSource.
            /// </summary>
            private static ImageSource LoadImage(string source)
            {
                ImageResourceExtension extension = new ImageResourceExtension() { Source = source };
                return (ImageSource)((IMarkupExtension)extension).ProvideValue(null);
            }

            /// <summary>
            /// Page-level resources win over application-level ones with the same key. If
            /// root.Resources is null or lacks the key, the application dictionary's indexer is
            /// used, and it throws when the key is absent there too. A non-Style value under the
            /// key fails the cast.
            /// </summary>
            private Style FindStyle(string key)
            {
                object value;
                if (root.Resources != null && root.Resources.TryGetValue(key, out value))
                {
                    return (Style)value;
                }
                return (Style)Application.Current.Resources[key];
            }
        }
    }
}
