// Stand-in for CommunityToolkit.Maui (not served here): only the members this app calls.
// A toast has no screen here: Show prints its text to the console.
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Core
{
    public enum ToastDuration { Short, Long }

    public interface IToast
    {
        string Text { get; }
        Task Show(CancellationToken token = default);
    }
}

namespace CommunityToolkit.Maui.Alerts
{
    public class Toast : IToast
    {
        public string Text { get; private init; } = "";

        public static IToast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14)
            => new Toast { Text = message };

        public Task Show(CancellationToken token = default)
        {
            token.ThrowIfCancellationRequested();
            Console.WriteLine("toast: " + Text);
            return Task.CompletedTask;
        }
    }
}
