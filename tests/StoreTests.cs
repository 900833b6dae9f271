/*
 * Exercises the BLL stores for reminders, collections and read records, then checks FrmMain's
 * three-page navigator and Fontcbx's colour. Tests run one at a time because of the assembly
 * attribute below, since they share one database file and fixed local ports.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Navigator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuateNor.Tests
{
    public class StoreTests
    {
        public StoreTests()
        {
            // xunit builds a new instance for each test, so every test starts without the file
            // left by the one before.
            File.Delete("QuateNor.Tests.db");
        }

        [Fact]
        public void RemindersAreAddedFoundByNameUpdatedAndDeleted()
        {
            BLL.Tb_Remind remind = new BLL.Tb_Remind();
            // Add returns the new row's ID, which GetModel, GetMaxId, Delete and the int overload
            // of Exists take below. The string overload matches the name.
            int id = remind.Add(new Model.Tb_Remind { SName = "书名", Yinvo = "http://localhost/list.html" });
            Assert.True(remind.Exists("书名"));
            Assert.False(remind.Exists("别的书"));

            Model.Tb_Remind model = remind.GetModel(id);
            model.YinvoTitle = "第二章";
            Assert.True(remind.Update(model));
            // An empty condition lists every row; the update must change the title and leave Yinvo
            // as it was added.
            Model.Tb_Remind stored = Assert.Single(remind.GetModelList(""));
            Assert.Equal("第二章", stored.YinvoTitle);
            Assert.Equal("http://localhost/list.html", stored.Yinvo);
            Assert.Equal(id, remind.GetMaxId());

            Assert.True(remind.Delete(id));
            Assert.False(remind.Exists(id));
        }

        [Fact]
        public void CollectionIsFoundByStoryIdAndPaged()
        {
            BLL.Tb_Collection collection = new BLL.Tb_Collection();
            int first = collection.Add(new Model.Tb_Collection { SName = "甲", StoryID = "1" });
            int second = collection.Add(new Model.Tb_Collection { SName = "乙", StoryID = "2" });
            collection.Add(new Model.Tb_Collection { SName = "乙", StoryID = "3" });
            // Here the string overload of Exists matches StoryID, not SName.
            Assert.True(collection.Exists("2"));
            Assert.False(collection.Exists("9"));

            int total;
            // Page 1 of size 2, filtered to SName 乙, holds the rows with StoryID 2 and 3. The
            // total counts both, and the row added later comes first.
            var page = collection.GetPageList(1, 2, "ID", out total, new Dictionary<string, object> { { "SName", "乙" } }).Tables[0];
            Assert.Equal(2, total);
            Assert.Equal("3", page.Rows[0]["StoryID"]);
            // With empty condition and order, the arguments 2 and 2 give the second row added,
            // StoryID 2.
            Assert.Equal("2", collection.GetListByPage("", "", 2, 2).Tables[0].Rows[0]["StoryID"]);

            // IDs are joined with commas into one string; deleting two of the three rows leaves
            // one.
            Assert.True(collection.DeleteList(first + "," + second));
            Assert.Equal(1, collection.GetRecordCount(""));
        }

        [Fact]
        public void ReadRecordsAreCountedByCondition()
        {
            BLL.Tb_ReadRecord record = new BLL.Tb_ReadRecord();
            record.Add(new Model.Tb_ReadRecord { SName = "书名", Title = "第一章", TitleUrl = "http://localhost/1.html" });
            record.Add(new Model.Tb_ReadRecord { SName = "别的书", Title = "第一章" });
            // The condition is a where-clause fragment with the name quoted.
            Assert.Equal(1, record.GetRecordCount("SName='书名'"));
            Assert.Equal("http://localhost/1.html", record.GetModelList("SName='书名'")[0].TitleUrl);
        }

        [Fact]
        public void AnIdThatMatchesNothingChangesNothing()
        {
            BLL.Tb_Remind remind = new BLL.Tb_Remind();
            // On an empty table ID 42 matches nothing: GetModel gives null, Update and Delete give
            // false, and GetMaxId gives 0.
            Assert.Null(remind.GetModel(42));
            Assert.False(remind.Update(new Model.Tb_Remind { ID = 42, SName = "无" }));
            Assert.False(remind.Delete(42));
            Assert.Equal(0, remind.GetMaxId());
        }

        [Fact]
        public void FrmMainOpensOnAFreshDatabaseAndListsTheStores()
        {
            // Lets the one-time configuration swap happen and be undone before the form is built.
            WebTests.KeepProgramConfiguration();
            // Only the reminder and read-record stores get rows, so the middle collection grid
            // must be empty.
            new BLL.Tb_Remind().Add(new Model.Tb_Remind { SName = "书名" });
            new BLL.Tb_ReadRecord().Add(new Model.Tb_ReadRecord { Title = "第一章" });
            using (FrmMain form = new FrmMain())
            {
                form.Show();
                KryptonNavigator navigator = form.Controls.OfType<KryptonNavigator>().Single();
                Assert.Equal(new[] { "提醒", "收藏", "阅读记录" }, navigator.Pages.Select(page => page.Text));
                DataGridView[] grids = navigator.Pages.Select(page => page.Controls.OfType<DataGridView>().Single()).ToArray();
                Assert.Equal("书名", grids[0].Rows[0].Cells["SName"].Value);
                Assert.Equal(0, grids[1].Rows.Count);
                Assert.Equal("第一章", grids[2].Rows[0].Cells["Title"].Value);
            }
        }

        [Fact]
        public void FontcbxGivesTheColourWithoutItsLabel()
        {
            Fontcbx box = new Fontcbx();
            Assert.False(box.SelectColor.IsKnownColor);
            // The item gives the colour name first and its label after. ToArgb compares only
            // channel values, because Color equality also weighs whether a colour is named.
            box.SelectedItem = "Red红色";
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), box.SelectColor.ToArgb());
        }
    }
}
