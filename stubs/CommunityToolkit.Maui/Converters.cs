// Stand-in for CommunityToolkit.Maui (not served here): only the members this app calls.
// The value converters and the behavior the app's XAML and code use, and the XAML namespace.
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Input;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Behaviors")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Converters")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui.Converters
{
    /// <summary>A converter whose result depends on the value only; it does not convert back.</summary>
    public abstract class OneWayConverter : IValueConverter
    {
        public abstract bool ConvertFrom(object? value);

        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => ConvertFrom(value);

        public virtual object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }

    public class InvertedBoolConverter : OneWayConverter
    {
        public override bool ConvertFrom(object? value) => value is not true;

        public override object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => value is not true;
    }

    public class IsNullConverter : OneWayConverter
    {
        public override bool ConvertFrom(object? value) => value is null;
    }

    public class IsNotNullConverter : OneWayConverter
    {
        public override bool ConvertFrom(object? value) => value is not null;
    }

    /// <summary>A value that is not a string counts as empty only when it is null.</summary>
    public class IsStringNullOrEmptyConverter : OneWayConverter
    {
        public override bool ConvertFrom(object? value) => value is string s ? string.IsNullOrEmpty(s) : value is null;
    }

    public class IsStringNotNullOrEmptyConverter : OneWayConverter
    {
        public override bool ConvertFrom(object? value) => value is string s ? !string.IsNullOrEmpty(s) : value is not null;
    }

    public class IsListNullOrEmptyConverter : OneWayConverter
    {
        public override bool ConvertFrom(object? value) => value is not IEnumerable list || !list.GetEnumerator().MoveNext();
    }
}

namespace CommunityToolkit.Maui.Behaviors
{
    /// <summary>Runs Command whenever the element it is attached to raises the event named EventName.</summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        private EventInfo? m_event;
        private Delegate? m_handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand? Command
        {
            get => (ICommand?)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnElementBindingContextChanged;
            m_event = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"{bindable.GetType().Name} has no event {EventName}");
            m_handler = Delegate.CreateDelegate(m_event.EventHandlerType!, this,
                typeof(EventToCommandBehavior).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance)!);
            m_event.AddEventHandler(bindable, m_handler);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            m_event?.RemoveEventHandler(bindable, m_handler);
            bindable.BindingContextChanged -= OnElementBindingContextChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnElementBindingContextChanged(object? sender, EventArgs e) => BindingContext = ((BindableObject)sender!).BindingContext;

        /// <summary>
        /// Command always gets null as its parameter here, and only CanExecute(null) is checked;
        /// the toolkit's behavior can pass a CommandParameter instead.
        /// </summary>
        private void OnEvent(object? sender, EventArgs e)
        {
            if (Command?.CanExecute(null) == true)
                Command.Execute(null);
        }
    }
}

namespace CommunityToolkit.Maui.Core.Extensions
{
    public static class ObservableCollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items) => new(items);
    }
}

namespace CommunityToolkit.Maui.Storage
{
    /// <summary>Outcome of saving a file.</summary>
    public record FileSaverResult(string? FilePath, Exception? Exception);
}
