// Stands in for the Android host of the app (what Android gives the app on a phone): the touch screen,
// as text. It prints what the shown page displays (labels, buttons, entries, list rows, dialogs) and
// carries out one action a line: tap TEXT, type TEXT, back, wait MS, show. Taps go through the
// controls' own events, gesture recognizers, touch behaviors and commands.
using System.Collections;
using System.Reflection;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace AndroidHost;

public static class Screen
{
    record Item(string Kind, string Text, Element Element, Action Tap);

    // An alert, action sheet, prompt or picker list that Android would show over the page.
    sealed class Dialog
    {
        public string Title, Message, Accept, Cancel;
        public string[] Buttons;
        public Entry Entry;
        public Action<string> Close;
    }

    static readonly List<Dialog> dialogs = new();
    static readonly System.Runtime.CompilerServices.ConditionalWeakTable<ItemsView, Dictionary<object, View>> realized = new();
    static List<Item> items;
    static HashSet<Element> seen;
    static int layer; // where the topmost layer's items (the ones that take taps) start

    internal static Task<T> ShowDialog<T>(string title, string message, Entry entry, string[] buttons, string accept, string cancel)
    {
        var done = new TaskCompletionSource<T>();
        var d = new Dialog { Title = title, Message = message, Entry = entry, Buttons = buttons?.Where(b => b != null).ToArray(), Accept = accept, Cancel = cancel };
        d.Close = pressed =>
        {
            dialogs.Remove(d);
            object result = typeof(T) == typeof(bool) ? pressed != null && pressed == accept
                : entry != null ? (pressed != null && pressed == accept ? entry.Text : null)
                : pressed;
            done.TrySetResult((T)result);
        };
        dialogs.Add(d);
        return done.Task;
    }

    /// <summary>What the screen shows now, one line per item.</summary>
    public static string Text()
    {
        Render();
        var page = Shown(Top());
        return string.Join(Environment.NewLine, items.Select(i => i.Kind == "" ? i.Text : $"{i.Kind}: {i.Text}")
            .Prepend($"--- {page?.GetType().Name}" + (string.IsNullOrEmpty(page?.Title) ? "" : $": {page.Title}")));
    }

    /// <summary>Carries out one action line (tap/type/back/wait/show), lets the app work, prints the screen.</summary>
    public static void Do(string line)
    {
        var (cmd, arg) = line.Trim().IndexOf(' ') is var i and > 0 ? (line.Trim()[..i], line.Trim()[(i + 1)..]) : (line.Trim(), "");
        switch (cmd)
        {
            case "tap": Host.Dispatcher.Dispatch(() => Tap(arg)); break;
            case "type": Host.Dispatcher.Dispatch(() => Type(arg)); break;
            case "back": Host.Dispatcher.Dispatch(Back); break;
            case "wait" when int.TryParse(arg, out var ms): Host.Pump(TimeSpan.FromMilliseconds(ms)); break;
            case "show": break;
            default: Console.WriteLine($"unknown: {line}"); return;
        }
        // A person takes about a second between taps (the app drops a second tap on the same view
        // within a second), so an action runs on for that long, and until the app settles.
        if (cmd is "tap" or "type" or "back")
            Host.Pump(TimeSpan.FromMilliseconds(800));
        if (cmd != "wait")
            Host.Settle(300, 1500);
        try { Host.Run(() => { Console.WriteLine(Text()); return Task.CompletedTask; }); }
        catch (Exception e) { Host.Report(e); }
    }

    static Window Window => Host.Window;
    static Page Top() => Window?.Navigation.ModalStack.LastOrDefault() ?? Window?.Page;

    // The page that shows inside containers.
    static Page Shown(Page p) => p switch
    {
        Shell s => Shown(s.CurrentPage) ?? s,
        NavigationPage n => Shown(n.CurrentPage) ?? n,
        FlyoutPage f => f.IsPresented ? f.Flyout : Shown(f.Detail),
        TabbedPage t => Shown(t.CurrentPage) ?? t,
        _ => p
    };

