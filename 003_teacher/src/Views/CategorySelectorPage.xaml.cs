using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Essentials;
using teacher.Services;
using teacher.module.Services;
using teacher.module.Models;
using System.Linq;
using teacher.module.Views;

namespace teacher.Views {
	/* страница выбора категорий вопросов, начального экрана приложения */
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CategorySelectorPage : BaseContentPage {
		#region property
		private bool m_showFilterHint;
		private bool m_hasFilter;

		public bool showFilterHint {
			get { return m_showFilterHint; }
			set {
				m_showFilterHint = value;
				OnPropertyChanged();
			}
		}
		public bool hasFilter {
			get { return m_hasFilter; }
			set {
				m_hasFilter = value;
				OnPropertyChanged();
			}
		}

		public ObservableCollection<CategorySelectorPage.Item> menuItems { get; set; }
		private QuestionTypeMask lastSelectedMask = QuestionTypeMask.None;
		#endregion

		#region init
		/* конструктор страницы */
		public CategorySelectorPage(bool autoScrollOnlyOneCategory = true) {
			InitializeComponent();
			NavigationPage.SetBackButtonTitle (this, "");
			menuItems = new ObservableCollection<Item>();
			formMenu();
			// Увеличиваем кол-во запусков приложения, чтобы напомнить об оценке приложения
			ReviewRater.incLaunchesCount();

			showFilterHint = false;
			MockDataStore dataStore = DependencyService.Get<MockDataStore>();
			// The hint's filter line shows only when more than one section is configured.
			hasFilter = dataStore.config.cfg.itemTypes.Count > 1;
			// если выбрана только одна категория, то не выводим заголовки категорий и сразу переходим к следующему окну - темам
			if (autoScrollOnlyOneCategory && dataStore.config.cfg.itemTypes.Count == 1) { // если выбрана только одна категория и не указано запрещать автопереход
				// Only one configured section: the page replaces itself in the navigation stack
				// with that section's next page, so Back skips this list. BindingContext is not
				// set on this path.
				Navigate(menuItems[0], true);
			} else {
				BindingContext = this;
			}
		}

		/* формируем список элементов меню */
		private void formMenu() {
			// Clearing first lets a rebuild after a selection change start from an empty list.
			menuItems.Clear();
			DependencyService.Get<MockDataStore>().config.cfg.itemTypes.ForEach(x => {
				if (!Prefs.GetCategorySelected((QuestionTypeMask)x.mask)) return;
				Item item = new Item(this) {
					title = x.title,
					mask = (QuestionTypeMask)x.mask,
					desc = x.desc
				};
				tapItem.Tapped += itemChosen;
			    menuItems.Add(item);
			});

			// добавляем пустую категорию в самый конец для того, чтобы был отступ между последним и AdMob
			var lastItem = new Item(this) {
				isLast = true, // последний элемент
				title = "",
				mask = QuestionTypeMask.None,
				desc = ""
			};
			menuItems.Add(lastItem);
		}

		/* действия на отображение страницы выбора категории */
		protected override void OnAppearing() {
			base.OnAppearing();

			//обновляем список категорий при возвращении на страницу
			MockDataStore dataStore = DependencyService.Get<MockDataStore>();
			// True only if every configured section is selected; an empty section list also gives
			// true.
			bool oneTypeSelected = dataStore.config.cfg.itemTypes.All(x => Prefs.GetCategorySelected((QuestionTypeMask)x.mask));

			// на всякий случай, если по какой-то причине, потеряем файлы конфига, то отобразим только выбранные
			bool needRestore = false;
			// Rebuilds the menu if a section's selected state disagrees with its presence in the
			// list; the first mismatch is enough.
			foreach(var itemType in dataStore.config.cfg.itemTypes) { // перебираем все типы вопросов
				if ((Prefs.GetCategorySelected((QuestionTypeMask)itemType.mask)) && // если маска в списке с выбранными масками
					(menuItems.FirstOrDefault( x => x.mask == (QuestionTypeMask)itemType.mask) == null)) { // но при этом она не включена в искомый список
					needRestore = true;
					break;
				} else if ((!Prefs.GetCategorySelected((QuestionTypeMask)itemType.mask)) && // если маски нет в списке с выбранными масками
						(menuItems.FirstOrDefault(x => x.mask == (QuestionTypeMask)itemType.mask) != null)) { // но при этом она включена в искомый список
					needRestore = true;
					break;
				}
			}
			if (needRestore) {
				formMenu();
			}

			foreach(var item in menuItems) { // перебираем все категории вопросов
				// Skips the trailing padding item, whose mask is None.
				if (item.mask == QuestionTypeMask.None) continue; // пропускаем компоненту, отвечающую за нижний отступ страницы

				int finishedCount = 0;
				var itemsByType = dataStore.config.items.FindAll(x => x.mask == (ulong)item.mask);
				itemsByType.ForEach(x => { // перебираем все вопросы
					if (Prefs.GetAnswerFinished(dataStore.config.cfg.rev, x)) // если вопрос решен, то прибавляем единичку к общему числу решенных вопросов
						finishedCount++;
				});

				item.leftProgress = $"{finishedCount}/{itemsByType.Count}"; // записываем число решенных вопросов по категории
				// Percentage is rounded to a whole number, e.g. 2 of 3 solved gives 66.67, shown
				// as "67". A section with no questions divides zero by zero.
				item.rightProgress = $"{(int)Math.Round((float)(100 * finishedCount) / (float)(itemsByType.Count))}"; // записываем процент вопросов по категории
				item.progress = ((float)finishedCount) / ((float)itemsByType.Count); // для полоски прогресса
				item.finished = finishedCount == itemsByType.Count;
				if (item.mask == lastSelectedMask) {
					// Для выбранной категории визуально возвращаем бэкграунд
					item.AnimateBack();
				}
			}
			// The filter hint shows only while every configured section is selected, it was never
			// dismissed, and more than one section exists.
			showFilterHint = oneTypeSelected && !Prefs.filterHintShown && hasFilter;
		}
		#endregion

		#region buttons
		/* нажатие на элемент меню */
		private void itemChosen(object sender, EventArgs e) {
			var item = (Item)((BindableObject)sender).BindingContext;
			// Remembered so that OnAppearing can restore this item's background on return.
			lastSelectedMask = item.mask;
			Navigate(item);
		}

		/* переход в редактор вопросов */
		private async void Navigate(Item item, bool removeFromNaviStack = false) {
			await this.Animate(item);
			var page = GetNextPage(item);
			if (removeFromNaviStack) {
				// Inserting the next page before this one and then popping leaves it in this
				// page's place.
				Navigation.InsertPageBefore(page, this);
				await Navigation.PopAsync();
			} else {
				await Navigation.PushAsync(page);
			}
		}

		/* при нажатии на категорию получить следующую страницу навигации */
		public Page GetNextPage(Item item) {
			var m_mockDataStore = DependencyService.Get<MockDataStore>();
			var categoriesForMask = m_mockDataStore.config.categories.Count(x => x.mask == (ulong)(item.mask));
			// Zero or one category for the mask means the questions are listed directly; more than
			// one opens the themes page.
			if (categoriesForMask <= 1) {
				// вопросы без разбивки по категории
				var items = (DependencyService.Get<MockDataStore>()).config.items.FindAll(x => x.mask == (ulong)(item.mask));
				// A block size of -1 turns blocks off. Otherwise questions are split into blocks
				// only when there are more of them than the block size.
				if (Prefs.questionBlockSize == -1 || items.Count <= Prefs.questionBlockSize) {
					// старый режим - показываем сразу все вопросы
					return new CarouselPage(items, item.title);
				} else {
					return new QuestionBlocksPage(items, item.title);
				}
			} else {
				// вояросы привязаны к категориям
				// показываем карусель с категориями
				return new ThemesPage(item.mask, item.title);
			}
		}

		void btnAbout_Tapped(object sender, System.EventArgs e) {
			// Index 9 is passed to the menu's navigation as given.
			MenuPage.rootPage.NavigateFromMenu(9);
		}

		private void btnFilter_Clicked(System.Object sender, System.EventArgs e) {
			Navigation.PushAsync(new CategoryFilterPage());
		}

		private void closeFilterHintClicked(System.Object sender, EventArgs e) {
			// Saved to preferences so the hint stays hidden on later launches.
			Prefs.filterHintShown = true;
			showFilterHint = false;
		}
		#endregion
	}
}
