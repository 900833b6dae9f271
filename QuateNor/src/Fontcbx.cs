/*
 * A drop-down list of five colours that paints its own items. Each entry is an English colour name
 * followed by a two-character label: the name picks the swatch colour and the label is the text
 * shown. InitItems, run by both constructors, turns on owner drawing and fills the list.
 * OnDrawItem splits each entry to draw it, and SelectColor splits the selected text the same way
 * to return the colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;//不加的话 IContainer 就无法定义！


namespace QuateNor
{
    public class Fontcbx : ComboBox
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Text = "Fontcbx";
        }

        public Fontcbx()
        {
            InitializeComponent();
            this.InitItems();
        }

        /// <summary>
        /// Registering with the container lets it dispose this control along with its other
        /// components.
        /// </summary>
        public Fontcbx(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            this.InitItems();
        }
        /// <summary>
        /// 初始化颜色列表
        /// </summary>
        private void InitItems()
        {
            this.DrawMode = DrawMode.OwnerDrawVariable;
            // A fixed list keeps Text equal to one of the entries, which the two-character split
            // relies on.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Items.Clear();
            this.Items.AddRange(new object[] { "White白色", "Red红色", "Yellow黄色", "LightGreen绿色", "Gray灰色" });
        }
        /// <summary>
        /// 打开列表时绘制样式
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to paint, such as the closed box with nothing
            // selected.
            if (e.Index >= 0)
            {
                e.DrawBackground();
                e.DrawFocusRectangle();

                // For "LightGreen绿色" (12 characters) the colour name is the first 10 characters
                // and the label the last 2.
                string clrName = this.Items[e.Index].ToString();
                using System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromName(clrName.Substring(0, clrName.Length - 2)));
                using System.Drawing.Font font = new System.Drawing.Font("宋体", 9.0f);

                System.Drawing.Rectangle r = e.Bounds;
                // Shrinks the item box by 2 pixels on each side; the swatch is a 17-pixel-wide
                // block at its left, and the label starts just after it.
                r.Inflate(-2, -2);
                System.Drawing.Rectangle tr = new System.Drawing.Rectangle(r.Location, new System.Drawing.Size(17, r.Height));
                e.Graphics.FillRectangle(brush, tr);
                e.Graphics.DrawRectangle(System.Drawing.Pens.Black, tr);

                e.Graphics.DrawString(clrName.Substring(clrName.Length - 2, 2), font, System.Drawing.Brushes.Black, r.X + 17, r.Y);
            }
        }
        /// <summary>
        /// 选中名 英色
        /// </summary>
        public string SelectColorName
        {
            get { return this.Text; }
        }
        /// <summary>
        /// 选中的英文颜色
        /// </summary>
        public Color SelectColor {
            // As in OnDrawItem, the name is the text without its two-character label. With nothing
            // picked the text is empty, and Color.FromName gives a colour with all components zero
            // rather than an exception.
            get { return Color.FromName(this.Text.Length < 2 ? this.Text : this.Text.Substring(0, this.Text.Length - 2)); }
        }
    }
}