    static void Render()
    {
        items = new();
        seen = new();
        layer = 0;
        var top = Top();
        var page = Shown(top);
        if (page == null)
            return;
        var shell = Window.Page as Shell;
        if (shell != null && top == shell && shell.FlyoutBehavior == FlyoutBehavior.Flyout && shell.Navigation.NavigationStack.Count <= 1)
            Add("button", "☰", shell, () => shell.FlyoutIsPresented = true);
        Walk(NavigationPage.GetTitleView(page), null);
        Walk(Shell.GetTitleView(page), null);
        foreach (var t in page.ToolbarItems)
            Add("toolbar", t.Text ?? Name(t.IconImageSource), t, () => ((IMenuItemController)t).Activate());
        Walk(page, null);

        if (shell != null && shell.FlyoutIsPresented && top == shell)
        {
            layer = items.Count;
            Add("", "--- flyout", shell, null);
            var flyout = (IShellController)shell;
            Walk(flyout.FlyoutHeader, null);
            if (flyout.FlyoutContent != null)
                Walk(flyout.FlyoutContent, null);
            else
                foreach (var e in flyout.GenerateFlyoutGrouping().SelectMany(g => g))
                    Add("flyout", e is BaseShellItem b ? b.Title : ((MenuItem)e).Text, e, () => flyout.OnFlyoutItemSelected(e));
            Walk(flyout.FlyoutFooter, null);
        }

        if (dialogs.LastOrDefault() is { } d)
        {
            layer = items.Count;
            Add("", $"--- dialog{(string.IsNullOrEmpty(d.Title) ? "" : ": " + d.Title)}", null, null);
            if (!string.IsNullOrEmpty(d.Message))
                Add("label", d.Message, null, null);
            if (d.Entry != null)
                Walk(d.Entry, null);
            foreach (var b in new[] { d.Accept }.Concat(d.Buttons ?? []).Append(d.Cancel).Where(b => b != null))
                Add("button", b, null, () => d.Close(b));
        }
    }

    static void Add(string kind, string text, Element element, Action tap) =>
        items.Add(new Item(kind, (text ?? "").Replace("\r\n", " / ").Replace("\n", " / "), element, tap));

    static string Name(ImageSource source) => source switch
    {
        FileImageSource f => f.File,
        UriImageSource u => u.Uri?.ToString(),
        FontImageSource f => f.Glyph,
        null => null,
        _ => source.GetType().Name
    };

