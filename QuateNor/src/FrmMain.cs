/*
 * Builds the main window as three navigator pages, for reminders, collected stories and reading
 * records, each with a grid bound to the first table a BLL object returns. Every add or delete
 * handler calls BindGrids afterwards, which re-reads all three tables. Check stores the last link
 * found on each reminder's Yinvo page as its newest chapter. Double-clicking a reminder loads that
 * chapter's text into txtContent, adds a reading record and switches to the reading page.
 */
using System;
using System.Configuration;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HtmlAgilityPack;
using Navigator;

namespace QuateNor
{
    /// <summary>
    /// 主窗体：提醒、收藏、阅读记录三页
    /// </summary>
    public class FrmMain : Form
    {
        private readonly BLL.Tb_Remind remind = new BLL.Tb_Remind();
        private readonly BLL.Tb_Collection collection = new BLL.Tb_Collection();
        private readonly BLL.Tb_ReadRecord readRecord = new BLL.Tb_ReadRecord();
        private readonly KryptonNavigator navigator = new KryptonNavigator();
        private readonly KryptonPage pageRead = new KryptonPage();
        private readonly TextBox txtRemindName = new TextBox(), txtRemindUrl = new TextBox();
        private readonly TextBox txtStoryName = new TextBox(), txtStoryUrl = new TextBox();
        private readonly TextBox txtContent = new TextBox();
        private readonly DataGridView gridRemind = new DataGridView(), gridCollection = new DataGridView(), gridRead = new DataGridView();
        private readonly Fontcbx fontcbx = new Fontcbx();

        public FrmMain()
        {
            InitializeComponent();
            BindGrids();
        }

        /// <summary>
        /// The reading page is built by hand rather than through Page, because it stacks a bar,
        /// txtContent and gridRead, and on gridRead only AllowUserToAddRows is turned off.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "QuateNor";
            this.Size = new System.Drawing.Size(800, 560);
            this.navigator.Dock = DockStyle.Fill;
            this.navigator.Pages.Add(Page("提醒", gridRemind, Bar(txtRemindName, txtRemindUrl, Button("添加", btnRemindAdd_Click), Button("删除", btnRemindDelete_Click), Button("检查", btnRemindCheck_Click))));
            this.navigator.Pages.Add(Page("收藏", gridCollection, Bar(txtStoryName, txtStoryUrl, Button("添加", btnStoryAdd_Click), Button("删除", btnStoryDelete_Click))));
            this.txtContent.Multiline = true;
            this.txtContent.ReadOnly = true;
            this.txtContent.ScrollBars = ScrollBars.Vertical;
            this.txtContent.Dock = DockStyle.Top;
            this.txtContent.Height = 240;
            this.pageRead.Text = "阅读记录";
            this.pageRead.Controls.AddRange(new Control[] { gridRead, txtContent, Bar(fontcbx) });
            this.gridRead.Dock = DockStyle.Fill;
            this.gridRead.AllowUserToAddRows = false;
            this.navigator.Pages.Add(pageRead);
            this.fontcbx.SelectedIndexChanged += (sender, e) => txtContent.BackColor = fontcbx.SelectColor;
            this.gridRemind.CellDoubleClick += gridRemind_CellDoubleClick;
            this.Controls.Add(navigator);
        }

        /// <summary>
        /// Docking takes the last added control first, so bar goes to the top and grid, added
        /// first, fills the rest. Read-only, whole-row selection lets a click pick the row that
        /// SelectedID reads.
        /// </summary>
        private static KryptonPage Page(string text, DataGridView grid, Control bar)
        {
            KryptonPage page = new KryptonPage();
            page.Text = text;
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            page.Controls.AddRange(new Control[] { grid, bar });
            return page;
        }

        private static FlowLayoutPanel Bar(params Control[] controls)
        {
            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = DockStyle.Top;
            bar.Height = 32;
            foreach (TextBox box in Array.FindAll(controls, c => c is TextBox))
                box.Width = 200;
            bar.Controls.AddRange(controls);
            return bar;
        }

        private static Button Button(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// 启动时检查更新，有新版本时显示在标题上
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string update = ClassUpdate.update();
            // Any answer other than an empty string is appended to the window title.
            if (update != "")
                this.Text += " - 有新版本：" + update;
        }

