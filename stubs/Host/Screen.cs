// Part of the iOS host stand-in: the screen as text. It prints the page on screen (title, labels,
// entries, buttons, pickers, switches, dates and the items of each collection) and carries out the
// typed commands on it.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using Microsoft.Maui.Controls.Internals;

namespace ObleVel.Host;

public sealed class Screen(AppHost host)
{
    string lastPrinted;

    /// <summary>The page the user sees: the top modal page, else the Shell's current page.</summary>
    public Page CurrentPage => host.Loop.Invoke(() =>
    {
        var shell = host.Window.Page as Shell;
        RealizeShellPage();
        var modal = (shell?.Navigation ?? host.Window.Navigation).ModalStack.LastOrDefault();
        var page = modal ?? shell?.CurrentPage ?? host.Window.Page;
        AppHost.EnablePlatform(host.Window.Page);
        AppHost.EnablePlatform(page);
        return page;
    });

    /// <summary>
    /// Takes one input line as the user typed it: the answer to a waiting dialog, else a command;
    /// then waits until the app is quiet and prints the page when it changed.
    /// </summary>
    public void Input(string line)
    {
        if (host.HasPendingDialog)
            host.AnswerDialog(line);
        else
            Execute(line);
        host.WaitQuiet();
        if (RealizeShellPage())
            host.WaitQuiet();
        if (!host.HasPendingDialog)
            PrintIfChanged();
    }

    /// <summary>
    /// Without a platform nothing asks the Shell's current content for its page: the host does, as
    /// a screen would when it shows it. True when the page was created now.
    /// </summary>
    bool RealizeShellPage() => host.Loop.Invoke(() =>
    {
        if ((host.Window.Page as Shell)?.CurrentItem?.CurrentItem?.CurrentItem is not IShellContentController { Page: null } content)
            return false;
        content.GetOrCreateContent();
        return true;
    });

