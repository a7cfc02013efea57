/*
 * Builds, in code, the scrollable view for one exam question: a card holding an optional picture,
 * the question text, a wrong-answer notice, a hint, the list of answer choices and a submit
 * button. Every element takes its content and visibility from bindings by property name, so the
 * view shows nothing useful until it has a binding context with those properties. Taps on the
 * picture go to OnImageTapped and taps on the button to OnSubmitTapped. Each answer row is built
 * by CreateAnswerView.
 */
namespace teacher.Views {
	using System;
	using System.Collections.Generic;
	using Acr.UserDialogs;
	using FFImageLoading.Forms;
	using Newtonsoft.Json;
	using Rg.Plugins.Popup.Services;
	using Xamarin.CommunityToolkit.Converters;
	using Xamarin.CommunityToolkit.Helpers;
	using Xamarin.Essentials;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using Xamarin.Forms.Xaml.Diagnostics;
	using teacher.Views.Components;
	using teacher.Views.Model;
	using teacher.module.Home.Dialog;
	using teacher.model.Request;
	using teacher.model.Response;
	using teacher.module.events;
	using teacher.module.service;
	using teacher.module.Views;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExamPage : BaseContentPage {

		/// <summary>
		/// Loads the XAML-compiled part of the page; the question view below is built separately,
		/// by calling CreateQuestionView.
		/// </summary>
		public ExamPage() {
			InitializeComponent();
		}

		/// <summary>
		/// Reads a style from the application-wide resource dictionary; a missing key makes the
		/// indexer throw, and a resource that is not a Style fails the cast.
		/// </summary>
		private static Style FindStyle(string key) {
			return (Style)Application.Current.Resources[key];
		}

		/// <summary>
		/// Nests root, then scroll, then content, then card, then cardContent, and returns root. No
		/// binding context is set here, so every binding path resolves against the context the
		/// returned view inherits.
		/// </summary>
		private View CreateQuestionView() {
			var root = new StackLayout {
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};

			var scroll = new ScrollView {
				VerticalScrollBarVisibility = ScrollBarVisibility.Always,
				Padding = new Thickness(0, 10),
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};

			// Start instead of FillAndExpand lets this stack take the height of its children, so
			// the scroll view can scroll when they are taller than the screen.
			var content = new StackLayout {
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};

			var card = new Frame {
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Style = FindStyle("CardFrameStyle"),
				Margin = new Thickness(10, 0, 10, 10),
				Padding = new Thickness(10, 10, 10, 10)
			};

			var cardContent = new StackLayout {
				Padding = new Thickness(0),
				Margin = new Thickness(0),
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			// Question picture
			var imageHolder = new StackLayout {
				Padding = new Thickness(0),
				Margin = new Thickness(0)
			};
			// Hiding the holder when HasImage is false removes the picture's space entirely
			// instead of leaving an empty gap.
			imageHolder.SetBinding(VisualElement.IsVisibleProperty, "HasImage");

			var image = new CachedImage {
				Aspect = Aspect.AspectFit,
				Margin = new Thickness(0, 0, 0, 0)
			};
			image.SetBinding(CachedImage.SourceProperty, "ImageSource");
			// AspectFit scales the picture to fit within the bound ImageHeight without cropping or
			// distortion.
			image.SetBinding(VisualElement.HeightRequestProperty, "ImageHeight");
			var imageTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			imageTap.Tapped += OnImageTapped;
			image.GestureRecognizers.Add(imageTap);
			imageHolder.Children.Add(image);
			cardContent.Children.Add(imageHolder);

			// Question text
			var questionLabel = new Label {
				Style = FindStyle("QuestionLabelStyle"),
				FontAttributes = FontAttributes.Bold,
				Margin = new Thickness(0, 0, 0, 0)
			};
			questionLabel.SetBinding(Label.TextProperty, "Question");
			questionLabel.SetBinding(Label.FontSizeProperty, "FontSize");
			cardContent.Children.Add(questionLabel);

			// Result notice
			var resultHolder = new StackLayout {
				Spacing = 0,
				Padding = new Thickness(0),
				Margin = new Thickness(0)
			};
			// The holder appears once IsAnswered is true, but its label is shown only when
			// IsCorrect is false. After a correct answer the holder is visible but empty, so the
			// notice only ever reports a wrong answer.
			resultHolder.SetBinding(VisualElement.IsVisibleProperty, "IsAnswered");

			var resultLabel = new Label {
				Style = FindStyle("ResultLabelStyle"),
				Text = "Incorrect answer",
				HorizontalTextAlignment = TextAlignment.Center,
				Padding = new Thickness(0, 10, 0, 0),
				Margin = new Thickness(0)
			};
			resultLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCorrect", converter: new InvertedBoolConverter()));
			resultLabel.SetBinding(Label.FontSizeProperty, "FontSize");
			resultHolder.Children.Add(resultLabel);
			cardContent.Children.Add(resultHolder);

			// Hint
			var hintLabel = new Label {
				Style = FindStyle("HintLabelStyle"),
				Text = "Choose one answer",
				HorizontalTextAlignment = TextAlignment.Center,
				Padding = new Thickness(0, 5, 0, 0)
			};
			hintLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowHint");
			hintLabel.SetBinding(Label.FontSizeProperty, "FontSize");
			cardContent.Children.Add(hintLabel);

			// Answer choices
			var answerList = new StackLayout {
				Orientation = StackOrientation.Vertical,
				Spacing = 3,
				Padding = new Thickness(0, 5, 0, 0),
				Margin = new Thickness(0)
			};
			answerList.SetBinding(BindableLayout.ItemsSourceProperty, "Answers");
			// Each item in Answers gets its own view from CreateAnswerView, with that item as the
			// view's binding context.
			BindableLayout.SetItemTemplate(answerList, new DataTemplate(CreateAnswerView));
			cardContent.Children.Add(answerList);

			// Action button
			var shadow = new OnPlatform<bool>();
			shadow.Platforms.Add(new On { Platform = new List<string> { Device.Android }, Value = false });
			shadow.Platforms.Add(new On { Platform = new List<string> { Device.iOS }, Value = true });

			var actionFrame = new Frame {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				CornerRadius = 4,
				Margin = new Thickness(0),
				Padding = new Thickness(15),
				Style = FindStyle("ButtonFrameStyle"),
				HasShadow = shadow
			};
			// The tap recognizer sits on the frame, not the label, so the whole padded frame acts
			// as the button; it is hidden while CanSubmit is false.
			actionFrame.SetBinding(VisualElement.IsVisibleProperty, "CanSubmit");
			var actionTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			actionTap.Tapped += OnSubmitTapped;
			actionFrame.GestureRecognizers.Add(actionTap);

			var actionLabel = new Label {
				Text = "Submit",
				VerticalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(0),
				Padding = new Thickness(0),
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				Style = FindStyle("ButtonLabelStyle")
			};
			actionFrame.Content = actionLabel;
			cardContent.Children.Add(actionFrame);

			card.Content = cardContent;
			content.Children.Add(card);
			// Adds 140 units of empty space below the card, so the card's bottom can be scrolled
			// up past the lower edge of the screen.
			content.Children.Add(new StackLayout { HeightRequest = 140 });
			scroll.Content = content;
			root.Children.Add(scroll);
			return root;
		}
	}
}
