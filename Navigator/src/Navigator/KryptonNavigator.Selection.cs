/*
 * Keeps one selected page and shows only that page among the pages the navigator hosts. Changes
 * made through SelectedPage raise Selecting, which can veto, then Deselected, Selected and
 * SelectedPageChanged. Pages report insertion, removal and visibility changes through the page
 * collection and KryptonPage.Visible into OnPageInserted, OnPageRemoving and OnPageVisibleChanged.
 * Each of these re-picks a selection where needed and reapplies page visibility. Layout, focus and
 * Ctrl+Tab keys are passed to the view builder, which rebuilds its views on every layout and moves
 * the selection only through SelectedPage.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using App.Navigation;

namespace Navigator {
    public partial class KryptonNavigator {
        // Control.Select(directed, forward), which is protected; ProcessControlFocus calls it on containers.
        private static readonly MethodInfo _selectMethod = typeof(Control).GetMethod("Select", BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Boolean), typeof(Boolean) }, null);

        private readonly KryptonPageCollection _pages;
        // The view builder, which also attaches the global events.
        private readonly NavigatorFocusHandler _viewBuilder;
        // The selected page.
        private KryptonPage _selectedPage;
        // True while SetAllPagesVisible changes the pages.
        private Boolean _pageChangeSuspended;
        /// <summary>
        /// DismissPopups closes this popup when it is set, and OnPopupPageDisposed resets it to
        /// null.
        /// </summary>
        private VisualPopupPage _popupPage;
        private readonly PopupPages _popupPages = new PopupPages();
        private readonly PalettePageRedirect _bar = new PalettePageRedirect(), _button = new PalettePageRedirect(),
            _group = new PalettePageRedirect(), _header = new PalettePageRedirect(), _outlook = new PalettePageRedirect(),
            _redirect = new PalettePageRedirect(), _panel = new PalettePageRedirect(), _stack = new PalettePageRedirect(),
            _toolTips = new PalettePageRedirect();
        private readonly PalettePageRedirect _stateCommon = new PalettePageRedirect(), _stateDisabled = new PalettePageRedirect(),
            _stateNormal = new PalettePageRedirect(), _statePressed = new PalettePageRedirect(), _stateSelected = new PalettePageRedirect(),
            _stateTracking = new PalettePageRedirect();

        public KryptonNavigator() {
            _pages = new KryptonPageCollection(this);
            _viewBuilder = new NavigatorViewBuilder(this);
            // Tab selection is on until a caller turns it off.
            AllowTabSelect = true;
        }

        /// <summary>
        /// On a change through SelectedPage these are raised in the order Selecting, Deselected,
        /// Selected, then SelectedPageChanged; Deselected is skipped when nothing was selected, and
        /// Selecting and Selected are skipped when the new value is null.
        /// </summary>
        public event EventHandler<KryptonPageCancelEventArgs> Selecting;
        public event EventHandler<KryptonPageEventArgs> Selected;
        public event EventHandler<KryptonPageEventArgs> Deselected;
        public event EventHandler SelectedPageChanged;
        /// <summary>
        /// Raised before a popup page shows; a handler may cancel it or change its ScreenRect.
        /// </summary>
        public event EventHandler<PopupPageEventArgs> DisplayPopupPage;

        public KryptonPageCollection Pages { get { return _pages; } }

        public NavigatorMode NavigatorMode { get; set; }

        public PopupPages PopupPages { get { return _popupPages; } }

        /// <summary>
        /// Whether showing and hiding all pages also moves the selection.
        /// </summary>
        public Boolean AllowTabSelect { get; set; }

        /// <summary>
        /// The selected page; a Selecting handler may veto a new one.
        /// </summary>
        public KryptonPage SelectedPage {
            get { return _selectedPage; }
            set {
                // Assigning the current page again raises no events and does no repaint.
                if (value == _selectedPage) {
                    return;
                }

                // Only a non-null page goes through Selecting, so clearing the selection cannot be
                // vetoed.
                if (value != null) {
                    KryptonPageCancelEventArgs args = new KryptonPageCancelEventArgs(value, Pages.IndexOf(value));
                    OnSelecting(args);
                    if (args.Cancel) {
                        return;
                    }
                }

                // Deselected reads SelectedIndex while _selectedPage still holds the old page, so
                // it gets the old index; Selected gets the new one after the assignment.
                if (_selectedPage != null) {
                    OnDeselected(new KryptonPageEventArgs(_selectedPage, SelectedIndex));
                }
                _selectedPage = value;
                if (value != null) {
                    OnSelected(new KryptonPageEventArgs(value, SelectedIndex));
                }
                OnSelectedPageChanged(EventArgs.Empty);
                // Hides the control of the old page and shows the new one, provided the new page's
                // LastVisibleSet is true.
                UpdatePageStates();
                PerformNeedPaint(true);
            }
        }

        public Int32 SelectedIndex { get { return Pages.IndexOf(_selectedPage); } }

        public void HideAllPages() { this.SetAllPagesVisible(false, null); }

        public void HideAllPages(Type excludeType) { this.SetAllPagesVisible(false, excludeType); }

        protected virtual void OnSelecting(KryptonPageCancelEventArgs e) { if (Selecting != null) { Selecting(this, e); } }

        protected virtual void OnSelected(KryptonPageEventArgs e) { if (Selected != null) { Selected(this, e); } }

        protected virtual void OnDeselected(KryptonPageEventArgs e) { if (Deselected != null) { Deselected(this, e); } }

        protected virtual void OnSelectedPageChanged(EventArgs e) { if (SelectedPageChanged != null) { SelectedPageChanged(this, e); } }

        internal void OnDisplayPopupPage(PopupPageEventArgs e) { if (DisplayPopupPage != null) { DisplayPopupPage(this, e); } }

        /// <summary>
        /// The collection calls this after the page is already in Pages. The back-reference lets
        /// later Visible changes reach OnPageVisibleChanged. If no visible page is selected, this
        /// page or an earlier candidate becomes selected; for example, the first visible and
        /// enabled page added to an empty navigator is selected.
        /// </summary>
        internal void OnPageInserted(KryptonPage page) {
            page._navigator = this;
            Controls.Add(page);
            EnsureSelectedPage();
            UpdatePageStates();
            PerformNeedPaint(true);
        }

        /// <summary>
        /// Runs before the collection drops the page, so the page is still in Pages while the
        /// selection moves away from it.
        /// </summary>
        internal void OnPageRemoving(KryptonPage page) {
            if (page == SelectedPage) {
                MoveSelectionFromPage(page);
            }
            // With the back-reference cleared, later Visible changes on the detached page no
            // longer call back into this navigator.
            page._navigator = null;
            Controls.Remove(page);
            UpdatePageStates();
        }

        internal void OnPageVisibleChanged(KryptonPage page) {
            // SetAllPagesVisible handles the pages it changes itself.
            if (_pageChangeSuspended) {
                return;
            }

            // Hiding the selected page moves the selection elsewhere. Any other change, such as
            // showing a page while nothing visible is selected, may select a page through
            // EnsureSelectedPage.
            if ((page == SelectedPage) && !page.LastVisibleSet) {
                MoveSelectionFromPage(page);
            } else {
                EnsureSelectedPage();
            }
            UpdatePageStates();
            PerformNeedPaint(true);
        }

        /// <summary>
        /// Selects the first visible and enabled page that Selecting allows when no visible page is selected.
        /// </summary>
        private void EnsureSelectedPage() {
            if ((SelectedPage != null) && SelectedPage.LastVisibleSet) {
                return;
            }

            foreach (KryptonPage page in Pages) {
                if (page.LastVisibleSet && page.Enabled) {
                    // Selecting may veto the candidate, so the loop checks whether the assignment
                    // took and otherwise tries the next one. If every candidate is vetoed, the
                    // selection stays as it was.
                    SelectedPage = page;
                    if (SelectedPage == page) {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the selected page and hides the others, but for a page in a popup.
        /// </summary>
        private void UpdatePageStates() {
            foreach (KryptonPage page in Pages) {
                // A page that a popup holds has another parent and is skipped, so the popup keeps
                // it shown. The cast reaches Control.Visible because KryptonPage.Visible only
                // records LastVisibleSet.
                if (page.Parent == this) {
                    ((Control)page).Visible = (page == SelectedPage) && page.LastVisibleSet;
                }
            }
        }

        private Boolean IsPageChangeSuspended() { return _pageChangeSuspended; }

        private void DismissPopups() {
            if (_popupPage != null) {
                _popupPage.Close();
            }
        }

        /// <summary>
        /// The popup has handed the page back to the navigator's controls, so page states are
        /// reapplied and the page is hidden unless it is the selected one.
        /// </summary>
        private void OnPopupPageDisposed(object sender, EventArgs e) {
            _popupPage = null;
            UpdatePageStates();
            PerformNeedPaint(true);
        }

        /// <summary>
        /// The control that has focus in this control's form, or null.
        /// </summary>
        private Control FindFocusedControl() {
            Control focused = null;
            // Follows ActiveControl down through nested containers and stops at a control that is
            // not a ContainerControl or has no active control. The result is null when there is no
            // form or the form has no active control.
            for (ContainerControl container = FindForm(); (container != null) && (container.ActiveControl != null); container = focused as ContainerControl) {
                focused = container.ActiveControl;
            }
            return focused;
        }

        /// <summary>
        /// A page itself never takes focus; the controls on it do.
        /// </summary>
        private Boolean IsFocusExcluded(Control control) { return control is KryptonPage; }

        protected override void OnLayout(LayoutEventArgs levent) {
            // The builder rebuilds every view on each layout, whatever page is passed, before base
            // layout runs.
            _viewBuilder.PageVisibleStateChanged(SelectedPage);
            base.OnLayout(levent);
        }

        protected override void OnGotFocus(EventArgs e) {
            base.OnGotFocus(e);
            // Base focus handling runs first, then the builder updates its focus state;
            // OnLostFocus keeps the same order.
            _viewBuilder.GotFocus();
        }

        protected override void OnLostFocus(EventArgs e) {
            base.OnLostFocus(e);
            _viewBuilder.LostFocus();
        }

        /// <summary>
        /// Tab and Shift+Tab move the focus; Ctrl+Tab and Ctrl+Shift+Tab select the next and the previous page.
        /// </summary>
        protected override Boolean ProcessDialogKey(Keys keyData) {
            switch (keyData) {
                case Keys.Tab:
                case Keys.Tab | Keys.Shift:
                    // When ProcessControlFocus does not take the key, control falls to the base
                    // handling below.
                    if (ProcessControlFocus(keyData == Keys.Tab, false)) {
                        return true;
                    }
                    break;
                case Keys.Tab | Keys.Control:
                    // The call wraps, so on the last page it goes to the first visible and enabled
                    // page. ctrlTab makes Select give the navigator focus. The result reports
                    // whether the selection took, and base handling is not called in either case.
                    return _viewBuilder.SelectNextPage(SelectedPage, true, true);
                case Keys.Tab | Keys.Control | Keys.Shift:
                    return _viewBuilder.SelectPreviousPage(SelectedPage, true, true);
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
