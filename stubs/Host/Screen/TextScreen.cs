// Part of the Xamarin.Forms platform stand-in: the text screen. It shows the current page (the top modal page first,
// else the main page, down through navigation and tabbed pages) as a numbered list of what a person sees, and plays
// the person's part: `tap N`, `type N text`, `back`, `show`, `quit`; a finger's gestures: `swipe N` (a list row to its
// swipe items), `refresh N` (pull the list that holds item N down), `press N` / `release N` (hold a button). A label's
// tappable spans show as links of their own. Pages get Appearing/Disappearing as they come
// and go, and alerts, action sheets and prompts show over the page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs.Host
{
    public class ScreenItem
    {
        public string Text;
        public Action Tap;
        public Action<string> Type;
        public Action Swipe;
        public Action Refresh;
        public Action Press;
        public Action Release;
    }

    public class TextScreen
    {
        /// <summary>
        /// How an app's own views (those this screen does not know, e.g. a web view) show: by type, base types too.
        /// </summary>
        public static readonly Dictionary<Type, Func<View, IEnumerable<ScreenItem>>> Views = new Dictionary<Type, Func<View, IEnumerable<ScreenItem>>>();

        /// <summary>A line over the page, e.g. a progress dialog's "please wait".</summary>
        public static string Status;

        readonly UiLoop loop;
        readonly List<object> dialogs = new List<object>();
        List<ScreenItem> items = new List<ScreenItem>();
        List<Page> shown = new List<Page>();
        string printed;
        Action swipe, refresh; // the gestures of the row and the list being added

        public TextScreen(UiLoop loop)
        {
            this.loop = loop;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => dialogs.Add(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => dialogs.Add(args));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => dialogs.Add(args));
        }

        /// <summary>Prints the screen when it differs from what was printed last (or always).</summary>
        public void Print(bool always = false)
        {
            var text = Current();
            if (always || text != printed)
                Console.Write(text);
            printed = text;
        }

        /// <summary>The screen as it is now (the pages on it have appeared).</summary>
        public string Current()
        {
            TrackPages();
            return Build();
        }

        public void Execute(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return;
            ScreenItem item = null;
            if (parts.Length > 1 && int.TryParse(parts[1], out var n) && n >= 1 && n <= items.Count)
                item = items[n - 1];
            switch (parts[0])
            {
                case "tap" when item?.Tap != null: item.Tap(); break;
                case "type" when item?.Type != null: item.Type(parts.Length > 2 ? parts[2] : ""); break;
                case "swipe" when item?.Swipe != null: item.Swipe(); break;
                case "refresh" when item?.Refresh != null: item.Refresh(); break;
                case "press" when item?.Press != null: item.Press(); break;
                case "release" when item?.Release != null: item.Release(); break;
                case "back": Back(); break;
                case "show": Print(true); break;
                case "quit": loop.Stop(); break;
                case "tap":
                case "type":
                case "swipe":
                case "refresh":
                case "press":
                case "release": Console.WriteLine("(no item to " + parts[0] + " there)"); break;
                default: Console.WriteLine("commands: tap N | type N text | swipe N | refresh N | press N | release N | back | show | quit"); break;
            }
        }

        void Back()
        {
            if (dialogs.Count > 0)
            {
                Answer(dialogs[dialogs.Count - 1], null);
                return;
            }
            var popup = Popups.LastOrDefault();
            if (popup != null)
            {
                if (!popup.SendBackButtonPressed())
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(popup);
                return;
            }
            var app = Application.Current;
            var modal = app.MainPage?.Navigation.ModalStack.LastOrDefault();
            var top = modal ?? app.MainPage;
            // A back press on the root page that no page handles only prints a line here and
            // leaves the loop running. On Android the activity's own back handling would then take
            // the app off the screen.
            if (top == null || top.SendBackButtonPressed())
                return;
            if (modal != null)
                app.MainPage.Navigation.PopModalAsync();
            else
                Console.WriteLine("(the app goes to the background; `quit` ends it)");
        }

        // A dialog's answer: the button's text, or null for back (cancel).
        void Answer(object dialog, string answer)
        {
            dialogs.Remove(dialog);
            switch (dialog)
            {
                case AlertArguments alert: alert.SetResult(answer != null && answer == alert.Accept); break;
                case ActionSheetArguments sheet: sheet.SetResult(answer ?? sheet.Cancel); break;
                case PromptArguments prompt: prompt.SetResult(answer); break;
            }
        }

        static IEnumerable<Page> Chain(Page page)
        {
            while (page != null)
            {
                yield return page;
                page = page is NavigationPage nav ? nav.CurrentPage
                    : page is MultiPage<Page> tabs ? tabs.CurrentPage
                    : page is CarouselPage carousel ? carousel.CurrentPage
                    : page is FlyoutPage flyout ? flyout.Detail
                    : null;
            }
        }

        // The top popup (Rg.Plugins.Popup's own stack) shows over the pages.
        Page Root => (Page)Popups.LastOrDefault() ?? Under;

        Page Under => Application.Current?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? Application.Current?.MainPage;

        static IReadOnlyList<Rg.Plugins.Popup.Pages.PopupPage> Popups => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack;

        // The platform's part: the pages now on screen are enabled and appear, those gone disappear.
        void TrackPages()
        {
            var chain = Chain(Under).Concat(Popups).ToList();
            foreach (var page in chain)
                page.IsPlatformEnabled = true;
            // Each view on them has its renderer, and the pages the phone screen's size (1080 x 1920 at density 1), so
            // their layouts give the views theirs.
            foreach (var page in chain)
            {
                foreach (var visual in Descendants(page).OfType<VisualElement>())
                    visual.IsPlatformEnabled = true;
                if (page.Width <= 0)
                    page.Layout(new Rectangle(0, 0, 1080, 1920));
            }
            if (Application.Current?.MainPage is Page main)
                main.IsPlatformEnabled = true;
            foreach (var gone in shown.Where(p => !chain.Contains(p)).Reverse())
                gone.SendDisappearing();
            var before = shown;
            shown = chain;
            foreach (var come in chain.Where(p => !before.Contains(p)))
                come.SendAppearing();
        }

        static IEnumerable<Element> Descendants(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Descendants));

        string Build()
        {
            items = new List<ScreenItem>();
            var title = "";
            if (dialogs.Count > 0)
                AddDialog(dialogs[dialogs.Count - 1], ref title);
            else if (Root != null)
                AddPage(Root, ref title);
            var text = new StringBuilder("\n=== " + title + " ===\n" + (Status == null ? "" : "(" + Status + ")\n"));
            for (int i = 0; i < items.Count; i++)
                text.Append("[" + (i + 1) + "] " + items[i].Text + "\n");
            return text.ToString();
        }

        void Add(string text, Action tap = null, Action<string> type = null) =>
            items.Add(new ScreenItem { Text = text, Tap = tap, Type = type, Swipe = swipe, Refresh = refresh });

        void AddDialog(object dialog, ref string title)
        {
            switch (dialog)
            {
                case AlertArguments alert:
                    title = "alert: " + alert.Title;
                    if (!string.IsNullOrEmpty(alert.Message))
                        Add(alert.Message);
                    if (alert.Accept != null)
                        Add("button: " + alert.Accept, () => Answer(dialog, alert.Accept));
                    if (alert.Cancel != null)
                        Add("button: " + alert.Cancel, () => Answer(dialog, null));
                    break;
                case ActionSheetArguments sheet:
                    title = "choose: " + sheet.Title;
                    foreach (var button in new[] { sheet.Destruction }.Concat(sheet.Buttons ?? new string[0]).Concat(new[] { sheet.Cancel }).Where(b => b != null))
                        Add("button: " + button, () => Answer(dialog, button));
                    break;
                case PromptArguments prompt:
                    title = "prompt: " + prompt.Title;
                    Add(prompt.Message ?? "");
                    Add("entry: <" + prompt.Placeholder + ">", type: text => Answer(dialog, text));
                    Add("button: " + prompt.Cancel, () => Answer(dialog, null));
                    break;
            }
        }

        void AddPage(Page page, ref string title)
        {
            title = string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title;
            switch (page)
            {
                case NavigationPage nav:
                    AddPage(nav.CurrentPage, ref title);
                    break;
                case MultiPage<Page> tabs:
                    foreach (var tab in tabs.Children)
                        Add("tab: " + tab.Title + (tab == tabs.CurrentPage ? " (shown)" : ""), () => tabs.CurrentPage = tab);
                    var inner = "";
                    if (tabs.CurrentPage != null)
                        AddPage(tabs.CurrentPage, ref inner);
                    break;
                case CarouselPage carousel: // the page shown; the app moves between its pages
                    AddPage(carousel.CurrentPage, ref title);
                    break;
                case FlyoutPage flyout:
                    AddPage(flyout.Detail, ref title);
                    break;
                case ContentPage content:
                    AddView(content.Content, null);
                    break;
            }
        }

        static Action TapOf(View view)
        {
            var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            return tap == null ? (Action)null : () => tap.SendTapped(view);
        }

        void AddView(Element element, Action containerTap)
        {
            if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0))
                return;
            if (!(element is View view))
                return;
            var tap = TapOf(view) ?? containerTap;
            for (var type = view.GetType(); type != typeof(View); type = type.BaseType)
                if (Views.TryGetValue(type, out var render))
                {
                    foreach (var rendered in render(view))
                    {
                        rendered.Swipe = rendered.Swipe ?? swipe;
                        rendered.Refresh = rendered.Refresh ?? refresh;
                        items.Add(rendered);
                    }
                    return;
                }
            switch (view)
            {
                case Label label:
                    var text = label.FormattedText?.ToString() ?? label.Text;
                    if (!string.IsNullOrEmpty(text))
                        Add(text, tap);
                    // A finger on a span raises the span's own tap, with the label as its sender (as the platforms do).
                    foreach (var span in label.FormattedText?.Spans ?? new List<Span>())
                        foreach (var spanTap in span.GestureRecognizers.OfType<TapGestureRecognizer>())
                            Add("link: " + span.Text, () => spanTap.SendTapped(label));
                    return;
                case Button button:
                    // A disabled button still gets a line here, marked "(disabled)".
                    Add("button: " + button.Text + (button.IsEnabled ? "" : " (disabled)"), button.SendClicked);
                    return;
                case Entry entry:
                    Add((entry.IsPassword ? "password " : "") + "entry: " + Shown(entry.Text, entry.Placeholder, entry.IsPassword), tap, t => entry.Text = t);
                    return;
                case Editor editor:
                    Add("editor: " + Shown(editor.Text, editor.Placeholder, false), tap, t => editor.Text = t);
                    return;
                case SearchBar search:
                    Add("search: " + Shown(search.Text, search.Placeholder, false), tap, t => { search.Text = t; search.OnSearchButtonPressed(); });
                    return;
                case Switch toggle:
                    Add("switch: " + (toggle.IsToggled ? "on" : "off"), () => toggle.IsToggled = !toggle.IsToggled);
                    return;
                case CheckBox check:
                    Add("check: " + (check.IsChecked ? "[x]" : "[ ]"), () => check.IsChecked = !check.IsChecked);
                    return;
                // A tap moves to the next item and wraps to the first: with 3 items, index 2 gives
                // 0, and -1 (nothing chosen) also gives 0. An empty picker goes to -1. A real
                // picker instead opens a list to choose from.
                case Picker picker:
                    Add("picker: " + (picker.SelectedItem ?? picker.Title), () =>
                        picker.SelectedIndex = picker.Items.Count == 0 ? -1 : (picker.SelectedIndex + 1) % picker.Items.Count);
                    return;
                case DatePicker date: // `type N yyyy-MM-dd` picks a day
                    Add("date: " + date.Date.ToString("yyyy-MM-dd"), tap, t =>
                    {
                        if (DateTime.TryParse(t, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var day))
                            date.Date = day;
                    });
                    return;
                // An image with no tap gesture, its own or its container's, takes no line at all,
                // though a real one is drawn.
                case Image image:
                    if (tap != null)
                        Add("image: " + ((image.Source as FileImageSource)?.File ?? "picture"), tap);
                    return;
                // Frames come only from a picture file typed after the item, never from a camera.
                // A file that is missing or holds no code only prints a line.
                case ZXing.Net.Mobile.Forms.ZXingScannerView camera:
                    Add("camera: type N FILE to hold a picture before it", tap, path =>
                    {
                        if (!System.IO.File.Exists(path))
                            Console.WriteLine("(no picture at " + path + ")");
                        else if (camera.ScanImage(System.IO.File.ReadAllBytes(path)) == null)
                            Console.WriteLine("(the camera finds no code)");
                    });
                    return;
                // Only the source shows: no page is loaded, so this screen never causes the
                // WebView's Navigating or Navigated events, as a real renderer would.
                case WebView web:
                    Add("web page: " + ((web.Source as UrlWebViewSource)?.Url ?? (web.Source is HtmlWebViewSource ? "(html)" : "")), tap);
                    return;
                // Only the cells show here. The ListView's header, footer and group headers take
                // no line, and its own pull to refresh (IsPullToRefreshEnabled) is not offered as
                // a `refresh` gesture.
                case ListView list:
                    var cells = list.TemplatedItems;
                    for (int i = 0; i < cells.Count; i++)
                    {
                        int index = i;
                        AddCell(cells[i], () => list.NotifyRowTapped(index, cells[index]));
                    }
                    return;
                // Every item of the source is built at once, and no Header, Footer or EmptyView
                // shows. An empty or null source therefore gives no line, where a real
                // CollectionView would show its EmptyView.
                case ItemsView itemsView:
                    foreach (var item in itemsView.ItemsSource ?? new object[0])
                        AddItem(itemsView, item);
                    return;
                case Syncfusion.SfPullToRefresh.XForms.SfPullToRefresh pull:
                    var outerRefresh = refresh;
                    refresh = pull.Refresh;
                    Add(pull.IsRefreshing ? "(refreshing …)" : "(pull down to refresh)");
                    AddChildren(view, tap);
                    refresh = outerRefresh;
                    return;
                case Syncfusion.ListView.XForms.ListViewItem row when row.ItemData != null:
                    var holder = row.Parent;
                    while (holder != null && !(holder is Syncfusion.ListView.XForms.SfListView))
                        holder = holder.Parent;
                    var outerSwipe = swipe;
                    if (holder is Syncfusion.ListView.XForms.SfListView swiped && swiped.AllowSwiping && swiped.RightSwipeTemplate != null)
                        swipe = () => swiped.SwipeItem(row.ItemData);
                    AddChildren(view, tap);
                    swipe = outerSwipe;
                    return;
            }
            AddChildren(view, tap);
        }

        /// <summary>
        /// A Grid child that a later child hides cell for cell takes no line here, where a real
        /// platform draws it underneath that child.
        /// </summary>
        void AddChildren(View view, Action tap)
        {
            var children = ((IElementController)view).LogicalChildren;
            for (int i = 0; i < children.Count; i++)
                // A grid's child that a later, visible, opaque child filling its cells covers cell for cell is out of sight.
                if (!(view is Grid && children.Skip(i + 1).OfType<View>().Any(over => Covers(over, (View)children[i]))))
                    AddView(children[i], tap);
        }

        static bool Covers(View over, View under) =>
            over.IsVisible && over.Opacity >= 1 && !over.BackgroundColor.IsDefault && over.BackgroundColor.A >= 1
            && over.HorizontalOptions.Alignment == LayoutAlignment.Fill && over.VerticalOptions.Alignment == LayoutAlignment.Fill
            && Grid.GetRow(over) <= Grid.GetRow(under) && Grid.GetRow(over) + Grid.GetRowSpan(over) >= Grid.GetRow(under) + Grid.GetRowSpan(under)
            && Grid.GetColumn(over) <= Grid.GetColumn(under) && Grid.GetColumn(over) + Grid.GetColumnSpan(over) >= Grid.GetColumn(under) + Grid.GetColumnSpan(under);

        void AddItem(ItemsView itemsView, object item)
        {
            var template = itemsView.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, itemsView) : itemsView.ItemTemplate;
            Action select = itemsView is SelectableItemsView selectable ? () => selectable.SelectedItem = item : (Action)null;
            if (template?.CreateContent() is View content)
            {
                content.BindingContext = item;
                content.Parent = itemsView;
                AddView(content, select);
            }
            else
                Add(item?.ToString(), select);
        }

        void AddCell(Cell cell, Action tap)
        {
            switch (cell)
            {
                case TextCell text: Add(text.Text + (string.IsNullOrEmpty(text.Detail) ? "" : " — " + text.Detail), tap); break;
                case SwitchCell toggle: Add(toggle.Text + ": " + (toggle.On ? "on" : "off"), () => toggle.On = !toggle.On); break;
                case EntryCell entry: Add(entry.Label + " entry: " + Shown(entry.Text, entry.Placeholder, false), tap, t => entry.Text = t); break;
                case ViewCell viewCell: AddView(viewCell.View, tap); break;
            }
        }

        static string Shown(string text, string placeholder, bool password) =>
            string.IsNullOrEmpty(text) ? "<" + placeholder + ">" : password ? new string('*', text.Length) : "\"" + text + "\"";
    }
}