        /// <summary>
        /// 三个列表从数据库重新读取
        /// </summary>
        private void BindGrids()
        {
            gridRemind.DataSource = remind.GetAllList().Tables[0];
            gridCollection.DataSource = collection.GetAllList().Tables[0];
            gridRead.DataSource = readRecord.GetAllList().Tables[0];
        }

        private static int SelectedID(DataGridView grid)
        {
            // With no current row this gives 0, which callers pass straight on to Delete or
            // GetModel; a selected row whose ID cell holds 7 gives 7.
            return grid.CurrentRow == null ? 0 : Convert.ToInt32(grid.CurrentRow.Cells["ID"].Value);
        }

        private void btnRemindAdd_Click(object sender, EventArgs e)
        {
            // Reminders are kept unique by name, while collected stories are kept unique by URL.
            if (remind.Exists(txtRemindName.Text))
            {
                MessageBox.Show("已有该提醒：" + txtRemindName.Text);
                return;
            }
            remind.Add(new Model.Tb_Remind { SName = txtRemindName.Text, Yinvo = txtRemindUrl.Text });
            BindGrids();
        }

        private void btnRemindDelete_Click(object sender, EventArgs e)
        {
            remind.Delete(SelectedID(gridRemind));
            BindGrids();
        }

        /// <summary>
        /// 分析每个提醒的章节列表，最后一个链接即最新章节
        /// </summary>
        private void btnRemindCheck_Click(object sender, EventArgs e)
        {
            HtmlAnalysis analysis = new HtmlAnalysis();
            foreach (Model.Tb_Remind model in remind.GetModelList(""))
            {
                DataTable links = analysis.HtmlAns(model.Yinvo, Encoding.UTF8, ConfigurationManager.AppSettings["ListNode"], ConfigurationManager.AppSettings["LinkXPath"], 1);
                // A reminder whose page yields null or no rows keeps its previous title and URL
                // and is not updated.
                if (links != null && links.Rows.Count > 0)
                {
                    // The last row counts as the newest chapter: with three links found, row index
                    // 2 is taken.
                    model.YinvoTitle = links.Rows[links.Rows.Count - 1]["Title"].ToString();
                    model.YinvoTitleUrl = links.Rows[links.Rows.Count - 1]["Url"].ToString();
                    remind.Update(model);
                }
            }
            BindGrids();
        }

        /// <summary>
        /// 双击提醒打开其最新章节，并记入阅读记录
        /// </summary>
        private void gridRemind_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            Model.Tb_Remind model = remind.GetModel(SelectedID(gridRemind));
            // Returns early when nothing is selected, GetModel returns null, or Check has not yet
            // given this reminder a chapter URL, so no empty record is added.
            if (model == null || string.IsNullOrEmpty(model.YinvoTitleUrl))
                return;
            string html = new HtmlAnalysis().HtmlStr(model.YinvoTitleUrl, Encoding.UTF8, ConfigurationManager.AppSettings["ContentNode"], 1);
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            // Line breaks and paragraph ends are turned into CRLF before parsing, because
            // InnerText drops tags and would otherwise run the paragraphs together.
            doc.LoadHtml(Regex.Replace(html, @"<br\s*/?>|</p>", "\r\n"));
            txtContent.Text = HtmlEntity.DeEntitize(doc.DocumentNode.InnerText).Trim();
            // Url takes the reminder's list page and Title and TitleUrl its newest chapter;
            // StoryID, Sort, ListID and Source stay unset.
            readRecord.Add(new Model.Tb_ReadRecord { SName = model.SName, Url = model.Yinvo, Title = model.YinvoTitle, TitleUrl = model.YinvoTitleUrl, Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm") });
            BindGrids();
            navigator.SelectedPage = pageRead;
        }

        private void btnStoryAdd_Click(object sender, EventArgs e)
        {
            // 小说以其地址为 StoryID
            if (collection.Exists(txtStoryUrl.Text))
            {
                MessageBox.Show("已收藏：" + txtStoryUrl.Text);
                return;
            }
            collection.Add(new Model.Tb_Collection { SName = txtStoryName.Text, Url = txtStoryUrl.Text, StoryID = txtStoryUrl.Text, Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm") });
            BindGrids();
        }

        private void btnStoryDelete_Click(object sender, EventArgs e)
        {
            collection.Delete(SelectedID(gridCollection));
            BindGrids();
        }
    }
}
