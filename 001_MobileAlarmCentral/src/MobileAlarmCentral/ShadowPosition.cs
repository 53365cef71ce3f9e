/*
 * Names the three top-edge positions available for placing a shadow.
 */
using Xamarin.Forms;

namespace MobileAlarmCentral
{
	public enum ShadowPosition
	{
		TopRight,
		TopCenter,
		TopLeft
	}
}