    /// <summary>Carries out one command.</summary>
    public void Execute(string line)
    {
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string rest = line.Trim().Length > words[0].Length ? line.Trim()[words[0].Length..].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "show": lastPrinted = null; break;
                case "tap": Tap(rest); break;
                case "type": On<Entry>(words, e => e.Text = words.Length > 2 ? words[2] : ""); break;
                case "pick": On<Picker>(words, p => Pick(p, words.Length > 2 ? words[2] : "")); break;
                case "toggle": On<Switch>(words, s => s.IsToggled = !s.IsToggled); break;
                case "date": On<DatePicker>(words, d => d.Date = DateTime.ParseExact(words[2], "yyyy-MM-dd", CultureInfo.InvariantCulture)); break;
                case "go": host.Loop.Invoke(() => Shell.Current.GoToAsync(rest).ContinueWith(t => host.Output.WriteLine("[host] " + t.Exception.InnerException.Message), TaskContinuationOptions.OnlyOnFaulted)); break;
                case "back": Back(); break;
                default: host.Output.WriteLine("commands: show, tap TEXT, type NAME TEXT, pick NAME ITEM, toggle NAME, date NAME yyyy-mm-dd, go ROUTE, back, quit"); return;
            }
        }
        catch (Exception e)
        {
            host.Output.WriteLine("[host] " + e.Message);
        }
    }

    /// <summary>
    /// Prints what changed since the last print: the whole page when another page is shown, else
    /// its title and the lines that changed.
    /// </summary>
    public void PrintIfChanged()
    {
        string text = Describe();
        var lines = text.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        var last = lastPrinted?.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        if (last == null || last[0] != lines[0])
            host.Output.Write(text);
        else if (text != lastPrinted)
            host.Output.WriteLine(string.Join(Environment.NewLine, lines.Where((line, i) => i == 0 || i >= last.Length || last[i] != line)));
        lastPrinted = text;
    }

    public string Describe() => host.Loop.Invoke(() =>
    {
        var page = CurrentPage;
        var text = new StringBuilder();
        text.AppendLine($"== {page.Title} ==");
        Walk(page, page, text, "");
        return text.ToString();
    });

    void Back() => host.Loop.Invoke(() =>
    {
        var navigation = (host.Window.Page as Shell)?.Navigation ?? host.Window.Navigation;
        _ = navigation.ModalStack.Count > 0 ? navigation.PopModalAsync() : Shell.Current.GoToAsync("..");
    });

    void Tap(string text) => host.Loop.Invoke(() =>
    {
        var page = CurrentPage;
        var element = All(page).OfType<Button>().FirstOrDefault(b => b.IsVisible && b.Text == text) as Element
            ?? All(page).FirstOrDefault(e => e is Label l && LabelText(l) == text);
        if (element is Button button)
        {
            // On iOS a tap on a disabled button does nothing, while this host refuses the command
            // and reports that the button is disabled.
            if (!button.IsEnabled)
                throw new InvalidOperationException($"the button \"{text}\" is disabled");
            ((IButton)button).Clicked();
            return;
        }
        for (var e = element; e != null; e = e.Parent)
            if (e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap)
            {
                var send = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                send.Invoke(tap, send.GetParameters().Select(p => p.ParameterType == typeof(View) ? view : null).ToArray());
                return;
            }
        throw new InvalidOperationException($"no button \"{text}\" on this page");
    });

    void On<T>(string[] words, Action<T> action) where T : Element => host.Loop.Invoke(() =>
    {
        var page = CurrentPage;
        string name = words.Length > 1 ? words[1] : "";
        var element = All(page).OfType<T>().FirstOrDefault(e => NameOf(page, e) == name)
            ?? throw new InvalidOperationException($"no {typeof(T).Name} named {name} on this page");
        action(element);
    });

    static void Pick(Picker picker, string item)
    {
        // Items are matched by ToString, and Walk lists them the same way, so
        // Picker.ItemDisplayBinding is ignored: when the app sets one, the text typed and printed
        // here can differ from what the picker shows on a device.
        var items = (picker.ItemsSource?.Cast<object>() ?? picker.Items).ToList();
        var chosen = items.FirstOrDefault(i => i?.ToString() == item) ?? throw new InvalidOperationException($"no item \"{item}\" in the picker");
        picker.SelectedItem = chosen;
    }

    static IEnumerable<Element> All(Element root)
    {
        yield return root;
        foreach (var child in Children(root))
            foreach (var e in All(child))
                yield return e;
    }

    static IEnumerable<Element> Children(Element element) =>
        element is CommunityToolkit.Maui.Views.Expander expander
            ? ((IVisualTreeElement)expander).GetVisualChildren().OfType<Element>()
            : ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>();

    /// <summary>An element's x:Name, else the name of the property it is bound to.</summary>
    static string NameOf(Page page, Element element)
    {
        for (Element scope = element; scope != null; scope = scope.Parent)
            if (NameScope.GetNameScope(scope) is NameScope names)
            {
                var table = (IDictionary)typeof(NameScope).GetField("_names", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(names);
                foreach (DictionaryEntry entry in table)
                    if (entry.Value == element)
                        return (string)entry.Key;
            }
        var property = element switch
        {
            Entry => Entry.TextProperty,
            Picker => Picker.SelectedItemProperty,
            Switch => Switch.IsToggledProperty,
            DatePicker => DatePicker.DateProperty,
            ItemsView => ItemsView.ItemsSourceProperty,
            _ => null
        };
        return property == null ? null : BoundPath(element, property);
    }

    static string BoundPath(BindableObject bindable, BindableProperty property)
    {
        var context = typeof(BindableObject).GetMethod("GetContext", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bindable, [property]);
        var bindings = context?.GetType().GetField("Bindings", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(context);
        var binding = bindings?.GetType().GetMethod("GetValue", Type.EmptyTypes)?.Invoke(bindings, null);
        return (binding as Binding)?.Path;
    }

    static string LabelText(Label label) => label.FormattedText?.ToString() ?? label.Text;

    static void Walk(Page page, Element element, StringBuilder text, string indent)
    {
        if (element is VisualElement { IsVisible: false })
            return;
        string name = NameOf(page, element);
        switch (element)
        {
            case Label label when !string.IsNullOrEmpty(LabelText(label)):
                text.AppendLine(indent + LabelText(label));
                break;
            case Entry entry:
                text.AppendLine($"{indent}[entry {name}] \"{entry.Text}\"" + (string.IsNullOrEmpty(entry.Placeholder) ? "" : $" ({entry.Placeholder})"));
                break;
            case Button button:
                text.AppendLine($"{indent}[button {button.Text}]" + (button.IsEnabled ? "" : " (disabled)"));
                break;
            case Picker picker:
                var items = (picker.ItemsSource?.Cast<object>() ?? picker.Items).Select(i => i?.ToString());
                text.AppendLine($"{indent}[picker {name}] {picker.SelectedItem ?? "-"} of: {string.Join(", ", items)}");
                break;
            case Switch toggle:
                text.AppendLine($"{indent}[switch {name}] {(toggle.IsToggled ? "on" : "off")}");
                break;
            case DatePicker date:
                text.AppendLine($"{indent}[date {name}] {date.Date:yyyy-MM-dd}");
                break;
            case ItemsView list:
                var source = list.ItemsSource?.Cast<object>().ToList() ?? [];
                text.AppendLine($"{indent}[list {name}] {source.Count} item(s)");
                foreach (var item in source)
                    text.AppendLine(indent + "  - " + DescribeItem(page, list.ItemTemplate, item));
                return;
        }
        foreach (var child in Children(element))
            Walk(page, child, text, indent);
    }

    static string DescribeItem(Page page, DataTemplate template, object item)
    {
        if (template == null)
            return item?.ToString();
        var content = (template is DataTemplateSelector selector ? selector.SelectTemplate(item, null) : template).CreateContent();
        var view = content as Element ?? (content as ViewCell)?.View;
        if (view is BindableObject bindable)
            bindable.BindingContext = item;
        var text = new StringBuilder();
        Walk(page, view, text, "");
        return string.Join(" | ", text.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }
}
