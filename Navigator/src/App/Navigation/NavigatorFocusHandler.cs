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

            // With no view map the result is the empty string rather than null.
            if (pageViewMap != null) {
                foreach (KryptonPage page in (TypedCollection<KryptonPage>)EC0YejDVZ42tAnw4aJl(fYv1pqfTGi())) {
                    if (((Dictionary<KryptonPage, PageView>)pageViewMap).ContainsKey(page)) {
                        text += siGlb09WLTxt2gE6RgM(((Dictionary<KryptonPage, PageView>)pageViewMap)[page])
                            ? ResourceKeys.ljUAqi80Wh(312)
                            : ResourceKeys.ljUAqi80Wh(306);
                    }
                }
            }

            return text;
        }

        /// <summary>
        /// Returns the first view in dictionary enumeration order that passes the check, or null
        /// when none does or the map is empty.
        /// </summary>
        private PageView FindFirstShownView()
        {
            foreach (PageView view in ((Dictionary<KryptonPage, PageView>)pageViewMap).Values) {
                if (siGlb09WLTxt2gE6RgM(view)) {
                    return view;
                }
            }

            return null;
        }

        public override bool GiveNavigatorFocus(ViewBase view)
        {
            // When this check holds, no element may take focus, whatever was clicked.
            if (TUOH1BGOHg()) {
                return false;
            }

            // Walks up the parent chain, so a click on any element nested inside a page view also
            // grants focus; reaching the root without one refuses it.
            while (view != null) {
                if (view is PageView) {
                    return true;
                }

                view = (ViewBase)As8R7sDCDSvu9mHtQMy(view);
            }

            return false;
        }

        public override void GotFocus()
        {
            // The flag is set before the state update so that the update sees the new focus value.
            rfLHiV51N2 = true;
            q6DrSADULU9aDwEfnlU(this);

            if (aD9t19DJw4JDRvNxwvE(fYv1pqfTGi()) != null) {
                Wt3A4RDzJiAZIiIP4GQ(this, aD9t19DJw4JDRvNxwvE(fYv1pqfTGi()));
            }
        }

        protected KryptonPage FindActivePage()
        {
            // Trailing hosts are searched before leading groups, each from the end backwards, so
            // the last qualifying trailing page wins.
            foreach (ViewBase view in ((ViewBase)trailingViews).Reverse()) {
                if (view is PageHost) {
                    PageHost host = (PageHost)view;

                    if (siGlb09WLTxt2gE6RgM(host)
                        && eZcN6ADw7nk1ZXVgQYs(OrNsbeDn9qiIw3DQJSI(host))
                        && JXhPPBDKSnODQiTWXvc(OrNsbeDn9qiIw3DQJSI(host))) {
                        return (KryptonPage)OrNsbeDn9qiIw3DQJSI(host);
                    }
                }
            }

            foreach (ViewBase view in ((ViewBase)leadingViews).Reverse()) {
                if (view is PageGroup) {
                    PageGroup group = (PageGroup)view;

                    if (siGlb09WLTxt2gE6RgM(group)
                        && eZcN6ADw7nk1ZXVgQYs(OrNsbeDn9qiIw3DQJSI(group))
                        && JXhPPBDKSnODQiTWXvc(OrNsbeDn9qiIw3DQJSI(group))) {
                        return (KryptonPage)OrNsbeDn9qiIw3DQJSI(group);
                    }
                }
            }

            return null;
        }

        public override void LostFocus()
        {
            rfLHiV51N2 = false;
            q6DrSADULU9aDwEfnlU(this);
        }

        public override ButtonEnabled NextActionEnabled(DirectionButtonAction action)
        {
            // The action is mapped through the stored value before the base class decides, so the
            // base sees the translated action.
            action = HjfGvYRof8slMt0W9Yn(vOBHk8q5Ew, action);

            return base.NextActionEnabled(action);
        }

        /// <summary>
        /// Returns the first page that qualifies after the given one, scanning leading groups then
        /// trailing hosts in forward order. If the given page is never found, or nothing qualifies
        /// after it, the result is null.
        /// </summary>
        protected KryptonPage FindPageAfter(KryptonPage page)
        {
            bool found = false;

            foreach (ViewBase view in (ViewBase)leadingViews) {
                if (view is PageGroup) {
                    PageGroup group = (PageGroup)view;

                    if (siGlb09WLTxt2gE6RgM(group)) {
                        if (found) {
                            if (eZcN6ADw7nk1ZXVgQYs(OrNsbeDn9qiIw3DQJSI(group))
                                && JXhPPBDKSnODQiTWXvc(OrNsbeDn9qiIw3DQJSI(group))) {
                                return (KryptonPage)OrNsbeDn9qiIw3DQJSI(group);
                            }
                        } else {
                            // Once found is true it stays true, so the match may be a group and
                            // the next page a host.
                            found = OrNsbeDn9qiIw3DQJSI(group) == (object)page;
                        }
                    }
                }
            }

            foreach (ViewBase view in (ViewBase)trailingViews) {
                if (view is PageHost) {
                    PageHost host = (PageHost)view;

                    if (siGlb09WLTxt2gE6RgM(host)) {
                        if (found) {
                            if (eZcN6ADw7nk1ZXVgQYs(OrNsbeDn9qiIw3DQJSI(host))
                                && JXhPPBDKSnODQiTWXvc(OrNsbeDn9qiIw3DQJSI(host))) {
                                return (KryptonPage)OrNsbeDn9qiIw3DQJSI(host);
                            }
                        } else {
                            found = OrNsbeDn9qiIw3DQJSI(host) == (object)page;
                        }
                    }
                }
            }

            return null;
        }

        private void OnNavigatorStateChanged(object sender, EventArgs e)
        {
            luoJwnDAaJsxMa70jSN(L2LHxTiSPF, !BdLpOvDdlyxU7e065bh(fYv1pqfTGi()));
        }
    }
}