    static void Walk(object node, Action tap)
    {
        if (node is string s)
        {
            Add("label", s, null, tap);
            return;
        }
        if (node is not Element e || e is VisualElement { IsVisible: false } || !seen.Add(e))
            return;
        if (e is VisualElement { Handler: null })
            Host.Attach(e);
        tap = TapOf(e) ?? tap;
        switch (e)
        {
            case Label l when !string.IsNullOrEmpty(l.Text) || l.FormattedText != null:
                Add("label", l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(x => x.Text)) : l.Text, l, tap);
                break;
            case Button b:
                Add("button", b.Text ?? Name(b.ImageSource), b, tap);
                break;
            case ImageButton ib:
                Add("button", Name(ib.Source), ib, tap);
                break;
            case Image img when tap != null:
                Add("image", Name(img.Source), img, tap);
                break;
            case InputView input and (Entry or Editor or SearchBar):
                Add(input.GetType().Name.ToLowerInvariant(), (string.IsNullOrEmpty(input.Placeholder) ? "" : $"[{input.Placeholder}] ") + input.Text, input, tap);
                break;
            case Switch sw:
                Add("switch", sw.IsToggled ? "on" : "off", sw, tap);
                break;
            case CheckBox cb:
                Add("checkbox", cb.IsChecked ? "[x]" : "[ ]", cb, tap);
                break;
            case RadioButton rb when rb.Content is string text:
                Add("radio", (rb.IsChecked ? "(o) " : "( ) ") + text, rb, tap);
                return;
            case Picker p:
                Add("picker", $"{p.Title}: {(p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "")}", p, tap);
                break;
            case ActivityIndicator { IsRunning: true } ai:
                Add("busy", "...", ai, null);
                break;
            case ProgressBar pb:
                Add("progress", $"{pb.Progress:P0}", pb, null);
                break;
            case WebView wv:
                Add("web", wv.Source is UrlWebViewSource u ? u.Url : wv.Source is HtmlWebViewSource h ? $"({h.Html?.Length} chars of html)" : "", wv, null);
                break;
            case ItemsView iv:
                WalkItems(iv, tap);
                return;
            case ListView lv:
                WalkList(lv);
                return;
        }
        foreach (var child in ((IVisualTreeElement)e).GetVisualChildren())
            Walk(child, tap);
    }

    static void WalkItems(ItemsView iv, Action tap)
    {
        if (iv is StructuredItemsView sv)
            Walk(Realize(iv, sv.Header, sv.HeaderTemplate), tap);
        var list = iv.ItemsSource?.Cast<object>().ToList() ?? new();
        if (iv is CarouselView cv)
            list = list.Skip(Math.Max(0, cv.Position)).Take(1).ToList();
        if (list.Count == 0)
            Walk(Realize(iv, iv.EmptyView, iv.EmptyViewTemplate), tap);
        // Every item in the source gets a row here, with no scrolling, and each row can be tapped.
        // Android's list only makes rows for the items that fit on the screen, so on a phone the
        // items far down a long list need a scroll before they show.
        foreach (var item in list)
            Walk(Realize(iv, item, iv.ItemTemplate), iv is SelectableItemsView { SelectionMode: not SelectionMode.None } s ? () => Select(s, item) : tap);
        if (iv is StructuredItemsView sv2)
            Walk(Realize(iv, sv2.Footer, sv2.FooterTemplate), tap);
    }

    // An item's row made from the list's template, as the list would make it; kept for the next looks.
    static object Realize(ItemsView iv, object item, DataTemplate template)
    {
        if (item == null || item is View || template == null)
            return item is View or string or null ? item : item.ToString();
        if (template is DataTemplateSelector selector)
            template = selector.SelectTemplate(item, iv);
        var rows = realized.GetOrCreateValue(iv);
        if (!rows.TryGetValue(item, out var view))
        {
            rows[item] = view = (View)template.CreateContent();
            view.BindingContext = item;
            view.Parent = iv;
        }
        return view;
    }

    static void Select(SelectableItemsView view, object item)
    {
        if (view.SelectionMode == SelectionMode.Multiple)
        {
            if (!view.SelectedItems.Remove(item))
                view.SelectedItems.Add(item);
        }
        else
            view.SelectedItem = item;
    }

    static void WalkList(ListView lv)
    {
        Walk(lv.Header is View ? lv.Header : lv.Header?.ToString(), null);
        var cells = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
        for (int i = 0; i < ((IList)cells).Count; i++)
        {
            var cell = cells[i];
            int index = i;
            Action tap = () => lv.NotifyRowTapped(index, cell);
            if (cell is TextCell tc)
            {
                Add("label", tc.Text, tc, tap);
                if (!string.IsNullOrEmpty(tc.Detail))
                    Add("label", tc.Detail, tc, tap);
            }
            else if (cell is ViewCell vc)
                Walk(vc.View, tap);
        }
        Walk(lv.Footer is View ? lv.Footer : lv.Footer?.ToString(), null);
    }

    // What a touch on the element does, if the element takes touches.
    static Action TapOf(Element e)
    {
        Action tap = e switch
        {
            IButton b => () => { b.Pressed(); b.Released(); b.Clicked(); },
            RadioButton rb => () => rb.IsChecked = true,
            Switch sw => () => sw.IsToggled = !sw.IsToggled,
            CheckBox cb => () => cb.IsChecked = !cb.IsChecked,
            InputView input => () => Focus(input),
            Picker p => () => ShowDialog<string>(p.Title, null, null, p.Items.ToArray(), null, "Cancel")
                .ContinueWith(t => { if (t.Result != null) p.SelectedIndex = p.Items.IndexOf(t.Result); }, TaskScheduler.FromCurrentSynchronizationContext()),
            _ => null
        };
        if (tap == null && e is View v)
        {
            var taps = v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            var touches = v.Behaviors.Select(b => (b, m: b.GetType().GetMethod("OnAndroidTapped", [typeof(bool)]))).Where(x => x.m != null).ToList();
            if (taps.Count > 0 || touches.Count > 0)
                tap = () =>
                {
                    // The touch listener's finger down, then up.
                    foreach (var (b, m) in touches)
                    {
                        m.Invoke(b, [true]);
                        m.Invoke(b, [false]);
                    }
                    foreach (var t in taps)
                        typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(t, [v, null]);
                };
            else if (e.GetType().GetProperty("Command")?.GetValue(e) is ICommand command)
            {
                var parameter = e.GetType().GetProperty("CommandParameter")?.GetValue(e);
                tap = () => { if (command.CanExecute(parameter)) command.Execute(parameter); };
            }
        }
        // Touching a disabled control on Android does nothing. Here the tap prints "disabled"
        // instead, and none of the element's own handlers or commands run.
        if (tap != null && e is VisualElement { IsEnabled: false })
            return () => Console.WriteLine("disabled");
        return tap;
    }

    static void Focus(VisualElement view)
    {
        foreach (var other in items.Select(i => i.Element).OfType<InputView>().Where(i => i.IsFocused && i != view))
            ((IView)other).IsFocused = false;
        ((IView)view).IsFocused = true;
    }

    static void Tap(string text)
    {
        Render();
        var shown = items.Skip(layer).Where(i => i.Tap != null).ToList();
        var item = shown.FirstOrDefault(i => i.Text == text) ?? shown.FirstOrDefault(i => i.Text.Contains(text, StringComparison.OrdinalIgnoreCase));
        if (item == null)
            Console.WriteLine($"no such: {text}");
        else
            item.Tap();
    }

    static void Type(string text)
    {
        Render();
        var inputs = items.Skip(layer).Select(i => i.Element).OfType<InputView>().ToList();
        var input = inputs.FirstOrDefault(i => i.IsFocused) ?? inputs.FirstOrDefault(i => string.IsNullOrEmpty(i.Text));
        if (input == null)
        {
            Console.WriteLine("no such: entry");
            return;
        }
        // The text arrives all at once, and Completed (or the search) fires right after it, as if
        // the keyboard's action key were pressed. On a phone the text changes key by key, so
        // TextChanged fires for each character, and Completed fires only when the person presses
        // the action key.
        input.Text = text;
        switch (input)
        {
            case Entry en: ((IEntry)en).Completed(); break;
            case Editor ed: ((IEditor)ed).Completed(); break;
            case SearchBar sb: ((ISearchBar)sb).SearchButtonPressed(); break;
        }
    }

    static void Back()
    {
        if (dialogs.LastOrDefault() is { } d)
            d.Close(null);
        else if (Window.Page is Shell { FlyoutIsPresented: true } shell)
            shell.FlyoutIsPresented = false;
        else if (Window.Navigation.ModalStack.Count > 0)
        {
            if (!((IWindow)Window).BackButtonClicked())
                Window.Navigation.PopModalAsync();
        }
        else if (!((IWindow)Window).BackButtonClicked())
            Console.WriteLine("back: nothing to go back to (Android would close the app)");
    }
}
