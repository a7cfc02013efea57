using Xamarin.Forms;

namespace CustomLabel
{
    public class CustomLabel : Label
    {
        public int maxFontSize { get; set; } = 50;
        public int minFontSize { get; set; } = 20;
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

            var c = (double) maxFontSize;

            // Shrinks one point at a time from maxFontSize until the text fits Width or
            // minFontSize is reached, so text that never fits ends at minFontSize and still
            // overflows.
            while (getTextWith(c) > Width && c > minFontSize)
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
            var m = OnMeasure(double.PositiveInfinity, Height);
            return m.Request.Width;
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
