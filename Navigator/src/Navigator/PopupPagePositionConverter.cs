/*
 * Gives the inherited lookup converter, through Pairs, a fixed table mapping three
 * PopupPagePosition values to display strings.
 */
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;

namespace Navigator
{
	public partial class PopupPagePositionConverter : StringLookupConverter
	{
		/// <summary>
		/// Holds one entry per listed enum value.
		/// </summary>
		private readonly Pair[] _pairs = {
			new Pair(PopupPagePosition.ModeAppropriate, "Mode Appropriate"),
			new Pair(PopupPagePosition.FarTop, "Far Top"),
			new Pair(PopupPagePosition.BelowNear, "Below Near") };

		protected override Pair[] Pairs
		{
			get
			{
				return _pairs;
			}
		}
	}
}
