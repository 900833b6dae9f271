/*
 * Tracks whether the navigator has focus and finds pages by walking two view lists. Each focus
 * change stores the new state in _hasFocus and asks the navigator for a repaint. Page searches
 * count a view only when it is visible and its page has both LastVisibleSet and Enabled set.
 * leadingViews contributes PageGroup entries and trailingViews contributes PageHost entries; other
 * view types are skipped. BuildPageStateText reads visibility from pageViewMap, which may be null.
 */
namespace App.Navigation
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    
    using ComponentFactory.Krypton.Toolkit;
    
    using Navigator;
    
    using Licensing;

    internal abstract partial class NavigatorFocusHandler : LicenceGuard, ISeparatorSource
    {
        /// <summary>
        /// Appends one resource string per page that has a view, in the order the outer collection
        /// yields the pages; pages without an entry in pageViewMap add nothing.
        /// </summary>
        public string BuildPageStateText()
        {
            string text = string.Empty;

            // A null map yields an empty string rather than an exception.
            if (pageViewMap != null) {
                foreach (KryptonPage page in Navigator.Pages) {
                    if (pageViewMap.ContainsKey(page)) {
                        text += pageViewMap[page].Visible
                            ? ResourceKeys.GetString(312)
                            : ResourceKeys.GetString(306);
                    }
                }
            }

            return text;
        }

        /// <summary>
        /// Returns the first visible view in the map's enumeration order, or null if none is
        /// visible; unlike BuildPageStateText, there is no null check, so pageViewMap must be set.
        /// </summary>
        private PageView FindFirstShownView()
        {
            foreach (PageView view in pageViewMap.Values) {
                if (view.Visible) {
                    return view;
                }
            }

            return null;
        }

        /// <summary>
        /// Walks up the Parent chain from the given view: true if it or any ancestor is a PageView,
        /// false if CanFocus is off or the chain, or the starting view itself, is null.
        /// </summary>
        public override bool GiveNavigatorFocus(ViewBase view)
        {
            if (!CanFocus) {
                return false;
            }

            while (view != null) {
                if (view is PageView) {
                    return true;
                }

                view = view.Parent;
            }

            return false;
        }

        public override void GotFocus()
        {
            // The flag is set before the repaint request and before the selected page is notified.
            _hasFocus = true;
            Navigator.PerformNeedPaint(false);

            if (Navigator.SelectedPage != null) {
                PageVisibleStateChanged(Navigator.SelectedPage);
            }
        }

        protected KryptonPage FindActivePage()
        {
            // Trailing hosts are searched last-to-first before any leading group, so a qualifying
            // trailing host always wins over every leading group.
            foreach (ViewBase view in trailingViews.Reverse()) {
                if (view is PageHost) {
                    PageHost host = (PageHost)view;

                    if (host.Visible
                        && PageOf(host).LastVisibleSet
                        && PageOf(host).Enabled) {
                        return PageOf(host);
                    }
                }
            }

            foreach (ViewBase view in leadingViews.Reverse()) {
                if (view is PageGroup) {
                    PageGroup group = (PageGroup)view;

                    if (group.Visible
                        && PageOf(group).LastVisibleSet
                        && PageOf(group).Enabled) {
                        return PageOf(group);
                    }
                }
            }

            return null;
        }

        public override void LostFocus()
        {
            // Unlike GotFocus, no page is notified here.
            _hasFocus = false;
            Navigator.PerformNeedPaint(false);
        }

        public override ButtonEnabled NextActionEnabled(DirectionButtonAction action)
        {
            // Only ModeAppropriateAction is swapped for the stored action; other actions pass
            // through unchanged.
            action = (action == DirectionButtonAction.ModeAppropriateAction) ? _modeAppropriateAction : action;

            return base.NextActionEnabled(action);
        }

        protected KryptonPage FindPageAfter(KryptonPage page)
        {
            // Stays set across both loops, so the page after the last leading group can be the
            // first trailing host. A hidden view never sets it, so in that case the method returns
            // null.
            bool found = false;

            foreach (ViewBase view in leadingViews) {
                if (view is PageGroup) {
                    PageGroup group = (PageGroup)view;

                    if (group.Visible) {
                        if (found) {
                            // Example: visible groups A (the given page), B (disabled), C
                            // (enabled, LastVisibleSet) return C's page.
                            if (PageOf(group).LastVisibleSet
                                && PageOf(group).Enabled) {
                                return PageOf(group);
                            }
                        } else {
                            found = PageOf(group) == page;
                        }
                    }
                }
            }

            foreach (ViewBase view in trailingViews) {
                if (view is PageHost) {
                    PageHost host = (PageHost)view;

                    if (host.Visible) {
                        if (found) {
                            if (PageOf(host).LastVisibleSet
                                && PageOf(host).Enabled) {
                                return PageOf(host);
                            }
                        } else {
                            found = PageOf(host) == page;
                        }
                    }
                }
            }

            return null;
        }

        private void OnNavigatorStateChanged(object sender, EventArgs e)
        {
            // The root view is hidden whenever the navigator is disabled.
            _viewRoot.Visible = Navigator.Enabled;
        }
    }
}
