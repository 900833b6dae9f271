using System;
using System.ComponentModel;

namespace Navigator
{
	public enum NavigatorMode
	{
		OutlookFull,
		OutlookMini
	}

	public enum PopupPageAllow
	{
		OnlyOutlookMiniMode,
		Never
	}

	public enum PopupPageElement
	{
		Item,
		Navigator
	}

	[TypeConverter(typeof(PopupPagePositionConverter))]
	public enum PopupPagePosition
	{
		ModeAppropriate,
		FarTop,
		BelowNear
	}

	[TypeConverter(typeof(BarItemSizingConverter))]
	public enum BarItemSizing
	{
		Individual,
		SameHeight,
		SameWidth,
		SameWidthAndHeight
	}

	/// <summary>
	/// When pages pop up from their views, and over which element the popup is placed.
	/// </summary>
	public class PopupPages
	{
		public PopupPageAllow AllowPopupPages { get; set; }

		public PopupPageElement Element { get; set; }

		public Boolean IsDefault
		{
			get
			{
				return (AllowPopupPages == PopupPageAllow.OnlyOutlookMiniMode) && (Element == PopupPageElement.Item);
			}
		}
	}
}
