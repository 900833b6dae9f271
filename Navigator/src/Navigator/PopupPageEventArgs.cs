/*
 * Cancellable page event data that also carries a screen-coordinate rectangle.
 */
using System.Drawing;

namespace Navigator;

public class PopupPageEventArgs : KryptonPageCancelEventArgs
{
	private Rectangle screenRect;

	public Rectangle ScreenRect
	{
		get
		{
			return screenRect;
		}
		set
		{
			screenRect = value;
		}
	}
}
