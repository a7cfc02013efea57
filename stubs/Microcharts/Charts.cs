// Stand-in for Microcharts and Microcharts.Maui (not served here): only the members this app calls.
// A chart holds its entries, one series over them, and its look; nothing is drawn here.
using SkiaSharp;

namespace Microcharts
{
    public enum ValueLabelOption { None, TopOfChart, TopOfElement, OverElement }

    public enum Orientation { Horizontal, Vertical }

    public class ChartEntry
    {
        public ChartEntry(float? value) => Value = value;

        public float? Value { get; }
        public string Label { get; set; }
        public string ValueLabel { get; set; }
        public SKColor Color { get; set; } = SKColors.Black;
        public SKColor OtherColor { get; set; } = SKColors.Black;
        public SKColor TextColor { get; set; } = SKColors.Gray;
        public SKColor ValueLabelColor { get; set; } = SKColors.Black;
    }

    public class ChartSerie
    {
        public string Name { get; set; }
        public IEnumerable<ChartEntry> Entries { get; set; }
        public SKColor Color { get; set; } = SKColors.Black;
        public SKColor OtherColor { get; set; } = SKColors.Black;
    }

    public abstract class Chart
    {
        private List<ChartEntry> m_entries;

        /// <summary>Setting the entries makes them the chart's one series.</summary>
        public List<ChartEntry> Entries
        {
            get => m_entries;
            set
            {
                m_entries = value;
                Series = value == null ? null : new List<ChartSerie> { new ChartSerie { Entries = value } };
            }
        }

        public List<ChartSerie> Series { get; private set; }
        public float LabelTextSize { get; set; } = 16;
        public float ValueLabelTextSize { get; set; } = 16;
        public ValueLabelOption ValueLabelOption { get; set; } = ValueLabelOption.TopOfElement;
        public Orientation LabelOrientation { get; set; } = Orientation.Horizontal;
        public Orientation ValueLabelOrientation { get; set; } = Orientation.Horizontal;
        public bool ShowYAxisLines { get; set; }
        public SKColor LabelColor { get; set; } = SKColors.Gray;
        public SKColor BackgroundColor { get; set; } = SKColors.White;
        public SKPaint YAxisTextPaint { get; } = new SKPaint();
        public bool IsAnimating { get; private set; }

        /// <summary>Runs the entrance (or exit) animation to its end; here it has no frames to draw.</summary>
        public async Task AnimateAsync(bool entrance, CancellationToken token = default)
        {
            IsAnimating = true;
            try
            {
                await Task.Yield();
                token.ThrowIfCancellationRequested();
            }
            finally
            {
                IsAnimating = false;
            }
        }
    }

    public class LineChart : Chart
    {
    }
}

namespace Microcharts.Maui
{
    public class ChartView : ContentView
    {
        public static readonly BindableProperty ChartProperty =
            BindableProperty.Create(nameof(Chart), typeof(Chart), typeof(ChartView));

        public Chart Chart
        {
            get => (Chart)GetValue(ChartProperty);
            set => SetValue(ChartProperty, value);
        }
    }

    public static class MicrochartsExtensions
    {
        /// <summary>The chart views need no handler of their own here.</summary>
        public static MauiAppBuilder UseMicrocharts(this MauiAppBuilder builder) => builder;
    }
}
