/*
 * Renderer for MaterialFrame that sets card elevation and Z translation to 8 when HasShadow is
 * true. This is applied when a new element is attached and again whenever a property named
 * "Elevation" changes.
 */
using System.ComponentModel;
using Android.Content;
using MobileAlarmCentral;
using MobileAlarmCentral.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Material;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly:ExportRenderer (typeof(MaterialFrame), typeof(MaterialFrameRenderer))]
namespace MobileAlarmCentral.Droid
{
	public class MaterialFrameRenderer: FrameRenderer
	{
		public MaterialFrameRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Frame> e)
		{
			base.OnElementChanged(e);

			// When the element is detached there is nothing to style.
			if (e.NewElement == null)
		        return;
			UpdateElevation();

		}

		void UpdateElevation()
		{
			var element = (MaterialFrame)Element;

		    if (element == null)
		        return;

			if (element.HasShadow)
			{
				CardElevation = 8;
				TranslationZ = 8;
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			// Only a change of the property named "Elevation" re-applies the shadow, and the value
			// still comes from HasShadow.
			if (e.PropertyName == "Elevation")
			{
				UpdateElevation();
			}
		}
	}
}
