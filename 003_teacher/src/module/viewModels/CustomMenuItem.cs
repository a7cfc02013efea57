/*
 * Describes one menu entry with text, image, colour, a click action, a target page or url, and a
 * scale and opacity that AnimateClick drives as press feedback.
 */
using Microsoft.Maui.Graphics;
using System.Linq;
using Teacher.module.extensions;
using Teacher.module.views;

namespace Teacher.module.viewModels
{
    public class CustomMenuItem : BaseViewModel2
    {

        private float m_scale = 1f;
        public float scale
        {
            get => m_scale;
            set
            {
                SetProperty(ref m_scale, value);
            }
        }

        private float m_opacity = 1f;
        public float opacity
        {
            get => m_opacity;
            set
            {
                SetProperty(ref m_opacity, value);
            }
        }

        public string url;

        public System.Action action;

        private Microsoft.Maui.Controls.ImageSource m_image;
        public Microsoft.Maui.Controls.ImageSource image
        {
            get => m_image;
            set
            {
                SetProperty(ref m_image, value);
            }
        }


        private string m_text;
        public string text
        {
            get => m_text;
            set
            {
                SetProperty(ref m_text, value);
            }
        }

        public Microsoft.Maui.Controls.Page page;
        public int order;

        public string tag;

        public string colorName;

        private Color m_color;
        public Color color
        {
            get => m_color;
            set
            {
                SetProperty(ref m_color, value);
            }
        }

        /// <summary>
        /// Starts at scale 0.98 and opacity 0.25. Each pass then adds 0.01 to scale, capped at 1,
        /// and 0.05 to opacity, but it waits 10 ms only while opacity is below 0.5, which is about
        /// the first four passes. The remaining passes up to 1 run without awaiting, so the fade
        /// ends in a jump, and the last two lines pin both values to exactly 1.
        /// </summary>
        public async Task AnimateClick()
        {
            scale = 0.98f;
            opacity = 0.25f;
            while (opacity < 1f)
            {
                scale = Math.Min(1f, scale + 0.01f);
                opacity += 0.05f;
                if (opacity < 0.5f)
                {
                    await Task.Delay(10);
                }
            }
            opacity = 1f;
            scale = 1f;
        }


        /// <summary>
        /// Leaves color unchanged when colorName is null or empty; otherwise it resolves the name
        /// through UIExtensions.GetColor.
        /// </summary>
        public void UpdateColor()
        {
            if (!string.IsNullOrEmpty(colorName))
            {
                color = UIExtensions.GetColor(colorName);
            }
        }

        public CustomMenuItem(BaseContentView page) : base(page)
        {
        }
    }
}
