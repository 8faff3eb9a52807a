// Stand-in for CommunityToolkit.Maui, which is not served here: only the members that the app uses
// (UseMauiCommunityToolkit, the Expander under the toolkit's XAML namespace, the Core namespaces).
using CommunityToolkit.Maui.Core;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        /// <summary>The toolkit needs no services for the members used here.</summary>
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
    }
}

namespace CommunityToolkit.Maui.Core
{
    public interface IExpander
    {
        IView Header { get; }
        IView Content { get; }
        bool IsExpanded { get; set; }
    }
}

namespace CommunityToolkit.Maui.Core.Extensions
{
    using System.Collections.ObjectModel;

    public static class ObservableCollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items) => new(items ?? []);
    }
}

namespace CommunityToolkit.Maui.Views
{
    /// <summary>A header that, when tapped, shows or hides its content.</summary>
    public class Expander : ContentView, IExpander
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(IView), typeof(Expander),
            propertyChanged: (b, _, _) => ((Expander)b).Arrange());

        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false,
            propertyChanged: (b, _, _) => ((Expander)b).Arrange());

        public static new readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(IView), typeof(Expander),
            propertyChanged: (b, _, _) => ((Expander)b).Arrange());

        readonly VerticalStackLayout layout = new();

        public Expander()
        {
            base.Content = layout;
            var tap = new TapGestureRecognizer();
            // Here a tap anywhere on the expander toggles it, shown content included, because the
            // recognizer is on the whole view; in the toolkit, only a tap on the header toggles
            // it.
            tap.Tapped += (_, _) => IsExpanded = !IsExpanded;
            GestureRecognizers.Add(tap);
        }

        public IView Header { get => (IView)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

        public new IView Content { get => (IView)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        public bool IsExpanded { get => (bool)GetValue(IsExpandedProperty); set => SetValue(IsExpandedProperty, value); }

        void Arrange()
        {
            layout.Clear();
            if (Header != null) layout.Add(Header);
            if (IsExpanded && Content != null) layout.Add(Content);
        }
    }
}
