using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace Navigator {
    public partial class KryptonNavigator : ComponentFactory.Krypton.Toolkit.VisualSimple, IDragTargetProvider {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveSelectionFromPage(KryptonPage page) {
            OnDeselected(new KryptonPageEventArgs(page, Pages.IndexOf(page)));

            KryptonPage newPage = null;
            KryptonPage firstEnabled = null;
            KryptonPage firstDisabled = null;
            Boolean forward = true;
            KryptonPage current = page;

            // Tries each other page once. For example, with five pages and index 2 going away, the
            // order is 3, 4, then 1, 0.
            for (Int32 i = 0; i < Pages.Count - 1; i++) {
                KryptonPage next;
                // At the last page the walk turns back and restarts just before the page being
                // left, so later pages are tried before earlier ones.
                if (Pages.IndexOf(current) == (Pages.Count - 1)) {
                    forward = false;
                    next = Pages[Pages.IndexOf(page) - 1];
                } else {
                    next = Pages[Pages.IndexOf(current) + (forward ? 1 : -1)];
                }

                // Only pages with LastVisibleSet are offered to the Selecting handlers.
                if (next.LastVisibleSet) {
                    if (next.Enabled) {
                        if (firstEnabled == null) {
                            firstEnabled = next;
                        }
                    } else if (firstDisabled == null) {
                        firstDisabled = next;
                    }

                    KryptonPageCancelEventArgs args = new KryptonPageCancelEventArgs(next, Pages.IndexOf(next));
                    // Disabled pages start out vetoed, but a Selecting handler may clear Cancel to
                    // accept one.
                    args.Cancel = !next.Enabled;
                    OnSelecting(args);
                    if (!args.Cancel) {
                        newPage = next;
                        break;
                    }
                }

                current = next;
            }

            // If every candidate was vetoed, the first enabled visible page found is used, then
            // the first disabled one. This stays null when no other page is visible.
            if (newPage == null) {
                newPage = firstEnabled ?? firstDisabled;
            }

            JHApPA2WiP = newPage;
            // Selected is raised only when a page ended up selected, but SelectedPageChanged is
            // always raised.
            if (SelectedPage != null) {
                OnSelected(new KryptonPageEventArgs(SelectedPage, SelectedIndex));
            }
            OnSelectedPageChanged(System.EventArgs.Empty);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean SelectNextPage(Boolean wrap) { return zE1pDrdpxZ.SelectNextPage(wrap); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean SelectNextPage(KryptonPage page, Boolean wrap) { return zE1pDrdpxZ.SelectNextPage(page, wrap, false); }
        [MethodImpl(MethodImplOptions.NoInlining)]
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
            // GetNextControl returns null at the end of the tab order. The next call, given null,
            // starts again from the other end. A second null means the whole order was walked with
            // no match.
            while (true) {
                next = container.GetNextControl(next, forward);
                if (next == null) {
                    if (wrapped) {
                        return false;
                    }
                    wrapped = true;
                } else if ((next != this) || zE1pDrdpxZ.CanFocus) {
                    Boolean insideNavigator = this.Contains(next);
                    // Controls inside the navigator qualify only when they sit on the selected
                    // page and page focus is not disabled.
                    if (!IsFocusExcluded(next) &&
                        (!insideNavigator || (!zE1pDrdpxZ.DisablesPageFocus && (SelectedPage != null) && SelectedPage.Contains(next))) &&
                        next.CanSelect && next.TabStop) {
                        if (next is ContainerControl) {
                            // A container that holds the starting control is passed over, so focus
                            // does not land back where it started.
                            if (!next.Contains(start)) {
                                iBBpBGtHun.Invoke(next, new object[] { true, forward });
                                return true;
                            }
                        } else {
                            next.Select();
                            return true;
                        }
                    }
                }

                // Reaching the start again ends the search, so the loop cannot spin forever.
                if (next == start) {
                    return false;
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean SelectPreviousPage(Boolean wrap) { return zE1pDrdpxZ.SelectPreviousPage(wrap); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean SelectPreviousPage(KryptonPage page, Boolean wrap) { return zE1pDrdpxZ.SelectPreviousPage(page, wrap, false); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsBarModified() { return !p9GpvhSE32.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsButtonModified() { return !uX1pbLqfvK.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsGroupModified() { return !AaBpCvjkdK.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsHeaderModified() { return !AOkpV25jSP.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsOutlookModified() { return !JFVp61PuOS.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsRedirectModified() { return !pqYpl183h4.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsPanelModified() { return !ykvpOLF434.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsPopupPagesModified() { return !V57pJXPway.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsStackModified() { return !zkcpyhNUs9.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsStateCommonModified() { return !_stateCommon.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsStateDisabledModified() { return !_stateDisabled.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsStateNormalModified() { return !_stateNormal.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsStatePressedModified() { return !mwEpUopEg9.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsStateSelectedModified() { return !VW1pw3h8KR.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsStateTrackingModified() { return !odBpdfeGHP.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsToolTipsModified() { return !DuwpcFmEif.IsDefault; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowAllPages() { this.SetAllPagesVisible(true, null); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowAllPages(Type excludeType) { this.SetAllPagesVisible(true, excludeType); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ShowPopupPage(KryptonPage page, ComponentFactory.Krypton.Toolkit.ViewBase element, EventHandler finishDelegate) {
            Boolean shown = false;

            if (!DesignMode && (page != null) && (element != null) &&
                (V57pJXPway.AllowPopupPages != PopupPageAllow.Never)) {
                // With OnlyOutlookMiniMode, the popup appears only in OutlookMini mode.
                if ((V57pJXPway.AllowPopupPages != PopupPageAllow.OnlyOutlookMiniMode) ||
                    (this.NavigatorMode == NavigatorMode.OutlookMini)) {
                    shown = true;

                    _popupPage = new VisualPopupPage(this, page, Renderer);
                    _popupPage.FinishDelegate = finishDelegate;
                    _popupPage.Disposed += new EventHandler(OnPopupPageDisposed);

                    System.Drawing.Rectangle rect;
                    if (PopupPages.Element == PopupPageElement.Item) {
                        rect = element.ClientRectangle;
                    } else {
                        rect = ClientRectangle;
                    }

                    // The rectangle is in this control's client coordinates and is converted to
                    // screen coordinates for the popup.
                    _popupPage.Show(this.RectangleToScreen(rect));
                }
            }

            // The caller's finish handler runs even when no popup is shown, so its cleanup never
            // waits on a popup that will not appear.
            if (!shown && (finishDelegate != null)) {
                finishDelegate(this, System.EventArgs.Empty);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAllPagesVisible(Boolean visible, Type excludeType) {
            if (IsDisposed || (zE1pDrdpxZ == null) || IsPageChangeSuspended()) {
                return;
            }

            // Nothing is raised or repainted when every page already has the requested visibility.
            if (visible) {
                if (Pages.VisibleCount == Pages.Count) {
                    return;
                }
            } else if (Pages.VisibleCount <= 0) {
                return;
            }

            // This flag is held true only while the pages change, and is cleared before any
            // selection events are raised.
            VJSpaorJ6c = true;
            DismissPopups();

            foreach (KryptonPage page in Pages) {
                // The exclusion compares exact runtime types, so subclasses of excludeType are
                // still changed.
                if ((excludeType == null) || (page.GetType() != excludeType)) {
                    page.Visible = visible;
                    zE1pDrdpxZ.PageVisibleStateChanged(page);
                }
            }

            VJSpaorJ6c = false;

            if (AllowTabSelect) {
                if (visible) {
                    EnsureSelectedPage();
                } else {
                    // Hiding every page leaves no selection, so the current page is deselected and
                    // the selection is cleared.
                    OnDeselected(new KryptonPageEventArgs(SelectedPage, SelectedIndex));
                    JHApPA2WiP = null;
                    OnSelectedPageChanged(System.EventArgs.Empty);
                }
            }

            UpdatePageStates();
            PerformNeedPaint(true);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void UpdateGlobalEvents(Boolean attach) {
            if (qMhp2pwJjI != null) {
                if (attach) {
                    qMhp2pwJjI.AttachGlobalEvents();
                } else {
                    qMhp2pwJjI.DetachGlobalEvents();
                }
            }

            base.UpdateGlobalEvents(attach);
        }
    }
}
