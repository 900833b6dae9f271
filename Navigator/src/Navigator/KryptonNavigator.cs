/*
 * Manages page selection, keyboard focus movement, popup pages and bulk page visibility for a
 * navigator control, handing view-specific work to the current view builder. When the selected
 * page must lose selection, MoveSelectionFromPage searches its neighbours and raises Selecting for
 * each visible one, so handlers can veto a candidate. ProcessControlFocus walks the tab order of
 * the page, form or top-level parent to find the next control that can take focus.
 * SetAllPagesVisible sets _pageChangeSuspended while it changes each page, then re-establishes or
 * clears the selection. The state these methods share is _selectedPage, _pageChangeSuspended,
 * _popupPage and _viewBuilder.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;

namespace Navigator {
    public partial class KryptonNavigator : ComponentFactory.Krypton.Toolkit.VisualSimple, IDragTargetProvider {
        /// <summary>
        /// Visits at most Count-1 other pages, going forward first and then backward from just
        /// before the original page. For example, with four pages and the page at index 2, it
        /// visits 3, then 1, then 0. With a single page the loop never runs and the selection
        /// becomes null.
        /// </summary>
        private void MoveSelectionFromPage(KryptonPage page) {
            OnDeselected(new KryptonPageEventArgs(page, Pages.IndexOf(page)));

            KryptonPage newPage = null;
            KryptonPage firstEnabled = null;
            KryptonPage firstDisabled = null;
            Boolean forward = true;
            KryptonPage current = page;

            for (Int32 i = 0; i < Pages.Count - 1; i++) {
                KryptonPage next;
                // Once the last page is reached, the direction flips and the walk restarts just
                // below the original page, not below the current one.
                if (Pages.IndexOf(current) == (Pages.Count - 1)) {
                    forward = false;
                    next = Pages[Pages.IndexOf(page) - 1];
                } else {
                    next = Pages[Pages.IndexOf(current) + (forward ? 1 : -1)];
                }

                if (next.LastVisibleSet) {
                    if (next.Enabled) {
                        if (firstEnabled == null) {
                            firstEnabled = next;
                        }
                    } else if (firstDisabled == null) {
                        firstDisabled = next;
                    }

                    KryptonPageCancelEventArgs args = new KryptonPageCancelEventArgs(next, Pages.IndexOf(next));
                    // Cancel starts true for disabled pages, so a disabled page is chosen here
                    // only if a Selecting handler clears the flag.
                    args.Cancel = !next.Enabled;
                    OnSelecting(args);
                    if (!args.Cancel) {
                        newPage = next;
                        break;
                    }
                }

                current = next;
            }

            // Every candidate was vetoed, so the first visible enabled page wins, then the first
            // visible disabled page; the result is still null if no other page is visible.
            if (newPage == null) {
                newPage = firstEnabled ?? firstDisabled;
            }

            _selectedPage = newPage;
            // Selected is raised only when a page ended up selected, but SelectedPageChanged is
            // raised even when the selection is now null.
            if (SelectedPage != null) {
                OnSelected(new KryptonPageEventArgs(SelectedPage, SelectedIndex));
            }
            OnSelectedPageChanged(System.EventArgs.Empty);
        }
        public Boolean SelectNextPage(Boolean wrap) { return _viewBuilder.SelectNextPage(wrap); }
        public Boolean SelectNextPage(KryptonPage page, Boolean wrap) { return _viewBuilder.SelectNextPage(page, wrap, false); }
        /// <summary>
        /// Returns true only when focus was actually moved. When withinPage is true the search is
        /// limited to the selected page; otherwise it covers the form, or the topmost parent if
        /// there is no form.
        /// </summary>
        internal Boolean ProcessControlFocus(Boolean forward, Boolean withinPage) {
            Control start = FindFocusedControl();
            if (start == null) {
                return false;
            }

            Control container;
            if (withinPage) {
                container = SelectedPage;
            } else {
                container = start.FindForm();
                if (container == null) {
                    container = start;
                    while (container.Parent != null) {
                        container = container.Parent;
                    }
                }
            }

            if (container == null) {
                return false;
            }

            Control next = start;
            Boolean wrapped = false;
            // A null result marks the end of the tab order, so one wrap is allowed; passing null
            // back in restarts from the beginning, and a second null ends the search.
            while (true) {
                next = container.GetNextControl(next, forward);
                if (next == null) {
                    if (wrapped) {
                        return false;
                    }
                    wrapped = true;
                } else if ((next != this) || _viewBuilder.CanFocus) {
                    // A control inside the navigator qualifies only if it sits in the selected
                    // page and the view builder does not disable page focus.
                    Boolean insideNavigator = this.Contains(next);
                    if (!IsFocusExcluded(next) &&
                        (!insideNavigator || (!_viewBuilder.DisablesPageFocus && (SelectedPage != null) && SelectedPage.Contains(next))) &&
                        next.CanSelect && next.TabStop) {
                        // A container is entered through the reflected _selectMethod, called with
                        // true and the direction, unless it holds the starting control, which
                        // would re-enter the container being left.
                        if (next is ContainerControl) {
                            if (!next.Contains(start)) {
                                _selectMethod.Invoke(next, new object[] { true, forward });
                                return true;
                            }
                        } else {
                            next.Select();
                            return true;
                        }
                    }
                }

                // A full cycle back to the starting control means nothing else could take focus.
                if (next == start) {
                    return false;
                }
            }
        }
        public Boolean SelectPreviousPage(Boolean wrap) { return _viewBuilder.SelectPreviousPage(wrap); }
        public Boolean SelectPreviousPage(KryptonPage page, Boolean wrap) { return _viewBuilder.SelectPreviousPage(page, wrap, false); }
        /// <summary>
        /// Each helper reports whether its style or settings object has moved away from its
        /// defaults, by negating that object's IsDefault.
        /// </summary>
        private Boolean IsBarModified() { return !_bar.IsDefault; }
        private Boolean IsButtonModified() { return !_button.IsDefault; }
        private Boolean IsGroupModified() { return !_group.IsDefault; }
        private Boolean IsHeaderModified() { return !_header.IsDefault; }
        private Boolean IsOutlookModified() { return !_outlook.IsDefault; }
        private Boolean IsRedirectModified() { return !_redirect.IsDefault; }
        private Boolean IsPanelModified() { return !_panel.IsDefault; }
        private Boolean IsPopupPagesModified() { return !_popupPages.IsDefault; }
        private Boolean IsStackModified() { return !_stack.IsDefault; }
        private Boolean IsStateCommonModified() { return !_stateCommon.IsDefault; }
        private Boolean IsStateDisabledModified() { return !_stateDisabled.IsDefault; }
        private Boolean IsStateNormalModified() { return !_stateNormal.IsDefault; }
        private Boolean IsStatePressedModified() { return !_statePressed.IsDefault; }
        private Boolean IsStateSelectedModified() { return !_stateSelected.IsDefault; }
        private Boolean IsStateTrackingModified() { return !_stateTracking.IsDefault; }
        private Boolean IsToolTipsModified() { return !_toolTips.IsDefault; }
        public void ShowAllPages() { this.SetAllPagesVisible(true, null); }
        public void ShowAllPages(Type excludeType) { this.SetAllPagesVisible(true, excludeType); }
        /// <summary>
        /// If no popup is shown, finishDelegate is called at once, so the caller gets the callback
        /// either here or through the popup.
        /// </summary>
        internal void ShowPopupPage(KryptonPage page, ComponentFactory.Krypton.Toolkit.ViewBase element, EventHandler finishDelegate) {
            Boolean shown = false;

            if (!DesignMode && (page != null) && (element != null) &&
                (_popupPages.AllowPopupPages != PopupPageAllow.Never)) {
                // OnlyOutlookMiniMode allows popups only while the navigator is in OutlookMini
                // mode.
                if ((_popupPages.AllowPopupPages != PopupPageAllow.OnlyOutlookMiniMode) ||
                    (this.NavigatorMode == NavigatorMode.OutlookMini)) {
                    shown = true;

                    _popupPage = new VisualPopupPage(this, page, Renderer);
                    _popupPage.FinishDelegate = finishDelegate;
                    _popupPage.Disposed += new EventHandler(OnPopupPageDisposed);

                    System.Drawing.Rectangle rect;
                    // The popup covers either the triggering element or the whole navigator client
                    // area, converted to screen coordinates.
                    if (PopupPages.Element == PopupPageElement.Item) {
                        rect = element.ClientRectangle;
                    } else {
                        rect = ClientRectangle;
                    }

                    _popupPage.Show(this.RectangleToScreen(rect));
                }
            }

            if (!shown && (finishDelegate != null)) {
                finishDelegate(this, System.EventArgs.Empty);
            }
        }
        private void SetAllPagesVisible(Boolean visible, Type excludeType) {
            if (IsDisposed || (_viewBuilder == null) || IsPageChangeSuspended()) {
                return;
            }

            // Returns early when nothing would change: every page is already visible, or no page
            // is visible when hiding.
            if (visible) {
                if (Pages.VisibleCount == Pages.Count) {
                    return;
                }
            } else if (Pages.VisibleCount <= 0) {
                return;
            }

            // The suspension flag is held while each page changes and is cleared before the
            // selection is re-established.
            _pageChangeSuspended = true;
            DismissPopups();

            foreach (KryptonPage page in Pages) {
                // excludeType needs an exact runtime type match, so subclasses of it are still
                // changed.
                if ((excludeType == null) || (page.GetType() != excludeType)) {
                    page.Visible = visible;
                    _viewBuilder.PageVisibleStateChanged(page);
                }
            }

            _pageChangeSuspended = false;

            // Showing pages ensures that some page is selected; hiding them raises Deselected,
            // clears the selection and raises SelectedPageChanged.
            if (AllowTabSelect) {
                if (visible) {
                    EnsureSelectedPage();
                } else {
                    OnDeselected(new KryptonPageEventArgs(SelectedPage, SelectedIndex));
                    _selectedPage = null;
                    OnSelectedPageChanged(System.EventArgs.Empty);
                }
            }

            UpdatePageStates();
            PerformNeedPaint(true);
        }
        /// <summary>
        /// The view builder's global events are attached or detached before the base class updates
        /// its own.
        /// </summary>
        protected override void UpdateGlobalEvents(Boolean attach) {
            if (_viewBuilder != null) {
                if (attach) {
                    _viewBuilder.AttachGlobalEvents();
                } else {
                    _viewBuilder.DetachGlobalEvents();
                }
            }

            base.UpdateGlobalEvents(attach);
        }
    }
}
