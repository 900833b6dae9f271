/*
 * Supplies the inherited lookup converter, through the overridden Pairs property, with a fixed
 * table pairing four BarItemSizing values with display strings.
 */
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;

namespace Navigator
{
	public partial class BarItemSizingConverter : StringLookupConverter
	{
		/// <summary>
		/// Built once per converter instance, in the order listed.
		/// </summary>
		private readonly Pair[] _pairs = {
			new Pair(BarItemSizing.Individual, "Individual Sizing"),
			new Pair(BarItemSizing.SameHeight, "All Same Height"),
			new Pair(BarItemSizing.SameWidth, "All Same Width"),
			new Pair(BarItemSizing.SameWidthAndHeight, "All Same Width & Height") };

		protected override Pair[] Pairs
		{
			get
			{
				return _pairs;
			}
		}
	}
}
