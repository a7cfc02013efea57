// Stands in for the Android host of the app (what Android gives the app on a phone): the start. It
// installs the host's services with a data folder, starts the app (MauiProgram.CreateMauiApp), prints
// the screen once the app settles, then reads one action a line from standard input until its end.
// Usage: dotnet run --project stubs/AndroidHost [-- --data DIR] [--raw DIR]
using Microsoft.Maui.Hosting;

namespace AndroidHost;

public static class Program
{
    /// <summary>The app this host starts.</summary>
    public static Func<MauiApp> CreateApp = Teacher.MauiProgram.CreateMauiApp;

    public static int Main(string[] args)
    {
        string Arg(string name, string fallback) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault() ?? fallback;
        Host.Install(Arg("--data", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "teacher-host")), Arg("--raw", null));
        Host.Start(CreateApp);
        // The first page (the preloader) as it shows when the app starts loading, then the settled app.
        Console.WriteLine(Screen.Text());
        Host.Settle(300, 5000);
        Screen.Do("show");
        while (true)
        {
            // The app goes on running while the next action is awaited.
            var next = Task.Run(Console.ReadLine);
            while (!next.IsCompleted)
                Host.Pump(TimeSpan.FromMilliseconds(50));
            if (next.Result is not { } line)
                break;
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith('#'))
                continue;
            Console.WriteLine($"> {line.Trim()}");
            Screen.Do(line);
        }
        Host.Settle(300, 1000);
        Environment.Exit(0);
        return 0;
    }
}
