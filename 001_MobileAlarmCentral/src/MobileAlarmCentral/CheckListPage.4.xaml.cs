/*
 * Builds, in code, the row template for a checklist list view. Each row is a card holding a text
 * label and two check boxes, bound partly to the row's item and partly to a view model stored as
 * the resource "vm". Resources are looked up in the page first and then in the application.
 */
using Newtonsoft.Json;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public partial class CheckListPage : ContentPageBase
    {
        /// <summary>
        /// A page-level entry shadows an application-level entry with the same key. The application
        /// dictionary is only consulted when the page has no match or no resources at all.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private DataTemplate LoadDataTemplate()
        {
            // The lambda runs once for each cell the list creates. Every row therefore gets its
            // own controls, and FindResource is called again for each row.
            return new DataTemplate(() =>
            {
                var parent = new Frame
                {
                    BackgroundColor = (Color)FindResource("CardBackgroundDark"),
                    Padding = new Thickness(5, 5, 10, 5),
                    Margin = new Thickness(10, 8, 10, 0),
                    HasShadow = false
                };

                // The label takes whatever width is left after two fixed 70-unit check box
                // columns. For example, 300 units of inner width leaves 160 for the label.
                var grid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(70, GridUnitType.Absolute) },
                        new ColumnDefinition { Width = new GridLength(70, GridUnitType.Absolute) }
                    }
                };

                var label = new Label
                {
                    Style = (Xamarin.Forms.Style)FindResource("PrimaryLabelWhiteBackground"),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start
                };
                // The path "text" is resolved against the row's BindingContext, the list item, and
                // must match the item's property name exactly.
                label.SetBinding(Label.TextProperty, new Binding("text"));
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 0);
                grid.Children.Add(label);

                var yesCheckbox = new Plugin.InputKit.Shared.Controls.CheckBox
                {
                    Type = Plugin.InputKit.Shared.Controls.CheckBox.CheckType.Check,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                // An explicit source makes the command come from the shared view model instead of
                // the row item, so every row and both boxes invoke the same command.
                yesCheckbox.SetBinding(Plugin.InputKit.Shared.Controls.CheckBox.CheckChangedCommandProperty, new Binding("CheckBoxClickedCommand", source: FindResource("vm")));
                // TwoWay writes the box's state back into the item's CheckPointDone.
                yesCheckbox.SetBinding(Plugin.InputKit.Shared.Controls.CheckBox.IsCheckedProperty, new Binding("CheckPointDone", BindingMode.TwoWay));
                // Enabling also comes from the view model, so all rows become editable or
                // read-only together.
                yesCheckbox.SetBinding(IsEnabledProperty, new Binding("CheckListEditable", source: FindResource("vm")));
                Grid.SetRow(yesCheckbox, 0);
                Grid.SetColumn(yesCheckbox, 1);
                grid.Children.Add(yesCheckbox);

                var noCheckbox = new Plugin.InputKit.Shared.Controls.CheckBox
                {
                    Type = Plugin.InputKit.Shared.Controls.CheckBox.CheckType.Check,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                noCheckbox.SetBinding(Plugin.InputKit.Shared.Controls.CheckBox.CheckChangedCommandProperty, new Binding("CheckBoxClickedCommand", source: FindResource("vm")));
                // This box writes CheckIrrelevant on its own; these bindings set the two flags
                // independently of each other.
                noCheckbox.SetBinding(Plugin.InputKit.Shared.Controls.CheckBox.IsCheckedProperty, new Binding("CheckIrrelevant", BindingMode.TwoWay));
                noCheckbox.SetBinding(IsEnabledProperty, new Binding("CheckListEditable", source: FindResource("vm")));
                Grid.SetRow(noCheckbox, 0);
                Grid.SetColumn(noCheckbox, 2);
                grid.Children.Add(noCheckbox);

                parent.Content = grid;
                // The frame is wrapped in a ViewCell because list view templates must produce a
                // cell.
                return new ViewCell { View = parent };
            });
        }
    }
}
