/*
 * Shows a popup with a caption, a red subcaption, body text and one button per given string, then
 * returns the name of the button pressed. ShowDialog fills the bound properties and button list,
 * awaits Show, and reads userResult, which HandleButtonClick sets before closing the popup. The
 * finished flag makes only the first handled click count.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using System.Runtime.CompilerServices;
using Plugin.InAppBilling;
using Teacher.module.viewModels;
using Teacher;
using Teacher.module.views;
using Teacher.module.models;
using Teacher.module.extensions;
using Teacher.module.services;

namespace Teacher.module.views;

public partial class MultiAnswerDialog : BasePopup
{
    public bool finished { get; private set; }
	public string userResult { get; private set; } = null;

	private int m_captionFontSize;
	public int captionFontSize { 
		get => m_captionFontSize;
		set{
			m_captionFontSize = value;
			OnPropertyChanged(nameof(captionFontSize));
		}
	}
	private string m_customText1;
	private string m_customText2;
	private string m_customText3;
	public string customText1 { 
		get => m_customText1;
		set{
			m_customText1 = value;
			OnPropertyChanged(nameof(customText1));
		}
	}
	public string customText2 { 
		get => m_customText2;
		set{
			m_customText2 = value;
			OnPropertyChanged(nameof(customText2));
		}
	}
	public string customText3 { 
		get => m_customText3;
		set{
			m_customText3 = value;
			OnPropertyChanged(nameof(customText3));
		}
	}
	public ObservableCollection<DialogButton> buttons { get; private set; } = new ();
	public MultiAnswerDialog()
	{
		// Set before InitializeComponent, so the caption is two points above the base size when
		// the layout first binds.
		captionFontSize = mainFontSize + 2;
		InitializeComponent();
		BindingContext = this;
	}

    public static async Task<string> ShowDialog(string caption, string redSubcaption, string text, params string[] buttons)
	{
		MultiAnswerDialog msg = new MultiAnswerDialog();
		msg.customText1 = caption;
		msg.customText2 = redSubcaption;
		msg.customText3 = text;
		msg.userResult = null;
		msg.buttons.Clear();
		foreach (var d in buttons)
		{
			// Names containing that word (in any case) get the Primary color, others Green. Names
			// over 20 characters use the secondary size; otherwise, for example, a main size of 16
			// gives 17.
			msg.buttons.Add(new DialogButton() { name = d,
				color = d.ToLower().Contains("отмена") ? UIExtensions.GetColor("Primary") : UIExtensions.GetColor("Green"),
				fontSize = (d.Length > 20)?(Prefs.secondaryFontSize):((int)(Prefs.mainFontSize * 1.0625f))});
		}
		await msg.Show();

		// Null unless a button handler set a result before Show completed.
		return msg.userResult;
	}

	void HandleButtonClick(object sender, EventArgs e)
	{
		CallFilter.Call(this, 1, () => {
			Dispatcher.Dispatch(() =>{
				if(finished) return;

				// Each button's BindingContext is the DialogButton built for it in ShowDialog.
				userResult = ((sender as View).BindingContext as DialogButton).name;
				finished = true;
				Close();
			});
		});
	}
}
