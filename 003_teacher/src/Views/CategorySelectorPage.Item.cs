/*
 * Builds rows for the category selector. AddType turns a type record into an Item only when
 * Prefs.GetCategorySelected reports its mask as available, then appends the Item to menuItems. If
 * the Item's mask equals the page's selectedType, AddType starts its slide-back animation and then
 * clears selectedType. Item raises change notifications through SetProperty for progress, labels,
 * finished state and trX, so bound views follow the animation.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Views;
using teacher.Services;

namespace teacher.Views
{
	public partial class CategorySelectorPage : BaseContentPage
	{
		public class Item : ViewModels.BaseViewModel
		{
			public string title { get; set; }
			public QuestionTypeMask mask;
			public string desc { get; set; }

			string _leftProgress;
			public string leftProgress
			{
				get => _leftProgress;
				set => SetProperty(ref _leftProgress, value);
			}
			
			string _rightProgress;
			public string rightProgress
			{
				get => _rightProgress;
				set => SetProperty(ref _rightProgress, value);
			}
			
			float _progress;
			public float progress
			{
				get => _progress;
				set => SetProperty(ref _progress, value);
			}
			
			bool _finished;
			public bool finished
			{
				get => _finished;
				set => SetProperty(ref _finished, value);
			}

			public bool isLast { get; set; } = false;

			float _trX;
			public float trX
			{
				get => _trX;
				set => SetProperty(ref _trX, value);
			}

			public Item(BaseContentPage content) : base(content)
			{
			}

			/// <summary>
			/// Jumps trX to 20 and holds it for 300 ms. It then lowers trX by 1 every 10 ms, about
			/// 20 steps and 200 ms, and ends exactly at 0.
			/// </summary>
			public async Task AnimateBack()
			{
				trX = 20;
				await Task.Delay(300);
				while(trX > 0)
				{
					trX -= 1;
					await Task.Delay(10);
				}
				trX = 0;
			}
		}

		void AddType(TypeItem c)
		{
			var available = Prefs.GetCategorySelected( (QuestionTypeMask) c.mask, true );
			if(available)
			{
				var item = new Item(this)
				{
					title = c.name,
					mask = (QuestionTypeMask) c.mask,
					desc = c.description
				};
				menuItems.Add( item );
				if(item.mask == selectedType)
				{
					// The animation is not awaited, so AddType returns while the row is still
					// moving.
					item.AnimateBack();
					selectedType = QuestionTypeMask.None;
				}
			}
		}
	}
}
