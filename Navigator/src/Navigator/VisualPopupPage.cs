using System;
using System.Drawing;
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;

namespace Navigator
{
	/// <summary>
	/// A borderless window that shows a page beside the element it pops up from. It closes when it
	/// loses focus, on Escape or when dismissed; it then hands the page back, calls FinishDelegate and
	/// is disposed.
	/// </summary>
	internal class VisualPopupPage : Form
	{
		private readonly KryptonNavigator _navigator;
		private readonly KryptonPage _page;

		public VisualPopupPage(KryptonNavigator navigator, KryptonPage page, RenderBase renderer)
		{
			_navigator = navigator;
			_page = page;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
		}

		public EventHandler FinishDelegate { get; set; }

		/// <summary>
		/// Shows the page to the right of the element's screen rectangle, in the navigator's size,
		/// unless a DisplayPopupPage handler cancels or moves it.
		/// </summary>
		public void Show(Rectangle elementRect)
		{
			PopupPageEventArgs e = new PopupPageEventArgs();
			e.Item = _page;
			e.Index = _navigator.Pages.IndexOf(_page);
			e.ScreenRect = new Rectangle(new Point(elementRect.Right, elementRect.Top), _navigator.Size);
			_navigator.OnDisplayPopupPage(e);
			if (e.Cancel)
			{
				Finish();
				Dispose();
				return;
			}

			Bounds = e.ScreenRect;
			_page.Dock = DockStyle.Fill;
			Controls.Add(_page);
			((Control)_page).Visible = true;
			Show();
			Activate();
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			Close();
		}

		protected override Boolean ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				Close();
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			_page.Dock = DockStyle.None;
			_navigator.Controls.Add(_page);
			base.OnFormClosed(e);
			Finish();
		}

		private void Finish()
		{
			if (FinishDelegate != null)
			{
				FinishDelegate(this, EventArgs.Empty);
			}
		}
	}
}
