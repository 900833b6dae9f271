/*
 * Tests KryptonNavigator on a shown form with four pages, a text box before and after it in tab
 * order, and one inside the first page; xUnit builds a new instance for each test, and Dispose
 * closes its form. Builder reads the private _viewBuilder field, and Call invokes nonpublic
 * instance methods such as OnMouseClick and ProcessDialogKey by reflection. ViewOf finds a page's
 * PageView two levels below ViewRoot, and Click clicks 5 pixels inside it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Navigation;
using ComponentFactory.Krypton.Toolkit;
using Navigator;
using Xunit;

namespace QuateNor.Tests
{
    public class NavigatorTests : IDisposable
    {
        /// <summary>
        /// A subclass, so tests can tell type-filtered hiding and showing apart from plain
        /// KryptonPage.
        /// </summary>
        private class OtherPage : KryptonPage { }

        private readonly Form form = new Form();
        private readonly TextBox before = new TextBox(), inside = new TextBox(), after = new TextBox();
        private readonly KryptonNavigator navigator = new KryptonNavigator { Dock = DockStyle.Fill };
        private readonly KryptonPage[] pages = new[] { "一", "二", "三", "四" }.Select(text => new KryptonPage { Text = text }).ToArray();

        public NavigatorTests()
        {
            foreach (KryptonPage page in pages)
                navigator.Pages.Add(page);
            pages[0].Controls.Add(inside);
            before.Dock = after.Dock = DockStyle.Top;
            // The last added control is docked first, so before sits at the top, after below it,
            // and the navigator fills the rest; tab order is set separately by TabIndex.
            form.Controls.AddRange(new Control[] { navigator, after, before });
            before.TabIndex = 0;
            navigator.TabIndex = 1;
            after.TabIndex = 2;
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private NavigatorFocusHandler Builder
        {
            get { return (NavigatorFocusHandler)typeof(KryptonNavigator).GetField("_viewBuilder", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(navigator); }
        }

        private static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        private PageView ViewOf(KryptonPage page)
        {
            return navigator.ViewRoot.SelectMany(place => place).SelectMany(place => place).OfType<PageView>().Single(view => view.Page == page);
        }

        private void Click(KryptonPage page)
        {
            Rectangle rect = ViewOf(page).ClientRectangle;
            Call(navigator, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, rect.X + 5, rect.Y + 5, 0));
        }

        [Fact]
        public void NextAndPreviousPassHiddenAndDisabledPagesWrapAndHonourAVeto()
        {
            Assert.Same(pages[0], navigator.SelectedPage);
            pages[1].Visible = false;
            pages[2].Enabled = false;
            // With pages[1] hidden and pages[2] disabled, next from pages[0] skips both and lands
            // on pages[3]. Without wrapping there is nothing after it, and with wrapping it comes
            // back to pages[0].
            Assert.True(navigator.SelectNextPage(false));
            Assert.Same(pages[3], navigator.SelectedPage);
            Assert.False(navigator.SelectNextPage(false));
            Assert.True(navigator.SelectNextPage(true));
            Assert.Same(pages[0], navigator.SelectedPage);
            Assert.False(navigator.SelectPreviousPage(false));
            Assert.True(navigator.SelectPreviousPage(true));
            Assert.Same(pages[3], navigator.SelectedPage);
            Assert.True(navigator.SelectPreviousPage(pages[3], false));
            Assert.Same(pages[0], navigator.SelectedPage);

            navigator.Selecting += (sender, e) => e.Cancel = e.Item == pages[3];
            // Vetoing pages[3] makes the whole move fail: the selection stays on pages[0] rather
            // than moving to another page.
            Assert.False(navigator.SelectNextPage(true));
            Assert.Same(pages[0], navigator.SelectedPage);
        }

        [Fact]
        public void HidingOrRemovingTheSelectedPageMovesTheSelection()
        {
            navigator.SelectedPage = pages[2];
            pages[2].Visible = false;
            // Hiding the selected pages[2] moves the selection forward to pages[3] and also sets
            // the page controls' own Visible.
            Assert.Same(pages[3], navigator.SelectedPage);
            Assert.False(((Control)pages[2]).Visible);
            Assert.True(((Control)pages[3]).Visible);
            navigator.Pages.Remove(pages[3]);
            // Removing pages[3] leaves nothing after it, so the selection goes back past hidden
            // pages[2] to pages[1].
            Assert.Same(pages[1], navigator.SelectedPage);
        }

        [Fact]
        public void AllPagesAreShownAndHiddenButForTheExcludedType()
        {
            OtherPage other = new OtherPage();
            navigator.Pages.Add(other);
            // The type argument exempts pages of exactly that type: other stays visible, yet no
            // page is selected.
            navigator.HideAllPages(typeof(OtherPage));
            Assert.Equal(1, navigator.Pages.VisibleCount);
            Assert.Null(navigator.SelectedPage);
            navigator.ShowAllPages();
            Assert.Equal(5, navigator.Pages.VisibleCount);
            Assert.Same(pages[0], navigator.SelectedPage);
            navigator.HideAllPages();
            Assert.Equal(0, navigator.Pages.VisibleCount);
            // Exempting KryptonPage leaves the four plain pages hidden but shows other, since it
            // is a subclass and not the exact type; other also becomes selected.
            navigator.ShowAllPages(typeof(KryptonPage));
            Assert.Same(other, navigator.SelectedPage);
            Assert.Equal(1, navigator.Pages.VisibleCount);
        }

        [Fact]
        public void TheBuilderGivesFocusToPageViewsAndReportsTheirState()
        {
            NavigatorFocusHandler builder = Builder;
            Assert.True(builder.GiveNavigatorFocus(ViewOf(pages[1])));
            Assert.False(builder.GiveNavigatorFocus(ViewOf(pages[1]).Parent));
            builder.GotFocus();
            // GotFocus marks the selected page's view as focused and no other; LostFocus clears
            // it.
            Assert.True(ViewOf(pages[0]).Focused);
            Assert.False(ViewOf(pages[1]).Focused);
            builder.LostFocus();
            Assert.False(ViewOf(pages[0]).Focused);

            Assert.Equal(ButtonEnabled.True, builder.NextActionEnabled(DirectionButtonAction.ModeAppropriateAction));
            Assert.Equal(ButtonEnabled.False, builder.NextActionEnabled(DirectionButtonAction.None));
            navigator.SelectedPage = pages[3];
            // With the last page, pages[3], selected, SelectPage is reported disabled.
            Assert.Equal(ButtonEnabled.False, builder.NextActionEnabled(DirectionButtonAction.SelectPage));

            pages[1].Visible = false;
            // The expected text has one #-prefixed entry per page, in order; only the second, for
            // hidden pages[1], differs from the rest.
            Assert.Equal("#312#306#312#312", builder.BuildPageStateText());
        }

        [Fact]
        public void TabMovesFocusInTabOrderAndCtrlTabSelectsPages()
        {
            before.Select();
            // From before, the first forward move focuses the navigator itself, and the second
            // moves into inside on the selected page; the call with true, true leaves focus on
            // inside.
            Assert.True(navigator.ProcessControlFocus(true, false));
            Assert.Same(navigator, form.ActiveControl);
            Assert.True(navigator.ProcessControlFocus(true, false));
            Assert.Same(inside, form.ActiveControl);
            Assert.True(navigator.ProcessControlFocus(true, true));
            Assert.Same(inside, form.ActiveControl);

            // Tab from inside leaves the navigator for after, and Shift+Tab comes back to inside.
            Assert.True((bool)Call(navigator, "ProcessDialogKey", Keys.Tab));
            Assert.Same(after, form.ActiveControl);
            Assert.True((bool)Call(navigator, "ProcessDialogKey", Keys.Tab | Keys.Shift));
            Assert.Same(inside, form.ActiveControl);

            // Ctrl+Tab selects the next page; Ctrl+Shift+Tab twice goes from pages[1] to pages[0]
            // and then wraps to pages[3].
            Assert.True((bool)Call(navigator, "ProcessDialogKey", Keys.Tab | Keys.Control));
            Assert.Same(pages[1], navigator.SelectedPage);
            Assert.True((bool)Call(navigator, "ProcessDialogKey", Keys.Tab | Keys.Control | Keys.Shift));
            Assert.True((bool)Call(navigator, "ProcessDialogKey", Keys.Tab | Keys.Control | Keys.Shift));
            Assert.Same(pages[3], navigator.SelectedPage);
        }

        [Fact]
        public void AClickOnAPageViewSelectsItOrPopsItUpInOutlookMini()
        {
            Click(pages[2]);
            Assert.Same(pages[2], navigator.SelectedPage);
            Assert.True(navigator.Focused);

            navigator.NavigatorMode = NavigatorMode.OutlookMini;
            Click(pages[3]);
            // In OutlookMini the click leaves the selection on pages[2] and moves pages[3] into a
            // shown popup form whose left edge is the screen position of the view's right edge.
            Assert.Same(pages[2], navigator.SelectedPage);
            Form popup = Assert.IsAssignableFrom<Form>(pages[3].Parent);
            Assert.True(popup.Visible);
            Assert.Equal(navigator.RectangleToScreen(ViewOf(pages[3]).ClientRectangle).Right, popup.Left);
        }

        [Fact]
        public void PopupPagesShowOnlyWhereAllowedAndFinishWhenClosed()
        {
            int finished = 0;
            EventHandler finish = (sender, e) => finished++;
            navigator.ShowPopupPage(pages[1], ViewOf(pages[1]), finish);
            Assert.Equal(1, finished);

            navigator.NavigatorMode = NavigatorMode.OutlookMini;
            navigator.ShowPopupPage(pages[1], ViewOf(pages[1]), finish);
            Assert.Equal(1, finished);
            Form popup = Assert.IsAssignableFrom<Form>(pages[1].Parent);
            // Escape closes the popup: finish runs, the page returns to the navigator and the
            // popup form is disposed.
            Call(popup, "ProcessDialogKey", Keys.Escape);
            Assert.Equal(2, finished);
            Assert.Same(navigator, pages[1].Parent);
            Assert.True(popup.IsDisposed);

            navigator.DisplayPopupPage += (sender, e) => e.ScreenRect = new Rectangle(10, 20, 30, 40);
            navigator.ShowPopupPage(pages[1], ViewOf(pages[1]), finish);
            // A DisplayPopupPage handler that sets ScreenRect decides the popup's bounds, and
            // HideAllPages closes the open popup, running finish.
            Assert.Equal(new Rectangle(10, 20, 30, 40), pages[1].Parent.Bounds);
            navigator.HideAllPages();
            Assert.Equal(3, finished);

            navigator.DisplayPopupPage += (sender, e) => e.Cancel = true;
            // Both handlers run now; the later one cancels, so finish runs at once and the page
            // stays in the navigator.
            navigator.ShowPopupPage(pages[1], ViewOf(pages[1]), finish);
            Assert.Equal(4, finished);
            Assert.Same(navigator, pages[1].Parent);

            navigator.PopupPages.AllowPopupPages = PopupPageAllow.Never;
            navigator.ShowPopupPage(pages[1], ViewOf(pages[1]), finish);
            Assert.Equal(5, finished);
        }

        [Fact]
        public void ConvertersTurnValuesIntoTextAndBack()
        {
            // The converters map enum values to display texts both ways; a text with no match
            // raises NotSupportedException.
            TypeConverter sizing = TypeDescriptor.GetConverter(typeof(BarItemSizing));
            Assert.Equal("All Same Height", sizing.ConvertToString(BarItemSizing.SameHeight));
            Assert.Equal(BarItemSizing.SameHeight, sizing.ConvertFromString("All Same Height"));
            TypeConverter position = TypeDescriptor.GetConverter(typeof(PopupPagePosition));
            Assert.Equal("Far Top", position.ConvertToString(PopupPagePosition.FarTop));
            Assert.Equal(PopupPagePosition.FarTop, position.ConvertFromString("Far Top"));
            Assert.Throws<NotSupportedException>(() => position.ConvertFromString("Nowhere"));
        }
    }
}
