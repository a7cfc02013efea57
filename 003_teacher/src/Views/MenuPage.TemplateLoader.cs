/*
 * Declares a nested class inside MenuPage that holds an object array and a MenuPage reference.
 */
using System.ComponentModel;
using teacher.module.Views;

namespace teacher.Views
{
	[DesignTimeVisible(false)]
	public partial class MenuPage : BaseContentPage, INotifyPropertyChanged
	{
		private sealed partial class ko
		{
			internal sealed partial class kp
			{
				internal object[] parentValues;

				internal MenuPage root;

				/// <summary>
				/// The empty constructor leaves both fields null until a caller assigns them.
				/// </summary>
				public kp()
				{
				}
			}
		}
	}
}
