namespace teacher.Views
{
	using System.Collections.Generic;
	using Xamarin.Forms.Xaml;
	using teacher.module.Models;
	using System.Linq;
	using teacher.module.Services;
	using teacher.module.Views;
	using Plugin.StoreReview;
	using teacher.module.Tools;
	using Acr.UserDialogs;

	/// <summary>
	/// Страница содержит результаты сдачи экзамена.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExamResult : BaseContentPage
	{
		private List<ExamPage.ExamCarouselItem> _allItems;
		private string _timeTotals;
		private bool _examPassed;
		private bool _noErrors;
		private string _errorsText;

		public string timeTotals
		{
			get => _timeTotals;
			set
			{
				_timeTotals = value;
				OnPropertyChanged(nameof(timeTotals));
			}
		}

		public bool examPassed
		{
			get => _examPassed;
			set
			{
				_examPassed = value;
				OnPropertyChanged(nameof(examPassed));
			}
		}

		public bool noErrors
		{
			get => _noErrors;
			set
			{
				_noErrors = value;
				OnPropertyChanged(nameof(noErrors));
			}
		}

		public string errorsText
		{
			get => _errorsText;
			set
			{
				_errorsText = value;
				OnPropertyChanged(nameof(errorsText));
			}
		}


		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="m_tickets">Ошибки данные экзаменационной попытки.</param>
		/// <param name="allItems">Ответы данные экзаменационной попытки.</param>
		/// <param name="mask">Маска с типами вопросов данной экзаменционной попытки.</param>
		/// <param name="timeTotalString">Общее время, затраченное на данную экзаменационную попытку.</param>
		public ExamResult(List<ExamPage.Ticket> m_tickets, List<ExamPage.ExamCarouselItem> allItems, QuestionTypeMask mask, string timeTotalString)
		{
			InitializeComponent();

			_allItems = allItems;

			// список всех вопросов, на которые ответил неверно
			List<ExamPage.ExamCarouselItem> failedItems = allItems.FindAll(x => x.sortedRightAnswers.All(n => n == -1) || x.sortedRightAnswers.Count != x.answers.Count(p => p.marked));

			// Если внутри этого списка оказались правила, то это плохо, ставим текстовые данные, что экзамен не сдан, меняем цвета.
			examPassed = true;
			// Both flags start true and are only ever cleared inside the loop below, so an attempt
			// with no tickets carrying errors always passes.
			noErrors = true;
			timeTotals = timeTotalString;

			// формирование текста с ошибками.
			string errors = "";
			m_tickets.ForEach(x =>
			{
				// Tickets with zero errors add nothing to the text and never fail the attempt.
				if (x.errors != 0)
				{
					switch (x.type)
					{
						case QuestionType.sign:
							// Sign questions are matched on both type and signType, so failures of
							// another sign type do not count against this ticket. The attempt
							// fails once failures reach x.errors, e.g. x.errors = 2 with 2
							// matching failures fails.
							if (x.errors <= failedItems.FindAll(t => t.type == x.type && t.signType == x.signType).Count)
							{
								examPassed = false;
								noErrors = false;
							}

							break;

						case QuestionType.marking:
						case QuestionType.specific:
							// Here x.type is marking or specific, so the sign clause is never true
							// and only failures of the same type are counted.
							if (x.errors <= failedItems.FindAll(t => t.type == x.type || (t.type == QuestionType.sign && x.type == QuestionType.sign)).Count)
							{
								examPassed = false;
								noErrors = false;
							}

							break;

						case QuestionType.vaccination:
							if (x.errors <= failedItems.FindAll(t => t.type == x.type).Count)
							{
								examPassed = false;
								noErrors = false;
							}

							break;
					}

					// One line per ticket with errors; the word form comes from the count. The
					// trailing newline is removed after the loop.
					errors += $"{QuestionTypeStrings.getStringByQuestionType(x.type)} - {x.errors} {ResultPageConstants.adjectiveFrom0(x.errors, ResultPageConstants.mistakes_1, ResultPageConstants.mistakes_n)}\n";
				}
			});

			errorsText = errors.TrimEnd();

			// The page binds to its own properties, so the values set above are in place before
			// the binding is made.
			BindingContext = this;

			PinchToZoomImage();

			// Настала пора оценить приложение.
			if (examPassed)
			{
				// Recorded before the rating check, so IsRateUsEnabled may depend on it.
				Prefs.atLeastOneSuccessExamPassed = true;

				if (Prefs.IsRateUsEnabled())
				{
					RateUs();
				}
			}
		}


		/// <summary>
		/// Обожаешь наше приложение? А оценить не хочешь?...
		/// </summary>
		private async void RateUs()
		{
			await StoreReviewDialog.RequestReview();
			// Marked as shown only after the review request completes. Because this is async void,
			// a failure here is not seen by the constructor.
			Prefs.OnRateUsDialogShown();
		}


		/// <summary>
		/// Функция возвращает корректно составленную фразу с указанием количества возможных ошибок на экзаменте. Полезно на случай, если вдруг в одном из типов
		/// вопросов появится нужное количество возможных ошибок.
		/// </summary>
		/// <param name="c">Количество.</param>
		/// <returns>Фразу с указанием количества возможных ошибок.</returns>
		private string errorCount(int c)
		{
			// Counts ending in 0 or 5-9, and 10 to 20, take the plural form: 11 gives mistakes_n,
			// 21 gives mistakes_1, 23 gives mistakes_2.
			if (c % 10 == 0 || c % 10 >= 5 || (c >= 10 && c <= 20))
				return $"{c} {ResultPageConstants.mistakes_n}.";
			else
				if (c % 10 == 1)
				return $"{c} {ResultPageConstants.mistakes_1}.";
			else
				return $"{c} {ResultPageConstants.mistakes_2}.";
		}


		/// <summary>
		/// Обработка нажатия на кнопку домой.
		/// </summary>
		/// <param name="sender">Нажатие на кнопку.</param>
		/// <param name="e">Аргументы события.</param>
		private void BackToMenu(object sender, System.EventArgs e)
		{
			(Xamarin.Forms.Application.Current.MainPage as MainPage).IsPresented = true;
		}


		/// <summary>
		/// Обработка нажатия на кнопку перепройти экзамен
		/// </summary>
		/// <param name="sender">Нажатие на кнопку.</param>
		/// <param name="e">Аргументы события.</param>
		private void Retry(object sender, System.EventArgs e)
		{
			MenuPage.rootPage.NavigateFromMenu((int)MenuItemType.ExamHints);
		}


		/// <summary>
		/// Обработчик нажатия кнопки "закрыть". Закрывает попытку и удаляет модальную страницу с сводкой со стека.
		/// </summary>
		/// <param name="sender">Нажатие на кнопку.</param>
		/// <param name="e">Аргументы события.</param>
		private async void CloseExamResult(object sender, System.EventArgs e)
		{
			// Called first so repeated taps cannot send several task requests at once.
			Click_Prevention();

			// Пользователь тапнул по кнопку "закрыть", сводка закрывается и цикл начинается сначала - открытие сводки, тап по кнопку "закрыть", открытие сводки...
			// Теоретически, при таком подходе можно спамить запросами на получение новой задачи в единицу времени и сломать тем самым приложение. Выполняем 
			// проверки при нажатии на кнопку.
			if ((await Api.GetTask(Manager.UserId, new QuestionTypeMask() { examCount = 2 }))?.task?.id == null)
			{
				UserDialogs.Instance.Toast(Strings.unable_to_start_new_exam_attempt, System.TimeSpan.FromMilliseconds(2000));

				return;
			}

			if (MainPage.exam != null)
			{
				// The exam is reinitialised before the modal is popped, so the page underneath
				// already holds the new attempt.
				await MainPage.exam.InitExam();
				await App.navigation.PopModalAsync();
			}
			else
			{
				UserDialogs.Instance.Toast(Strings.unable_to_start_new_exam_attempt, System.TimeSpan.FromMilliseconds(2000));

				return;
			}
		}
	}
}
