using Microsoft.Maui.Controls;

namespace Teacher.module.viewModels
{
    public class CustomLabel : Label
    {
        public int MaxFontSize { get; set; } = 50;
        public int MinFontSize { get; set; } = 20;
        public bool justify { get; set; } = false;

        public bool autoSize { get; set; } = false;

        new public string Text
        {
            get { return (string) GetValue(Label.TextProperty); }
            set
            {
                SetValue(Label.TextProperty, value);
                setFont();
            }
        }

        public CustomLabel()
        {
        }


        private void setFont()
        {

            if(!autoSize)
            {
                return;
            }

            var c = (double) MaxFontSize;

            // Shrinks one point at a time from MaxFontSize until the text fits Width or
            // MinFontSize is reached, so text that never fits ends at MinFontSize and still
            // overflows.
            while (getTextWith(c) > Width && c > MinFontSize)
            {
                c--;
            }

            FontSize = c;
        }

        private double getTextWith(double c)
        {
            FontSize = c;
            // Measures with unbounded width to get the text's natural single-line width at font
            // size c.
            var m = Measure(double.PositiveInfinity, Height);
            return m.Width;
        }

        /// <summary>
        /// Refits after every size change, because Width is unknown when Text is first set.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            setFont();   
        }
    }
}
