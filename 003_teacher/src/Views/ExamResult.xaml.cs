namespace Teacher.Views
{
	using System.Collections.Generic;
	using Microsoft.Maui.Controls.Xaml;
	using Teacher.module.models;
	using System.Linq;
	using Teacher.module.services;
	using Teacher.module.views;
	using Teacher.module.viewModels;
	using Plugin.StoreReview;
	using localization;

	/// <summary>
	/// Страница содержит результаты сдачи экзамена.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExamResult : BaseContentPage
	{
		private List<ExamCarouselItem> _allItems;
		private List<ExamPage.Ticket> _tickets;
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
		public ExamResult(List<ExamPage.Ticket> m_tickets, List<ExamCarouselItem> allItems, BitSet mask, string timeTotalString)
		{
			InitializeComponent();

			_allItems = allItems;
			_tickets = m_tickets;

			// список всех вопросов, на которые ответил неверно
			List<ExamCarouselItem> failedItems = allItems.FindAll(x => x.sortedRightAnswers.All(n => n == -1) || x.sortedRightAnswers.Count != x.answers.Count(p => p.marked));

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
				// Tickets with zero errors add nothing to the text and never fail the attempt. A ticket
				// fails when its errors exceed maxErrors or any extra question was answered wrong, as
				// ExamPage decides.
				if (x.factErrors != 0)
				{
					if (x.factErrors > x.maxErrors || x.factExtraErrors > 0)
					{
						examPassed = false;
					}
					noErrors = false;

					// One line per ticket with errors; the word form comes from the count. The
					// trailing newline is removed after the loop.
					errors += $"{x.title} - {errorCount(x.factErrors)}\n";
				}
			});

			errorsText = errors.TrimEnd();

			// The page binds to its own properties, so the values set above are in place before
			// the binding is made.
			BindingContext = this;

			Prefs.examFinished++;

			// Настала пора оценить приложение.
			if (examPassed)
			{
				Prefs.examPassed++;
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
			await CrossStoreReview.Current.RequestReview(false);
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
			// Counts ending in 0 or 5-9, and 10 to 20, take the plural form: 11 gives counter5,
			// 21 gives counter1, 23 gives counter2.
			if (c % 10 == 0 || c % 10 >= 5 || (c >= 10 && c <= 20))
				return string.Format(Locales.generic_errors_counter5, c) + ".";
			else
				if (c % 10 == 1)
				return string.Format(Locales.generic_errors_counter1, c) + ".";
			else
				return string.Format(Locales.generic_errors_counter2, c) + ".";
		}


		/// <summary>
		/// Обработка нажатия на кнопку домой.
		/// </summary>
		/// <param name="sender">Нажатие на кнопку.</param>
		/// <param name="e">Аргументы события.</param>
		private void BackToMenu(object sender, System.EventArgs e)
		{
			MainPage.mainPage.FlyoutIsPresented = true;
		}


		/// <summary>
		/// Обработка нажатия на кнопку перепройти экзамен
		/// </summary>
		/// <param name="sender">Нажатие на кнопку.</param>
		/// <param name="e">Аргументы события.</param>
		private void Retry(object sender, System.EventArgs e)
		{
			MenuPage.rootPage.NavigateFromMenu(7);
		}
	}
}
