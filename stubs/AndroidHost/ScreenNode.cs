// Stands in for what a person sees on the phone's screen: one numbered line of the page as text (a label, entry, button, switch, list item, tab, toolbar item ...).
using System.Collections.Generic;
using Xamarin.Forms;

namespace AndroidHost
{
    public enum NodeKind
    {
        Text,
        Button,
        Input,
        Toggle,
        Picker,
        Item,
        ToolbarItem,
        MenuItem,
        Tab,
        FlyoutToggle,
        Tappable,
        Other,
    }

    public class ScreenNode
    {
        /// <summary>The number the page text shows in brackets, counted from 1 in page order.</summary>
        public int Index { get; internal set; }

        public NodeKind Kind { get; internal set; }

        /// <summary>The Forms object behind the line (a View, ToolbarItem, MenuItem, Cell, Page or Span).</summary>
        public object Target { get; internal set; }

        /// <summary>The line as printed, without its number and indentation.</summary>
        public string Description { get; internal set; }

        /// <summary>The texts the line can be named by (its text, placeholder, title ...).</summary>
        public List<string> Names { get; } = new List<string>();

        /// <summary>The enclosing item or tappable line, which a tap on this line reaches when the line itself does nothing.</summary>
        public ScreenNode Parent { get; internal set; }

        public int Depth { get; internal set; }

        /// <summary>For a ListView or CollectionView item: the list, group index and index in the group.</summary>
        internal View ItemsOwner { get; set; }
        internal int GroupIndex { get; set; }
        internal int ItemIndex { get; set; }
        internal object Item { get; set; }

        /// <summary>For a tab: the tabbed page it switches.</summary>
        internal MultiPage<Page> TabOwner { get; set; }

        /// <summary>For a span with gesture recognizers: the label it belongs to.</summary>
        internal Label SpanLabel { get; set; }

        public override string ToString() => $"[{Index}] {Description}";
    }
}
