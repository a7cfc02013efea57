/*
 * Holds one answer on a carousel card: its text, marked state, order labels, and fill and border
 * colors chosen by resource name. Setting colorName also sets borderColorName to the same name. A
 * changed name starts a 150 ms eased fade of the resolved Color from its current value to the new
 * one. UpdateColors sets both colors straight from their names with no animation.
 */
namespace Teacher.module.viewModels;

using Teacher.module.extensions;

using Microsoft.Maui.Graphics;

public class CarouselItemAnswer : BaseViewModel
{
	public CarouselItem owner { get; set; }
	public bool helpSelected;

	public bool marked { get => m_marked; set { SetProperty(ref m_marked, value); } }
	public string markedOrderStr { get => m_markedOrderStr; set  { SetProperty(ref m_markedOrderStr, value); } }
	public string markedOrderStrExtra { get => m_markedOrderStrExtra; set { SetProperty(ref m_markedOrderStrExtra, value); } }

	public int markedOrder = -1;
	private bool m_marked = false;

	public bool isRight = false;

	private string m_markedOrderStrExtra;
	public int markedOrderBeforeRandomize;

	private string m_markedOrderStr = "  ";

	private string m_text;
	private string m_colorName;
	private Color m_color;

	private string m_borderColorName;
	private Color m_borderColor;

	public string text { get => m_text; set { SetProperty(ref m_text, value); } }

	public string colorName 
	{
		get => m_colorName; 
		set 
		{
			if (m_colorName != value)
			{
				m_colorName = value;
				OnPropertyChanged("colorName");
				AnimateColor();
			}

			// Runs even when colorName is unchanged, so the border name always follows the fill
			// name; borderColorName's own check skips work when the names already match.
			borderColorName = value;
		}
	}
	
	public Color color
	{
		get => m_color;
		// Private, so outside code changes colors only through the names or UpdateColors.
		private set
		{
			SetProperty(ref m_color, value);
		}
	}
	
	public string borderColorName 
	{
		get => m_borderColorName; 
		set 
		{
			if (m_borderColorName != value)
			{
				m_borderColorName = value;
				OnPropertyChanged("borderColorName");
				AnimateBorderColor();
			}
		}
	}
	
	public Color borderColor
	{
		get => m_borderColor;
		private set
		{
			SetProperty(ref m_borderColor, value);
		}
	}

	public void UpdateColors()
	{
		color = colorName != null ? UIExtensions.GetColor(colorName) : null;
		borderColor = borderColorName != null ? UIExtensions.GetColor(borderColorName) : null;
	}

	/// <summary>
	/// Runs without being awaited. Progress is elapsed time over 150 ms eased with CubicOut; at 75
	/// ms progress is 0.5 and the color is 87.5% of the way to the target. The target is resolved
	/// again on each step, so a mid-fade name change redirects the fade, and a name cleared to null
	/// stops it at the partial color.
	/// </summary>
	private async void AnimateColor()
	{
		if (colorName == null)
		{
			color = null;
			return;
		}

		// With no current color the fade starts from the color resolved for QuestionWindowColor.
		Color fromColor = color ?? UIExtensions.GetColor("QuestionWindowColor");

		float durationMs = 150.0f;

		var stopwatch = System.Diagnostics.Stopwatch.StartNew();
		while (stopwatch.Elapsed.TotalMilliseconds < durationMs)
		{
			float progress = (float)stopwatch.Elapsed.TotalMilliseconds / durationMs;
			color = UIExtensions.Lerp(fromColor, UIExtensions.GetColor(colorName), (float)Easing.CubicOut.Ease(progress));
			await Task.Delay(10);
			if (colorName == null)
				return;
		}

		// Sets the exact target, since the loop can end short of progress 1.
		color = UIExtensions.GetColor(colorName);
		stopwatch.Stop();
	}

	/// <summary>
	/// Works like AnimateColor for the border: same 150 ms CubicOut fade and same stop on a null
	/// name.
	/// </summary>
	private async void AnimateBorderColor()
	{
		if (borderColorName == null)
		{
			borderColor = null;
			return;
		}

		Color fromColor = borderColor ?? UIExtensions.GetColor("QuestionWindowColor");

		float durationMs = 150.0f;

		var stopwatch = System.Diagnostics.Stopwatch.StartNew();
		while (stopwatch.Elapsed.TotalMilliseconds < durationMs)
		{
			float progress = (float)stopwatch.Elapsed.TotalMilliseconds / durationMs;
			borderColor = UIExtensions.Lerp(fromColor, UIExtensions.GetColor(borderColorName), (float)Easing.CubicOut.Ease(progress));
			await Task.Delay(10);
			if (borderColorName == null)
				return;
		}

		borderColor = UIExtensions.GetColor(borderColorName);
		stopwatch.Stop();
	}

	public CarouselItemAnswer(CarouselItem own, BaseContentPage content) : base(content) 
	{
		owner = own;
	}
}
