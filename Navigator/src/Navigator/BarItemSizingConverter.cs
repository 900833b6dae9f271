using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;

namespace Navigator
{
	public partial class BarItemSizingConverter : StringLookupConverter
	{
		/// <summary>
		/// Supplies the value-to-text table the base converter uses for lookups.
		/// </summary>
		protected override Pair[] Pairs
		{
			get
			{
				return _pairs;
			}
		}
	}
}
