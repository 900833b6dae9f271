// Stand-in for the Krypton toolkit that the navigator is built on, which can't be had here. It holds
// only what the navigator calls, and draws plainly: each visible view with a text is a box and its text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Base of the toolkit's controls: draws its view tree and hands a click to the view under the mouse.
    /// </summary>
    public class VisualSimple : Control
    {
        private readonly RenderBase _renderer = new RenderBase();

        public VisualSimple()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public RenderBase Renderer
        {
            get { return _renderer; }
        }

        /// <summary>
        /// The views drawn over the control.
        /// </summary>
        public ViewBase ViewRoot { get; set; }

        public void PerformNeedPaint(bool needLayout)
        {
            if (needLayout)
                PerformLayout();
            Invalidate();
        }

        /// <summary>
        /// Called with true when the handle is made and with false when it is destroyed.
        /// </summary>
        protected virtual void UpdateGlobalEvents(bool attach)
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateGlobalEvents(true);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            UpdateGlobalEvents(false);
            base.OnHandleDestroyed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            RenderView(ViewRoot, e.Graphics);
        }

        private void RenderView(ViewBase view, Graphics g)
        {
            if ((view != null) && view.Visible)
            {
                if (view.Text != null)
                    _renderer.RenderView(g, view.ClientRectangle, view.Text, view.Focused);
                foreach (ViewBase child in view)
                    RenderView(child, g);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ViewBase view = (ViewRoot == null) ? null : ViewRoot.ViewFromPoint(e.Location);
            if (view != null)
                view.PerformClick();
        }
    }

    /// <summary>
    /// Draws a view as a box with its text, and a focus rectangle when it has focus.
    /// </summary>
    public class RenderBase
    {
        public void RenderView(Graphics g, Rectangle rect, string text, bool focused)
        {
            g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            TextRenderer.DrawText(g, text, SystemFonts.DefaultFont, rect, SystemColors.ControlText);
            if (focused)
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(rect, -2, -2));
        }
    }

    /// <summary>
    /// An element of a control's display: a rectangle in the control, its children in order.
    /// </summary>
    public class ViewBase : IEnumerable<ViewBase>
    {
        private readonly List<ViewBase> _children = new List<ViewBase>();

        public ViewBase Parent { get; private set; }

        public bool Visible { get; set; } = true;

        public Rectangle ClientRectangle { get; set; }

        /// <summary>
        /// The text drawn in the view's box; a view without text draws no box.
        /// </summary>
        public virtual string Text
        {
            get { return null; }
        }

        public virtual bool Focused
        {
            get { return false; }
        }

        public event EventHandler Click;

        public void Add(ViewBase child)
        {
            child.Parent = this;
            _children.Add(child);
        }

        public IEnumerable<ViewBase> Reverse()
        {
            for (int i = _children.Count - 1; i >= 0; i--)
                yield return _children[i];
        }

        public IEnumerator<ViewBase> GetEnumerator()
        {
            return _children.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The deepest visible view whose rectangle holds the point, or null.
        /// </summary>
        public ViewBase ViewFromPoint(Point pt)
        {
            if (!Visible)
                return null;
            foreach (ViewBase child in _children)
            {
                ViewBase found = child.ViewFromPoint(pt);
                if (found != null)
                    return found;
            }
            return ClientRectangle.Contains(pt) ? this : null;
        }

        public void PerformClick()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Converts between an enumeration value and its display text, both ways, through the Pairs table.
    /// </summary>
    public abstract class StringLookupConverter : TypeConverter
    {
        protected class Pair
        {
            public Pair(object enumValue, string display)
            {
                EnumValue = enumValue;
                Display = display;
            }

            public object EnumValue { get; private set; }

            public string Display { get; private set; }
        }

        protected abstract Pair[] Pairs { get; }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return (sourceType == typeof(string)) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            foreach (Pair pair in Pairs)
                if (pair.Display.Equals(value))
                    return pair.EnumValue;
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                foreach (Pair pair in Pairs)
                    if (pair.EnumValue.Equals(value))
                        return pair.Display;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public interface IPaletteBorder
    {
    }

    public class PaletteBorder : IPaletteBorder
    {
        public Color Color { get; set; }

        public bool IsDefault
        {
            get { return Color.IsEmpty; }
        }
    }

    /// <summary>
    /// Palette values for a state; IsDefault while none is set.
    /// </summary>
    public class PaletteDoubleRedirect
    {
        private readonly PaletteBorder _border = new PaletteBorder();

        public virtual PaletteBorder Border
        {
            get { return _border; }
        }

        public virtual IPaletteBorder PaletteBorder
        {
            get { return _border; }
        }

        public bool IsDefault
        {
            get { return _border.IsDefault; }
        }
    }

    public class TypedCollection<T> : Collection<T>
    {
    }

    public enum ButtonEnabled
    {
        True,
        False
    }

    public enum DirectionButtonAction
    {
        None,
        SelectPage,
        ModeAppropriateAction
    }
}
