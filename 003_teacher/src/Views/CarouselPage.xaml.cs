/*
 * Shows a list of questions as a swipeable carousel with a numbered strip of buttons along the
 * bottom. Each of the three constructors fills `list` from a different source: plain question
 * items, finished exam answers, or a saved marathon. Each then binds the page to itself and opens
 * a starting question. When the current carousel item changes, the handler updates the title, the
 * scale and the bottom strip, and may save the last question in Prefs. findNextTry picks the next
 * question to show, judging progress either by answers marked on this page or by try counts stored
 * in Prefs. A marathon's state is written back to the stored marathon list when the page
 * disappears or the app sleeps.
 */
using FFImageLoading.Forms;
using Plugin.InAppBilling;
using Plugin.DeviceInfo;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using teacher.module.Extensions;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Views;
using teacher.Services;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CarouselPage : module.Views.BaseContentPage
	{
		/// <summary>
		/// One entry per question, in display order; the indexes into this collection are the
		/// positions that ScrollTo and findNextTry work with.
		/// </summary>
		public ObservableCollection<CarouselItem> list { get; set; } = new ObservableCollection<CarouselItem>();

		/// <summary>
		/// When set, findNextTry moves on to the following item even after every question has been
		/// tried at least once.
		/// </summary>
		private bool autoFindNextTry;
		private bool showNextButton_;
		/// <summary>
		/// The button text is refreshed only when the value changes, and before the new value is
		/// stored. updateNextButtonText reads currentItem, so this flag must not change while
		/// currentItem is still null.
		/// </summary>
		public bool showNextButton
		{
			get { return showNextButton_; }
			set
			{
				if (showNextButton_ != value)
					updateNextButtonText();

				showNextButton_ = value;
				OnPropertyChanged(nameof(showNextButton));
			}
		}

		private string continueButtonText_;
		public string continueButtonText { 
			get { return continueButtonText_; }
			set
			{
				continueButtonText_ = value;
				OnPropertyChanged(nameof(continueButtonText));
			}
		}
		private string bottomString_;
		public string bottomString
		{
			get { return bottomString_; }
			set
			{
				bottomString_ = value;
				OnPropertyChanged(nameof(bottomString));
			}
		}

		/// <summary>
		/// Set by CarouselView_CurrentItemChanged and null until the carousel first reports an
		/// item.
		/// </summary>
		CarouselItem currentItem;

		/// <summary>
		/// When true, progress is judged by the answers marked on this page. When false, it is
		/// judged by the try and done counts in Prefs.
		/// </summary>
		bool localProgressMode;

		/// <summary>
		/// Non-null only when the page is built from a marathon; it is then written back to the
		/// stored marathon list.
		/// </summary>
		Marathon marathon;

		public CarouselPage(List<QuestionItem> input, string title = null, int selectedIndex = -1, bool localProgressMode = false)
		{
			this.localProgressMode = localProgressMode;
			InitializeComponent();

			if (title != null)
				Title = title;

			loadQuestions(input);

			BindingContext = this;

			// A selectedIndex of -1 or one outside the input opens the first question instead.
			if (selectedIndex > -1 && selectedIndex < input.Count)
				ScrollTo(selectedIndex, true);
			else
				openFirst();
		}

		/// <summary>
		/// Rebuilds exam results so that each item keeps the answers the user marked and their
		/// colors.
		/// </summary>
		public CarouselPage(List<ExamPage.ExamCarouselItem> input, string title, int selectedIndex)
		{
			InitializeComponent();

			if (title != null)
				Title = title;

			list.Clear();

			int i = 1;
			foreach (ExamPage.ExamCarouselItem x in input)
			{
				CarouselItem item = new CarouselItem(this)
				{
					number = i,
					dataItem = x.dataItem,
					color = nameof(module.Styles.Assets.BgLightColor).GetColor(),
					sortedRightAnswers = new List<int>(x.sortedRightAnswers),
					hasComment = x.hasComment,
					isSpecial = x.isSpecial,
					hasImage = x.hasImage,
					isFavorite = Prefs.GetItemFavorite(x.dataItem),
					hasMultipleAnswers = x.sortedRightAnswers.Count > 1,
					bottomString = $"{i}/{input.Count}"
				};

				foreach (ExamPage.ExamCarouselItemAnswer ans in x.answers)
					item.answers.Add(new CarouselItemAnswer(item, this)
					{
						color = ((!ans.isRight || (ans.isRight && ans.marked)) ? ans.color : nameof(module.Styles.Assets.BgLightColor).GetColor()),
						text = ans.text,
						marked = ans.marked,
						borderColor = ((ans.isRight && !ans.marked && Prefs.showRightAnswerInExamErrors) ? nameof(module.Styles.Assets.DangerColor).GetColor() : ans.color)
					});

				list.Add(item);

				i++;
			}

			// Set after the items are built so that updateAnswerColors colors each item from its
			// marked answers rather than from the Prefs try counts.
			localProgressMode = true;

			updateAnswerColors();

			BindingContext = this;

			if (selectedIndex > -1 && selectedIndex < list.Count)
				ScrollTo(selectedIndex, true);
			else
				openFirst();
		}

		public CarouselPage(List<QuestionItem> input, Marathon marathon, int selectedIndex = -1)
		{
			InitializeComponent();

			this.marathon = marathon;

			SettingDefaults[] _settings = DependencyService.Get<MockDataStore>().config.items;

			try
			{
				// If building any item throws, the assignment never completes and list stays the
				// empty collection from the field initializer.
				list = new ObservableCollection<CarouselItem>(input.Select(q =>
				{
					CarouselItem item = new CarouselItem(this)
					{
						marathonQuestion = marathon.questions.FirstOrDefault(x => x.id == q.id),
						dataItem = q,
						sortedRightAnswers = new List<int>(q.rightAnswers),
						errors = Prefs.GetItemErrors(q),
						hasImage = q.image?.Length > 0,
						hasComment = q.comment?.Length > 0,
						isSpecial = q.special,
						hasMultipleAnswers = q.rightAnswers.Count > 1,
						isFavorite = Prefs.GetItemFavorite(q)
					};

					int i = 0;
					foreach (string x in q.answers)
					{
						CarouselItemAnswer ans = new CarouselItemAnswer(item, this)
						{
							text = x,
							marked = item.marathonQuestion.answers.Contains((byte)i),
							isRight = item.sortedRightAnswers.Contains(i)
						};
						// A marked wrong answer gets DangerColor and a marked right answer gets
						// SuccessColor. An unmarked answer gets the light background. The border
						// always matches the fill.
						if (ans.marked)
							if (!ans.isRight)
							{
								ans.color = nameof(module.Styles.Assets.DangerColor).GetColor();
								ans.borderColor = ans.color;
							}
							else
							{
								ans.color = nameof(module.Styles.Assets.SuccessColor).GetColor();
								ans.borderColor = ans.color;
							}
						else
						{
							ans.color = nameof(module.Styles.Assets.BgLightColor).GetColor();
							ans.borderColor = ans.color;
						}
						item.answers.Add(ans);
						i++;
					}

					// Each answer object keeps its marked and isRight flags while it moves.
					// Afterwards sortedRightAnswers is rebuilt from the new positions. For
					// example, a right answer moved from index 0 to index 2 gives
					// sortedRightAnswers = [2].
					if (!item.dataItem.disableRandom && Prefs.randomizeAnswers)
					{
						Random random = new Random();

						for (int z = 0; z < item.answers.Count; z++)
						{
							int zIndex = random.Next(item.answers.Count);
							if (zIndex != z)
							{
								CarouselItemAnswer tempItem = item.answers[z];
								item.answers[z] = item.answers[zIndex];
								item.answers[zIndex] = tempItem;

								item.answers = item.answers;
							}
						}
						item.sortedRightAnswers.Clear();
						for (i = 0; i < item.answers.Count; i++)
						{
							if (item.answers[i].isRight)
								item.sortedRightAnswers.Add(i);
						}
					}

					return item;
				}));

				// Numbers start at 1 and are assigned after shuffling and list construction.
				int index = 1;
				list.ToList().ForEach(x => x.number = index++);

				OnPropertyChanged();
			}
			catch (Exception)
			{
			}

			localProgressMode = true;

			updateAnswerColors();

			BindingContext = this;

			// With no index given, the page resumes at the first question that has no stored
			// marathon answers. If every question has answers, no scroll happens.
			if (selectedIndex == -1)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i].marathonQuestion.answers.Count == 0)
					{
						selectedIndex = i;
						break;
					}
				}
			}

			if (selectedIndex > -1 && selectedIndex < list.Count)
				ScrollTo(selectedIndex, true);

			// The flag is set before the tips are shown, so they appear only once.
			if (!Prefs.carouselTipsShown)
			{
				Prefs.carouselTipsShown = true;
				MessagePage.Show("CAROUSEL_TIPS_TITLE", "CAROUSEL_TIPS_DESC", "Ok", true, 450);
			}
		}

		/// <summary>
		/// Returns whether a next question exists. With checkOnly set, it only reports and does not
		/// scroll. With autoFindNext on, it searches forward from the current item and then wraps
		/// to the first match in the list, which can be the current item itself. For example, with
		/// five items, the current item at index 3 and only index 1 unanswered, the search finds
		/// nothing at index 4 and scrolls to index 1.
		/// </summary>
		bool findNextTry(CarouselItem item, bool checkOnly = false)
		{
			if (localProgressMode)
			{
				if (!Prefs.autoFindNext)
				{
					int nextIndex = list.IndexOf(item) + 1;
					if (nextIndex < list.Count)
					{
						if (!checkOnly)
							ScrollTo(nextIndex);
						return true;
					}
					return false;
				}

				CarouselItem firstUnanswered = list.FirstOrDefault(x => !x.answers.Exists(y => y.marked));

				if (firstUnanswered != null)
				{
					bool found = false;

					for (int i = list.IndexOf(item) + 1; i < list.Count; i++)
					{
						if (!list[i].answers.Exists(x => x.marked))
						{
							if (!checkOnly)
								ScrollTo(i);
							found = true;
							break;
						}
					}

					if (!found && !checkOnly)
						ScrollTo(list.IndexOf(firstUnanswered));

					return true;
				}
				return false;
			}

			if (!Prefs.autoFindNext)
			{
				int nextIndex = list.IndexOf(item) + 1;
				if (nextIndex < list.Count)
				{
					if (!checkOnly)
						ScrollTo(nextIndex);
					return true;
				}
				return false;
			}

			// Outside local progress mode, "untried" means Prefs has zero tries recorded for the
			// question.
			CarouselItem firstUntried = list.FirstOrDefault(x => Prefs.GetItemTries(x.dataItem) == 0);

			if (firstUntried != null)
			{
				bool found = false;

				for (int i = list.IndexOf(item) + 1; i < list.Count; i++)
				{
					if (Prefs.GetItemTries(list[i].dataItem) == 0)
					{
						if (!checkOnly)
							ScrollTo(i);
						found = true;
						break;
					}
				}

				if (!found && !checkOnly)
					ScrollTo(list.IndexOf(firstUntried));

				return true;
			}

			// Reached only when every question has been tried.
			if (autoFindNextTry)
			{
				int nextIndex = list.IndexOf(item) + 1;
				if (nextIndex < list.Count)
				{
					if (!checkOnly)
						ScrollTo(nextIndex);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The carousel animates only for a move of one position; longer jumps happen without
		/// animation. justBottomButtons moves only the strip, for callers where the carousel is
		/// already in place.
		/// </summary>
		public async void ScrollTo(int index, bool initial = false, bool justBottomButtons = false)
		{
			if (!justBottomButtons)
			{
				int diff = Math.Abs(carouselView.Position - index);
				carouselView.Position = index;
				carouselView.ScrollTo(index, position: ScrollToPosition.Center, animate: (diff <= 1));
			}

			// Each await returns control to the caller, so during construction the strip scroll
			// runs only after the constructor has finished.
			if (initial)
			{
				await Task.Yield();
				await Task.Yield();
			}

			// Puts the target about five buttons from the left edge, using the average button
			// width. For example, a 2000-wide strip with 40 items gives 50 per item, and index 12
			// scrolls to 50 × 7 = 350. Indexes below 5 clamp to 0.
			if (scroll.Content.Width > scroll.Width)
			{
				await scroll.ScrollToAsync(Math.Max(0, ((scroll.ContentSize.Width / (float)list.Count) * (index - 5f))), 0, animated: true);
			}
		}

		void CarouselView_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
		{
			object item = e.CurrentItem;
			if (item == null)
				return;

			try
			{
				// On Android, the scroll view of the newly shown question is reset to the top. Any
				// failure here is ignored so that the rest of the handler still runs.
				if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
				{
					List<Xamarin.Forms.View> views = (sender as CarouselView).VisibleViews.ToList();
					var view = views.SingleOrDefault(x => x.BindingContext == item);
					if (view != null && (e.CurrentItem as CarouselItem).firstOpenned)
					{
						(e.CurrentItem as CarouselItem).firstOpenned = false;
						(view as ScrollView).ScrollToAsync(0, 0, false);
					}
					else if (views.Count > 0)
					{
						view = views.First();
						(view as ScrollView).ScrollToAsync(0, 0, false);
					}
				}
			}
			catch
			{
			}

			// The last question is saved for the first constructor when it is not in local
			// progress mode, and for marathons. Exam results do not save it.
			if (!localProgressMode || (marathon != null))
			{
				Prefs.lastQuestionId = (e.CurrentItem as CarouselItem).dataItem.id;
				Prefs.lastMarathonId = (marathon != null ? marathon.dateCreated : -1);
			}

			showNextButton = false;

			currentItem = e.CurrentItem as CarouselItem;

			Title = currentItem.dataItem.categoryWithType;

			// Enlarges only the current item and resets any other item that is still enlarged.
			list.ToList().ForEach(x =>
			{
				if (x != e.CurrentItem && x.scale > 1f)
					x.scale = 1f;
				else if (x == e.CurrentItem && x.scale < 1.2f)
					x.scale = 1.2f;
			});

			ScrollTo(list.IndexOf(currentItem), false, true);
		}

		/// <summary>
		/// Handlers are added here and removed in OnDisappearing, so repeated appearances do not
		/// stack handlers.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			App.OnVolumeClick += VolumeClick;
			App.OnAppSleep += OnAppSleep;
		}

		/// <summary>
		/// Expects the stored list to hold a marathon with the same dateCreated. If none does,
		/// IndexOf gives -1 and the indexer throws.
		/// </summary>
		void OnAppSleep()
		{
			if (marathon != null)
			{
				MarathonList _marathons = Prefs.GetMarathonList();

				Marathon item = _marathons.list.FirstOrDefault(x => x.dateCreated == marathon.dateCreated);
				int index = _marathons.list.IndexOf(item);
				_marathons.list[index] = marathon;

				Prefs.SetMarathonList(_marathons);
			}
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();

			if (marathon != null)
			{
				MarathonList _marathons = Prefs.GetMarathonList();

				Marathon item = _marathons.list.FirstOrDefault(x => x.dateCreated == marathon.dateCreated);
				int index = _marathons.list.IndexOf(item);
				_marathons.list[index] = marathon;

				Prefs.SetMarathonList(_marathons);
			}

			App.OnVolumeClick -= VolumeClick;
			App.OnAppSleep -= OnAppSleep;
		}

		/// <summary>
		/// Volume up moves forward and volume down moves back, within the list bounds. If
		/// currentItem is null, IndexOf gives -1, so volume up goes to index 0.
		/// </summary>
		void VolumeClick(bool up)
		{
			if (up)
			{
				CarouselItem item = currentItem;
				int index = list.IndexOf(item) + 1;
				if (index < list.Count)
					ScrollTo(index);
			}
			else
			{
				CarouselItem item = currentItem;
				int index = list.IndexOf(item) - 1;
				if (index >= 0)
					ScrollTo(index);
			}
		}

		/// <summary>
		/// A multi-answer question that is not yet confirmed shows CHECK. Otherwise the text
		/// depends on whether findNextTry, in check-only mode, finds another question.
		/// </summary>
		void updateNextButtonText()
		{
			if (currentItem.hasMultipleAnswers && !currentItem.confirmed)
			{
				ContinueButton.SetDynamicResource(StyleProperty, "ButtonSuccess");
				continueButtonText = "CHECK";
			}
			else
			{
				ContinueButton.SetDynamicResource(StyleProperty, "ButtonDefault");
				if (findNextTry(currentItem, true))
					continueButtonText = "NEXT_TRY";
				else
					continueButtonText = "NEXT_TRY_COMPLETE";
			}
		}

		/// <summary>
		/// Adds the Y offsets while walking up the parents until rootLayout is the parent, which
		/// gives the position relative to rootLayout. For example, Y 10 inside a parent at Y 40
		/// that sits directly under the root gives 50. rootLayout must be an ancestor, and every
		/// layout in between must be a Layout.
		/// </summary>
		double GetReversePosition(Layout layout, Layout rootLayout)
		{
			double totalValue = layout.Y;
			Layout currentLayout = layout;
			while (rootLayout != currentLayout.Parent)
			{
				currentLayout = currentLayout.Parent as Layout;
				totalValue += currentLayout.Y;
			}
			return totalValue;
		}

		void BugReportButton_Clicked(object sender, EventArgs e)
		{
			CarouselItem item = (CarouselItem)((BindableObject)sender).BindingContext;
			Navigation.PushModalAsync(new BugReport(item.dataItem));
		}

		void ImageView_Tapped(object sender, EventArgs e)
		{
			CarouselItem item = (CarouselItem)((BindableObject)sender).BindingContext;
			Navigation.PushAsync(new ImagePage(item.dataItem.getImage));
		}

		/// <summary>
		/// Each bottom button's BindingContext is its CarouselItem, so its index in list is the
		/// carousel position.
		/// </summary>
		void BottomItem_Tapped(object sender, EventArgs e)
		{
			CarouselItem item = (CarouselItem)((BindableObject)sender).BindingContext;
			if (item == null)
				return;

			int index = list.IndexOf(item);
			if (index >= 0 && index < list.Count)
				ScrollTo(index);
		}

		/// <summary>
		/// When a question has marked answers, it counts as correct only if every right index is
		/// marked; extra wrong marks are ignored. For example, right answers [0,2] with answers 0,
		/// 1 and 2 marked gives SuccessColor.
		/// </summary>
		void updateAnswerColors()
		{
			foreach (CarouselItem item in list)
			{
				if (!localProgressMode)
				{
					// Outside local mode, a question that has been tried is shown red if its done
					// count is zero and green otherwise.
					if (Prefs.GetItemTries(item.dataItem) > 0)
						item.color = (Prefs.GetItemDone(item.dataItem) == 0) ? nameof(module.Styles.Assets.DangerColor).GetColor() : nameof(module.Styles.Assets.SuccessColor).GetColor();
					else
						item.color = nameof(module.Styles.Assets.BgLightColor).GetColor();
				}
				else if (item.answers.Exists(x => x.marked))
				{
					if (item.sortedRightAnswers.All(index => item.answers[index].marked))
						item.color = nameof(module.Styles.Assets.SuccessColor).GetColor();
					else
						item.color = nameof(module.Styles.Assets.DangerColor).GetColor();
				}
				else
				{
					item.color = nameof(module.Styles.Assets.BgLightColor).GetColor();
				}
			}
		}
	}
}
