using System;
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;

namespace Navigator
{
	/// <summary>
	/// A page of a navigator. Its Visible is the visibility asked for, kept in LastVisibleSet; the
	/// navigator shows only the selected page.
	/// </summary>
	public class KryptonPage : Panel
	{
		internal KryptonNavigator _navigator;

		public KryptonPage()
		{
			LastVisibleSet = true;
			base.Visible = false;
		}

		public Boolean LastVisibleSet { get; private set; }

		public new Boolean Visible
		{
			get
			{
				return LastVisibleSet;
			}
			set
			{
				if (LastVisibleSet != value)
				{
					LastVisibleSet = value;
					if (_navigator != null)
					{
						_navigator.OnPageVisibleChanged(this);
					}
				}
			}
		}
	}

	/// <summary>
	/// The pages of a navigator, which hears of each page added or removed.
	/// </summary>
	public class KryptonPageCollection : TypedCollection<KryptonPage>
	{
		private readonly KryptonNavigator _navigator;

		internal KryptonPageCollection(KryptonNavigator navigator)
		{
			_navigator = navigator;
		}

		public Int32 VisibleCount
		{
			get
			{
				Int32 count = 0;
				foreach (KryptonPage page in this)
				{
					if (page.LastVisibleSet)
					{
						count++;
					}
				}
				return count;
			}
		}

		protected override void InsertItem(Int32 index, KryptonPage item)
		{
			base.InsertItem(index, item);
			_navigator.OnPageInserted(item);
		}

		protected override void RemoveItem(Int32 index)
		{
			_navigator.OnPageRemoving(this[index]);
			base.RemoveItem(index);
			_navigator.PerformNeedPaint(true);
		}
	}

	public class KryptonPageEventArgs : EventArgs
	{
		public KryptonPageEventArgs(KryptonPage page, Int32 index)
		{
			Item = page;
			Index = index;
		}

		public KryptonPage Item { get; internal set; }

		public Int32 Index { get; internal set; }
	}

	public class KryptonPageCancelEventArgs : KryptonPageEventArgs
	{
		public KryptonPageCancelEventArgs() : base(null, -1)
		{
		}

		public KryptonPageCancelEventArgs(KryptonPage page, Int32 index) : base(page, index)
		{
		}

		public Boolean Cancel { get; set; }
	}

	public interface IDragTargetProvider
	{
	}
}
