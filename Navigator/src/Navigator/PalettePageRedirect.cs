/*
 * Behaves as its palette redirect base class, but overrides both border properties only to hide
 * them from the property grid, designer serialization and ordinary editor listings.
 */
using System.Windows.Forms;
using System.ComponentModel;

using ComponentFactory.Krypton.Toolkit;

namespace Navigator
{
	public class PalettePageRedirect : PaletteDoubleRedirect
	{
		/// <summary>
		/// Hidden serialization keeps the designer from writing this border into generated code;
		/// the getter still returns the base value unchanged.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override PaletteBorder Border
		{
			get
			{
				return base.Border;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IPaletteBorder PaletteBorder
		{
			get
			{
				return base.PaletteBorder;
			}
		}
	}
}
