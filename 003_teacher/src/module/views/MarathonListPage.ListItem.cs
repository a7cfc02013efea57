/*
 * Shows the stored marathons as bindable list rows, with a first row for creating a new one.
 * OnAppearing rebuilds items on a background task from Prefs and from the question config in
 * MockDataStore, working out each row's progress text, bar value, error text and color. Tapping a
 * row offers to delete or repeat that marathon, and either choice writes the changed list back
 * through Prefs. Another tap handler opens marathon creation unless ten marathons already exist.
 * ListItem's scale, opacity and trX values are stepped over time by its animation methods so bound
 * views can follow them.
 */
using Acr.UserDialogs;
using System;
using System.Linq;
using System.Drawing;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using teacher.module.Views;
using teacher.ViewModels;
using teacher.module.Services;
using teacher.Services;
using System.Collections.Generic;
using teacher.module.Models;
using teacher.Services.ViewModels;
using teacher.module.ViewModels;
using teacher.module.Extensions;
using Plugin.DeviceInfo;
using Xamarin.CommunityToolkit.UI.Views;
using System.Threading.Tasks;

namespace teacher.module.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MarathonListPage : BaseContentPage
	{
		/// <summary>
		/// Row view model; every setter goes through SetProperty so bound views are notified of
		/// each change.
		/// </summary>
		public class ListItem : BaseViewModel
		{
			public Marathon marathon { get; set; }

			string infoField;

			public string marName
			{
				get
				{
					return infoField;
				}
				set
				{
					SetProperty(ref infoField, value);
				}
			}

			float progressValueField;
			public float progressValue
			{
				get
				{
					return progressValueField;
				}
				set
				{
					SetProperty(ref progressValueField, value);
				}
			}

			float scaleField;
			public float scale
			{
				get
				{
					return scaleField;
				}
				set
				{
					SetProperty(ref scaleField, value);
				}
			}

			float opacityField;
			public float opacity
			{
				get
				{
					return opacityField;
				}
				set
				{
					SetProperty(ref opacityField, value);
				}
			}

			float trXField;
			public float trX
			{
				get
				{
					return trXField;
				}
				set
				{
					SetProperty(ref trXField, value);
				}
			}

			string progressField;
			public string progress
			{
				get
				{
					return progressField;
				}
				set
				{
					SetProperty(ref progressField, value);
				}
			}

			string errorsField;
			public string errors
			{
				get
				{
					return errorsField;
				}
				set
				{
					SetProperty(ref errorsField, value);
				}
			}

			Xamarin.Forms.Color colorField;
			public Xamarin.Forms.Color color
			{
				get
				{
					return colorField;
				}
				set
				{
					SetProperty(ref colorField, value);
				}
			}

			/// <summary>
			/// Set only on the leading placeholder row, which wraps an empty Marathon.
			/// </summary>
			public bool makeNew { get; set; }
			
			/// <summary>
			/// Scale rises 0.005 every 10 ms from 0.98, so about four steps; opacity gains 0.05 per
			/// step, and both are then forced to exactly 1 to absorb float rounding.
			/// </summary>
			public async Task AnimateClick()
			{
				scale = 0.98f;
				opacity = 0.5f;
				while (scale < 1f)
				{
					scale = (float)Math.Min(scale + 0.005f, 1f);
					opacity = (float)(opacity + 0.05f);
					await Task.Delay(10);
				}
				scale = 1f;
				opacity = 1f;
			}

			/// <summary>
			/// Pulses scale up to 1.02 and back in steps of 0.0025, about eight steps each way.
			/// </summary>
			public async Task AnimateHint()
			{
				scale = 1f;
				while (scale < 1.02f)
				{
					scale = (float)Math.Min(scale + 0.0025f, 1.02f);
					await Task.Delay(10);
				}
				scale = 1.02f;
				while (scale > 1f)
				{
					scale = (float)Math.Max(scale - 0.0025f, 1f);
					await Task.Delay(10);
				}
				scale = 1f;
			}

			/// <summary>
			/// Holds the row 20 units right for 300 ms, then slides it back one unit every 10 ms,
			/// about 200 ms in all.
			/// </summary>
			public async Task AnimateBack()
			{
				trX = 20f;
				await Task.Delay(300);
				while (trX > 0f)
				{
					trX -= 1f;
					await Task.Delay(10);
				}
			}

			/// <summary>
			/// dateCreated is read as DateTime ticks.
			/// </summary>
			public string name => "Марафон " + new DateTime(marathon.dateCreated).ToString("dd.MM.yyyy");

			/// <summary>
			/// Starts at full scale and opacity so rows are drawn normally before any animation
			/// runs.
			/// </summary>
			public ListItem(BaseContentPage content, Marathon bm) : base(content)
			{
				scale = 1f;
				opacity = 1f;
				marathon = bm;
			}
		}

		private bool ListItemEquals(ListItem c)
		{
			// Matches on both creation time and name against m_lastItem.
			return c.marathon.dateCreated == m_lastItem.marathon.dateCreated && c.marathon.name == m_lastItem.marathon.name;
		}

		public MarathonListPage()
        {
			InitializeComponent();
		}
		
		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Runs off the calling thread, with the loading dialog hidden in finally even if
			// building fails.
			Task.Run(async () =>
			{
				UserDialogs.Instance.ShowLoading("Загрузка...");
				try
				{
				items.Clear();
				var config = DependencyService.Get<MockDataStore>().config;

				Dictionary<string, QuestionItem> marathonQuestions = new Dictionary<string, QuestionItem>();
				await Task.Delay(200);
				await Task.Yield();
				// The creation row is always the first item.
				items.Add(new ListItem(this, new Marathon()) { makeNew = true, color = new Xamarin.Forms.Color(), marName = "Создать новый марафон" });
				var list = teacher.module.Services.Prefs.GetMarathonList();
				// Walks the stored list backwards, so the most recently stored marathon is listed
				// first; null entries are skipped.
				for (int i = list.list.Count - 1; i >= 0; i--)
				{
					if (list.list[i] == null)
					{
						continue;
					}
					// Reverse order keeps RemoveAt from shifting unvisited indexes. Questions
					// missing from the config are dropped here only in memory, because this list
					// is not saved.
					for (int j = list.list[i].questions.Count - 1; j >= 0; j--)
					{
						var qid = list.list[i].questions[j].id;
						if (!marathonQuestions.ContainsKey(qid))
						{
							var q = config.items.FirstOrDefault(y => y.id == qid);
							if (q == null)
								list.list[i].questions.RemoveAt(j);
							else
								marathonQuestions[q.id] = q;
						}
					}
					// Counts answered questions whose every answer is among the right answers;
					// completeCount counts all answered questions.
					int erorsCount = list.list[i].questions.Count(x => x.answers.Count > 0 && x.answers.All(y => marathonQuestions.TryGetValue(x.id, out var qi) && qi.rightAnswers.Contains(y)));
					int completeCount = list.list[i].questions.Count(x => x.answers.Count > 0);

					// Example: 10 questions, 6 answered, 4 of them fully right gives progress
					// 6/10, bar 0.6 and 2 errors. The highlight color needs every question
					// answered with none wrong, which a marathon with no questions also meets.
					items.Add(new ListItem(this, list.list[i])
					{
						progress = "Верно: " + completeCount.ToString() + "/" + list.list[i].questions.Count.ToString(),
						progressValue = (float)completeCount / (float)list.list[i].questions.Count,
						errors = (completeCount - erorsCount > 0 ? "Ошибки: " + (completeCount - erorsCount).ToString() : null),
						marName = list.list[i].name,
						color = (completeCount == list.list[i].questions.Count && completeCount - erorsCount == 0 ? "#00CA01".GetColor() : new Xamarin.Forms.Color())
					});
				}
				}
				finally
				{
					UserDialogs.Instance.HideLoading();
				}
			});
		}

		/// <summary>
		/// Opens an action sheet to delete or repeat the tapped row's marathon, which comes from
		/// the sender's BindingContext.
		/// </summary>
		private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
		{
			//confirm
			var question = "Повторить марафон";
			var cancel = "Удалить марафон";
			var action = await DisplayActionSheet("Что сделать?", "Отмена", null, question, cancel);
			if (action == cancel)
			{
				try
				{
					var created = (ListItem)((BindableObject)sender).BindingContext;
					if (created != null)
					{
						if (items.IndexOf(created) > -1)
						{
							//remove from list
							var list = teacher.module.Services.Prefs.GetMarathonList();
							// Stored marathons are matched by creation time alone.
							var old = list.list.FirstOrDefault(x => x.dateCreated == created.marathon.dateCreated);
							if (old != null)
							{
								list.list.Remove(old);
								//save
								teacher.module.Services.Prefs.SetMarathonList(list);
								items.Remove(created);
							}
						}
					}
				}
				catch
				{
					return;
				}
			}
			if (action == question)
			{
				try
				{
					var created = (ListItem)((BindableObject)sender).BindingContext;
					if (created != null)
					{
						if (items.IndexOf(created) > -1)
						{
							var list = teacher.module.Services.Prefs.GetMarathonList();
							var old = list.list.FirstOrDefault(x => x.dateCreated == created.marathon.dateCreated);
							if (old != null)
							{
								// Repeating clears all answers and reorders the questions before
								// saving.
								old.questions.ForEach(x => x.answers.Clear());
								old.questions.Shuffle();
								//save
								teacher.module.Services.Prefs.SetMarathonList(list);
							}
						}
						// Runs whenever a row was found, even if it was not in items.
						ReloadItems();
					}
				}
				catch
				{
				}
			}
		}

		//create marathon
		private async void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
		{
			// Creation is capped at ten stored marathons.
			if (teacher.module.Services.Prefs.GetMarathonList().list.Count >= 10)
				//display alert
				await DisplayAlert("Ошибка", "Можно создать только 10 марафонов, ожидайте, пока закончите предыдущие", "OK");
			else
				await Navigation.PushAsync(new MarathonCreationModeSelectorPage());
		}
	}
}
