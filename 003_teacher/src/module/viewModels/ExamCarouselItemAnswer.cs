/*
 * Represents one answer line on an exam card, with its text, owner card, mark state and colour.
 * Setting colorName to a new value starts AnimateColor, which blends color toward the named colour
 * over 150 ms, while UpdateColors sets the named colour at once. color can only be set inside this
 * class.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Teacher.module.extensions;
using Teacher.module.views;

namespace Teacher.module.viewModels
{
    public class ExamCarouselItemAnswer : BaseViewModel
    {
        public bool marked;

        private string m_markedOrderStr = " ";
        public string markedOrderStr
        {
            get => m_markedOrderStr;
            set
            {
                SetProperty(ref m_markedOrderStr, value);
            }
        }

        /// <summary>
        /// Starts at -1, while markedOrderStr starts as a single space.
        /// </summary>
        public int markedOrder = -1;
        public int markedOrderBeforeRandomize;

        public bool isRight;

        private string m_text;
        public string text
        {
            get => m_text;
            set
            {
                SetProperty(ref m_text, value);
            }
        }
        public ExamCarouselItem owner { get; set; }

        private string m_colorName;
        public string colorName
        {
            get => m_colorName;
            set
            {
                // Assigning the same name again does nothing, so no new animation starts.
                if (m_colorName != value)
                {
                    m_colorName = value;
                    OnPropertyChanged();
                    // AnimateColor is async void and is not awaited, so the setter returns while
                    // the blend is still running.
                    AnimateColor();
                }
            }
        }

        private Color m_color;
        public Color color
        {
            get => m_color;
            private set
            {
                SetProperty(ref m_color, value);
            }
        }

        private async void AnimateColor()
        {
            // A null name clears the colour at once, without blending.
            if (colorName == null)
            {
                color = null;
                return;
            }

            // Blends from the current colour, or, when none is set yet, from the colour that
            // GetColor returns for QuestionWindowColor.
            Color from = color ?? UIExtensions.GetColor("QuestionWindowColor");
            var durationMs = 150f;
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            while (stopWatch.Elapsed.TotalMilliseconds < durationMs)
            {
                // Progress comes from the stopwatch rather than the loop count, so slow frames do
                // not stretch the 150 ms; at 75 ms a is 0.5. The target colour is looked up again
                // on every pass.
                var a = (float)stopWatch.Elapsed.TotalMilliseconds / durationMs;
                color = from.Lerp(UIExtensions.GetColor(colorName), (float)Easing.CubicOut.Ease(a));
                await Task.Delay(10);
            }
            color = UIExtensions.GetColor(colorName);
            stopWatch.Stop();
        }

        public ExamCarouselItemAnswer(ExamCarouselItem ow, BaseContentPage content) : base(content)
        {
            owner = ow;
        }

        public void UpdateColors()
        {
            color = (colorName != null ? UIExtensions.GetColor(colorName) : null);
        }
    }
}
