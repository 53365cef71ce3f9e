// Stands in for the phone's display: writes the shown page (and the dialog on top of it) as numbered lines of text, realizing list items as the list renderers do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    internal class ScreenText
    {
        private static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> s_realizedItems = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        private static readonly object s_nullItem = new object();

        private readonly List<ScreenNode> _nodes = new List<ScreenNode>();
        private readonly List<(int Depth, ScreenNode Node, string Line)> _lines = new List<(int, ScreenNode, string)>();
        private string _pendingHint;

        public IReadOnlyList<ScreenNode> Nodes => _nodes;

        public string Text { get; private set; }

        /// <summary>Main thread only.</summary>
        public static ScreenText Build(Page page, IReadOnlyList<DialogRequest> dialogs)
        {
            var screen = new ScreenText();
            screen.BuildPage(page);
            screen.BuildDialog(dialogs);
            screen.Text = screen.Format();
            return screen;
        }

        private string Format()
        {
            var sb = new StringBuilder();
            foreach (var (depth, node, line) in _lines)
            {
                sb.Append(' ', 2 + depth * 2);
                if (node != null)
                    sb.Append('[').Append(node.Index).Append("] ").Append(node.Description);
                else
                    sb.Append(line);
                sb.Append('\n');
            }
            return sb.ToString();
        }

        private void Header(string text)
        {
            _lines.Add((-1, null, text));
        }

        private void Line(int depth, string text)
        {
            _lines.Add((depth, null, text));
        }

        private ScreenNode Add(int depth, NodeKind kind, object target, string description, ScreenNode parent, params string[] names)
        {
            var node = new ScreenNode
            {
                Index = _nodes.Count + 1,
                Kind = kind,
                Target = target,
                Description = description,
                Parent = parent,
                Depth = depth,
            };
            if (kind == NodeKind.Input && _pendingHint != null)
            {
                node.Description += $" hint {Quote(_pendingHint)}";
                node.Names.Add(_pendingHint);
                _pendingHint = null;
            }
            foreach (var name in names)
            {
                if (!string.IsNullOrWhiteSpace(name))
                    node.Names.Add(name.Trim());
            }
            if (node.Names.Count == 0 && (kind == NodeKind.Toggle || kind == NodeKind.Input || kind == NodeKind.Picker))
                node.Names.Add(description.Split(' ')[0]);
            _nodes.Add(node);
            _lines.Add((depth, node, null));
            return node;
        }

        private void BuildPage(Page page)
        {
            if (page == null)
            {
                Header("== (no page on the screen) ==");
                return;
            }
            string title = string.IsNullOrEmpty(page.Title) ? "" : $" \"{page.Title}\"";
            Header($"== {page.GetType().FullName}{title}{(page.IsBusy ? " (busy)" : "")} ==");

            var ancestors = new List<Page>();
            for (var element = page.Parent; element != null; element = element.Parent)
            {
                if (element is Page ancestor)
                    ancestors.Insert(0, ancestor);
            }
            foreach (var shown in ancestors)
            {
                if (shown is FlyoutPage flyoutPage)
                    Add(0, NodeKind.FlyoutToggle, flyoutPage, flyoutPage.IsPresented ? "menu (close)" : "menu (open)", null, "menu");
                if (shown is MultiPage<Page> tabs)
                {
                    foreach (var child in tabs.Children)
                    {
                        string tabTitle = child.Title ?? child.GetType().Name;
                        var tab = Add(0, NodeKind.Tab, child, $"tab \"{tabTitle}\"{(tabs.CurrentPage == child ? " (selected)" : "")}", null, tabTitle);
                        tab.TabOwner = tabs;
                    }
                }
            }

            for (Element element = page; element != null; element = element.Parent)
            {
                if (element is Page owner)
                {
                    foreach (var item in owner.ToolbarItems)
                    {
                        string text = ToolbarText(item);
                        Add(0, NodeKind.ToolbarItem, item, $"toolbar \"{text}\"{(item.Order == ToolbarItemOrder.Secondary ? " (overflow menu)" : "")}{Disabled(item.IsEnabled)}", null, text);
                    }
                }
            }

            var titleView = NavigationPage.GetTitleView(page);
            if (titleView != null)
                Walk(titleView, 0, null, null);

            foreach (var child in page.LogicalChildren)
            {
                if (!(child is Page))
                    Walk(child, 0, null, null);
            }
        }

        private void BuildDialog(IReadOnlyList<DialogRequest> dialogs)
        {
            if (dialogs.Count == 0)
                return;
            var dialog = dialogs[0];
            string title = dialog.Title == null ? "" : $" \"{dialog.Title}\"";
            Header($"== {dialog.Kind}{title} ==");
            if (!string.IsNullOrEmpty(dialog.Message))
                Line(0, dialog.Message);
            if (dialog.Kind == DialogKind.Prompt)
                Line(0, $"input: \"{dialog.InitialValue}\"{(string.IsNullOrEmpty(dialog.Placeholder) ? "" : $" placeholder \"{dialog.Placeholder}\"")}");
            Line(0, "buttons: " + string.Join(" ", dialog.Buttons.Select(b => $"[{b}]")));
            if (dialogs.Count > 1)
                Line(0, $"({dialogs.Count - 1} more waiting)");
        }

        private static string ToolbarText(MenuItem item)
        {
            if (!string.IsNullOrEmpty(item.Text))
                return item.Text;
            return ImageText(item.IconImageSource) ?? "(icon)";
        }

        private static string ImageText(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                case FontImageSource font: return font.Glyph;
                default: return null;
            }
        }

        private static string Disabled(bool isEnabled) => isEnabled ? "" : " (disabled)";

        private static string Quote(string text) => "\"" + (text ?? "").Replace("\n", "\\n") + "\"";

        internal static string LabelText(Label label)
        {
            if (label.FormattedText != null && label.FormattedText.Spans.Count > 0)
                return string.Concat(label.FormattedText.Spans.Select(s => s.Text));
            return label.Text;
        }

        private static bool HasTap(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        /// <summary>
        /// Writes one element. Inside a list item or a tappable container (collector), plain texts
        /// become part of that line; only what can be acted on gets a line of its own.
        /// </summary>
        private void Walk(Element element, int depth, ScreenNode parent, ScreenNode collector)
        {
            // Only IsVisible hides an element here. An element with zero opacity, or one clipped
            // or scrolled out of sight, would not be seen on a phone but is still written.
            if (element is VisualElement visual && !visual.IsVisible)
                return;

            switch (element)
            {
                case Label label:
                    WalkLabel(label, depth, parent, collector);
                    return;
                case Button button:
                {
                    string text = !string.IsNullOrEmpty(button.Text) ? button.Text : ImageText(button.ImageSource) ?? "(icon)";
                    Add(depth, NodeKind.Button, button, $"Button {Quote(text)}{Disabled(button.IsEnabled)}", parent, text);
                    return;
                }
                case ImageButton imageButton:
                {
                    string text = ImageText(imageButton.Source) ?? "(image)";
                    Add(depth, NodeKind.Button, imageButton, $"ImageButton {Quote(text)}{Disabled(imageButton.IsEnabled)}", parent, text);
                    return;
                }
                case Entry entry:
                {
                    string shown = entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text;
                    Add(depth, NodeKind.Input, entry, $"Entry {Quote(shown)}{Placeholder(entry.Placeholder)}{Disabled(entry.IsEnabled)}", parent, entry.Placeholder, entry.IsPassword ? null : entry.Text);
                    return;
                }
                case Editor editor:
                    Add(depth, NodeKind.Input, editor, $"Editor {Quote(editor.Text)}{Placeholder(editor.Placeholder)}{Disabled(editor.IsEnabled)}", parent, editor.Placeholder, editor.Text);
                    return;
                case SearchBar searchBar:
                    Add(depth, NodeKind.Input, searchBar, $"SearchBar {Quote(searchBar.Text)}{Placeholder(searchBar.Placeholder)}", parent, searchBar.Placeholder, searchBar.Text);
                    return;
                case Switch toggle:
                    Add(depth, NodeKind.Toggle, toggle, $"Switch {(toggle.IsToggled ? "on" : "off")}{Disabled(toggle.IsEnabled)}", parent);
                    return;
                case CheckBox checkBox:
                    Add(depth, NodeKind.Toggle, checkBox, $"CheckBox {(checkBox.IsChecked ? "checked" : "unchecked")}{Disabled(checkBox.IsEnabled)}", parent);
                    return;
                case RadioButton radio:
                {
                    string text = radio.Content?.ToString();
                    Add(depth, NodeKind.Toggle, radio, $"RadioButton {Quote(text)} {(radio.IsChecked ? "checked" : "unchecked")}", parent, text);
                    return;
                }
                case Picker picker:
                {
                    string selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";
                    Add(depth, NodeKind.Picker, picker, $"Picker {Quote(picker.Title)}: {Quote(selected)} (options: {string.Join(" | ", picker.Items)})", parent, picker.Title, selected);
                    return;
                }
                case DatePicker datePicker:
                    Add(depth, NodeKind.Input, datePicker, $"DatePicker {datePicker.Date:yyyy-MM-dd}", parent);
                    return;
                case TimePicker timePicker:
                    Add(depth, NodeKind.Input, timePicker, $"TimePicker {timePicker.Time:hh\\:mm}", parent);
                    return;
                case Slider slider:
                    Add(depth, NodeKind.Input, slider, $"Slider {slider.Value} ({slider.Minimum}..{slider.Maximum})", parent);
                    return;
                case Stepper stepper:
                    Add(depth, NodeKind.Input, stepper, $"Stepper {stepper.Value} ({stepper.Minimum}..{stepper.Maximum})", parent);
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        Line(depth, "(busy)");
                    return;
                case ProgressBar progressBar:
                    Line(depth, $"ProgressBar {progressBar.Progress:P0}");
                    return;
                case WebView webView:
                {
                    string source = webView.Source is UrlWebViewSource url ? url.Url : webView.Source is HtmlWebViewSource ? "(html)" : "";
                    Add(depth, NodeKind.Other, webView, $"WebView {Quote(source)}", parent);
                    return;
                }
                case Image image:
                    if (HasTap(image))
                        Add(depth, NodeKind.Tappable, image, $"Image {Quote(ImageText(image.Source) ?? "")} (tap)", parent, ImageText(image.Source));
                    else if (HeadlessScreen.GetView(image)?.LongClickable == true)
                        Add(depth, NodeKind.Other, image, $"Image {Quote(ImageText(image.Source) ?? "")} (long press)", parent, ImageText(image.Source));
                    return;
                case RefreshView refreshView:
                    if (refreshView.IsRefreshing)
                        Line(depth, "(refreshing)");
                    WalkChildren(refreshView, depth, parent, collector);
                    return;
                case ListView listView:
                    WalkListView(listView, depth, parent);
                    return;
                case ItemsView itemsView:
                    WalkItemsView(itemsView, depth, parent);
                    return;
            }

            if (element is View view)
            {
                if (HasTap(view))
                {
                    bool? state = OnOffState(view);
                    string stateText = state == null ? "" : state.Value ? " on" : " off";
                    var tappable = Add(depth, NodeKind.Tappable, view, $"{view.GetType().Name}{stateText} (tap)", parent);
                    WalkChildren(view, depth + 1, tappable, tappable);
                    Summarize(tappable);
                    return;
                }
                ScreenNode own = CustomControl(view, depth, parent, collector);
                WalkChildren(view, depth, own ?? parent, collector);
                _pendingHint = null;
                return;
            }
            WalkChildren(element, depth, parent, collector);
        }

        private static string Placeholder(string placeholder) => string.IsNullOrEmpty(placeholder) ? "" : $" placeholder {Quote(placeholder)}";

        private void WalkChildren(Element element, int depth, ScreenNode parent, ScreenNode collector)
        {
            foreach (var child in element.LogicalChildren.ToList())
            {
                if (!(child is Page))
                    Walk(child, depth, parent, collector);
            }
        }

        /// <summary>Adds the collected texts to a list item's or tappable container's line.</summary>
        private static void Summarize(ScreenNode node)
        {
            if (node.Names.Count > 0)
                node.Description += ": " + string.Join(" | ", node.Names.Select(n => Quote(n)));
        }

        private void WalkLabel(Label label, int depth, ScreenNode parent, ScreenNode collector)
        {
            string text = LabelText(label);
            if (HasTap(label))
            {
                Add(depth, NodeKind.Tappable, label, $"Label {Quote(text)} (tap)", parent, text);
            }
            else if (!string.IsNullOrWhiteSpace(text))
            {
                if (collector != null)
                    collector.Names.Add(text.Trim());
                else
                    Add(depth, NodeKind.Text, label, $"Label {Quote(text)}", parent, text);
            }
            if (label.FormattedText != null)
            {
                foreach (var span in label.FormattedText.Spans)
                {
                    if (span.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                    {
                        var node = Add(depth + 1, NodeKind.Tappable, span, $"Span {Quote(span.Text)} (tap)", parent, span.Text);
                        node.SpanLabel = label;
                    }
                }
            }
        }

        /// <summary>
        /// Controls from other libraries (built on Forms): one with an on/off property can be
        /// toggled; a hint names the entry inside it; a childless one shows its text or title.
        /// </summary>
        private ScreenNode CustomControl(View view, int depth, ScreenNode parent, ScreenNode collector)
        {
            var type = view.GetType();
            if (type.Assembly == typeof(View).Assembly)
                return null;

            bool? state = OnOffState(view);
            if (state != null)
            {
                string text = TextProperty(view, "Text") ?? TextProperty(view, "Content");
                return Add(depth, NodeKind.Toggle, view, $"{type.Name} {(text == null ? "" : Quote(text) + " ")}{(state.Value ? "on" : "off")}{Disabled(view.IsEnabled)}", parent, text);
            }
            string hint = TextProperty(view, "Hint");
            if (!string.IsNullOrWhiteSpace(hint))
            {
                _pendingHint = hint.Trim();
                return null;
            }
            if (view.LogicalChildren.Count == 0)
            {
                string text = TextProperty(view, "Text") ?? TextProperty(view, "Title");
                if (!string.IsNullOrWhiteSpace(text))
                {
                    if (collector != null)
                        collector.Names.Add(text.Trim());
                    else
                        Add(depth, NodeKind.Text, view, $"{type.Name} {Quote(text)}", parent, text);
                }
            }
            return null;
        }

        /// <summary>The on/off state of a control from another library (IsOn, IsChecked or IsToggled), if it has one.</summary>
        internal static bool? OnOffState(View view)
        {
            if (view.GetType().Assembly == typeof(View).Assembly)
                return null;
            var property = OnOffProperty(view);
            return property == null ? (bool?)null : (bool)property.GetValue(view);
        }

        internal static PropertyInfo OnOffProperty(object target)
        {
            foreach (var name in new[] { "IsOn", "IsChecked", "IsToggled" })
            {
                var property = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property != null && property.PropertyType == typeof(bool) && property.CanWrite)
                    return property;
            }
            return null;
        }

        private static string TextProperty(object target, string name)
        {
            var property = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || property.GetIndexParameters().Length > 0)
                return null;
            var value = property.GetValue(target);
            return value is string text ? text : null;
        }

        private void WalkListView(ListView listView, int depth, ScreenNode parent)
        {
            var items = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
            Line(depth, $"ListView{(listView.IsRefreshing ? " (refreshing)" : "")}");
            WalkHeaderOrFooter(listView.Header, depth + 1, parent);
            if (listView.IsGroupingEnabled)
            {
                // Every cell of the ListView is walked here, whereas on a phone the adapter
                // creates cells only for the rows in sight.
                for (int g = 0; g < items.Count; g++)
                {
                    var group = items.GetGroup(g);
                    if (group.HeaderContent != null)
                        WalkCell(group.HeaderContent, depth + 1, parent, null, listView, -1, -1);
                    for (int i = 0; i < group.Count; i++)
                        WalkCell(group[i], depth + 1, parent, group[i].BindingContext, listView, g, i);
                }
            }
            else
            {
                for (int i = 0; i < items.Count; i++)
                    WalkCell(items[i], depth + 1, parent, items[i].BindingContext, listView, 0, i);
            }
            WalkHeaderOrFooter(listView.Footer, depth + 1, parent);
        }

        /// <summary>
        /// Only a header or footer that is itself a View or a string is written. An object that a
        /// phone would show through HeaderTemplate or FooterTemplate is left out here.
        /// </summary>
        private void WalkHeaderOrFooter(object content, int depth, ScreenNode parent)
        {
            if (content is View view)
                Walk(view, depth, parent, null);
            else if (content is string text && !string.IsNullOrWhiteSpace(text))
                Line(depth, Quote(text));
        }

        private void WalkCell(Cell cell, int depth, ScreenNode parent, object item, View owner, int groupIndex, int itemIndex)
        {
            bool isHeader = itemIndex < 0;
            var node = Add(depth, isHeader ? NodeKind.Text : NodeKind.Item, cell, isHeader ? "group" : "item", parent);
            node.ItemsOwner = owner;
            node.GroupIndex = groupIndex;
            node.ItemIndex = itemIndex;
            node.Item = item;
            switch (cell)
            {
                case TextCell textCell:
                    if (!string.IsNullOrWhiteSpace(textCell.Text)) node.Names.Add(textCell.Text.Trim());
                    if (!string.IsNullOrWhiteSpace(textCell.Detail)) node.Names.Add(textCell.Detail.Trim());
                    break;
                case SwitchCell switchCell:
                    if (!string.IsNullOrWhiteSpace(switchCell.Text)) node.Names.Add(switchCell.Text.Trim());
                    Add(depth + 1, NodeKind.Toggle, switchCell, $"Switch {(switchCell.On ? "on" : "off")}", node, switchCell.Text);
                    break;
                case EntryCell entryCell:
                    if (!string.IsNullOrWhiteSpace(entryCell.Label)) node.Names.Add(entryCell.Label.Trim());
                    Add(depth + 1, NodeKind.Input, entryCell, $"Entry {Quote(entryCell.Text)}{Placeholder(entryCell.Placeholder)}", node, entryCell.Placeholder, entryCell.Label);
                    break;
                case ViewCell viewCell when viewCell.View != null:
                    Walk(viewCell.View, depth + 1, node, node);
                    break;
            }
            Summarize(node);
            foreach (var action in cell.ContextActions)
                Add(depth + 1, NodeKind.MenuItem, action, $"menu \"{ToolbarText(action)}\"{Disabled(action.IsEnabled)}", node, ToolbarText(action));
        }

        private void WalkItemsView(ItemsView itemsView, int depth, ScreenNode parent)
        {
            var views = s_realizedItems.GetOrCreateValue(itemsView);
            var seen = new HashSet<object>();
            Line(depth, itemsView.GetType().Name);
            if (itemsView is StructuredItemsView structured)
                WalkHeaderOrFooter(structured.Header, depth + 1, parent);

            var source = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            bool grouped = itemsView is GroupableItemsView groupable && groupable.IsGrouped;
            if (source.Count == 0)
            {
                // EmptyViewTemplate is never used here, so an EmptyView object meant to be shown
                // through that template is written as nothing.
                if (itemsView.EmptyView is View emptyView)
                {
                    // Shown in the list's place, it takes the list's binding context as on the phone.
                    if (emptyView.Parent == null)
                        itemsView.AddLogicalChild(emptyView);
                    Walk(emptyView, depth + 1, parent, null);
                }
                else if (itemsView.EmptyView is string emptyText)
                    Line(depth + 1, Quote(emptyText));
            }
            // Every item in ItemsSource is realized and written, whereas the Android renderer
            // builds views only for items near the visible part of the list and recycles them as
            // it scrolls.
            for (int g = 0; g < source.Count; g++)
            {
                if (grouped)
                {
                    // No group footers are written, although a phone shows GroupFooterTemplate
                    // under each group.
                    var header = Realize(itemsView, views, source[g], ((GroupableItemsView)itemsView).GroupHeaderTemplate);
                    seen.Add(source[g] ?? s_nullItem);
                    if (header != null)
                        Walk(header, depth + 1, parent, null);
                    int i = 0;
                    foreach (var item in (source[g] as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>())
                    {
                        WalkRealizedItem(itemsView, views, item, depth + 1, parent, g, i++);
                        seen.Add(item ?? s_nullItem);
                    }
                }
                else
                {
                    WalkRealizedItem(itemsView, views, source[g], depth + 1, parent, 0, g);
                    seen.Add(source[g] ?? s_nullItem);
                }
            }
            foreach (var key in views.Keys.Where(k => !seen.Contains(k)).ToList())
            {
                itemsView.RemoveLogicalChild(views[key]);
                views.Remove(key);
            }
            if (itemsView is StructuredItemsView structuredFooter)
                WalkHeaderOrFooter(structuredFooter.Footer, depth + 1, parent);
        }

        private void WalkRealizedItem(ItemsView itemsView, Dictionary<object, View> views, object item, int depth, ScreenNode parent, int groupIndex, int itemIndex)
        {
            var view = Realize(itemsView, views, item, itemsView.ItemTemplate);
            bool selected = itemsView is SelectableItemsView selectable
                && (Equals(selectable.SelectedItem, item) || selectable.SelectedItems?.Contains(item) == true);
            var node = Add(depth, NodeKind.Item, view, "item" + (selected ? " (selected)" : ""), parent);
            node.ItemsOwner = itemsView;
            node.GroupIndex = groupIndex;
            node.ItemIndex = itemIndex;
            node.Item = item;
            if (view != null)
                Walk(view, depth + 1, node, node);
            Summarize(node);
        }

        /// <summary>Creates an item's view from the template once, as the renderer does when the item scrolls into sight.</summary>
        private static View Realize(ItemsView itemsView, Dictionary<object, View> views, object item, DataTemplate template)
        {
            // Views are kept per item by equality, so equal items that appear more than once share
            // one view and one binding context, while a phone list gives each position its own row
            // view.
            object key = item ?? s_nullItem;
            if (views.TryGetValue(key, out var view))
                return view;
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, itemsView);
            if (template == null)
            {
                if (item == null)
                    return null;
                view = new Label { Text = item.ToString() };
            }
            else
            {
                view = template.CreateContent() as View;
                if (view == null)
                    return null;
            }
            view.BindingContext = item;
            itemsView.AddLogicalChild(view);
            views[key] = view;
            return view;
        }
    }
}
