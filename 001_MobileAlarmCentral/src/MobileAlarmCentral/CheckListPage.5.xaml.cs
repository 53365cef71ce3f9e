/*
 * Builds a checklist item's name card, which is a centered label inside a bordered frame, with
 * styles and colors looked up first in the page's resources and then in the application's.
 */
using Xamarin.Forms;

namespace MobileAlarmCentral
{
	public partial class CheckListPage
	{
		private View CreateNameItemTemplate()
		{
			var nameLabel = new Label
			{
				HorizontalTextAlignment = TextAlignment.Center,
				Style = (Style)LookupStaticResource("PrimaryLabelWhiteBackground"),
				TextColor = (Color)LookupStaticResource("SystemBlack"),
				VerticalOptions = LayoutOptions.CenterAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			// The binding path is resolved against the item's BindingContext, so each row shows
			// its own name.
			nameLabel.SetBinding(Label.TextProperty, "name");

			return new Frame
			{
				Margin = new Thickness(0, 0, 5, 0),
				Padding = new Thickness(5, 0, 5, 0),
				BackgroundColor = (Color)LookupStaticResource("CardBackgroundDark"),
				BorderColor = (Color)LookupStaticResource("SystemGray3Dark"),
				CornerRadius = 3f,
				HasShadow = false,
				Content = nameLabel
			};
		}

		private object LookupStaticResource(string key)
		{
			// Page-level entries take precedence over application-wide ones with the same key.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
