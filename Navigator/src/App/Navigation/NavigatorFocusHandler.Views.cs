namespace App.Navigation
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    using ComponentFactory.Krypton.Toolkit;

    using Navigator;

    internal abstract partial class NavigatorFocusHandler
    {
        // Each page's view, for the pages the views were last built for.
        private Dictionary<KryptonPage, PageView> pageViewMap;
        // The pages up to the selected one, each a PageGroup at the top, then the rest, each a PageHost at the bottom.
        private ViewBase leadingViews = new ViewBase();
        private ViewBase trailingViews = new ViewBase();
        // Whether the navigator has focus.
        internal bool _hasFocus;
        // The action that ModeAppropriateAction stands for.
        private readonly DirectionButtonAction _modeAppropriateAction = DirectionButtonAction.SelectPage;
        // The root of the views, hidden while the navigator is disabled.
        private ViewBase _viewRoot;

        protected NavigatorFocusHandler(KryptonNavigator navigator) : base(navigator)
        {
        }

        // The page of a PageGroup or PageHost: that of the PageView it holds.
        private static KryptonPage PageOf(ViewBase place) { return ((PageView)place.First()).Page; }

        internal void AttachGlobalEvents() { Navigator.EnabledChanged += OnNavigatorStateChanged; }

        internal void DetachGlobalEvents() { Navigator.EnabledChanged -= OnNavigatorStateChanged; }

        /// <summary>
        /// Makes a view for each page, places them above and below the selected page's area, and lays
        /// the selected page out in that area.
        /// </summary>
        protected void BuildViews()
        {
            const int height = 24;
            pageViewMap = new Dictionary<KryptonPage, PageView>();
            leadingViews = new ViewBase();
            trailingViews = new ViewBase();
            _viewRoot = new ViewBase();
            _viewRoot.Add(leadingViews);
            _viewRoot.Add(trailingViews);
            OnNavigatorStateChanged(this, EventArgs.Empty);

            KryptonNavigator navigator = Navigator;
            for (int i = 0; i < navigator.Pages.Count; i++) {
                KryptonPage page = navigator.Pages[i];
                PageView view = new PageView(this, page);
                view.Click += OnPageViewClick;
                pageViewMap.Add(page, view);
                ViewBase place = (i <= navigator.SelectedIndex) ? (ViewBase)new PageGroup() : new PageHost();
                place.Add(view);
                place.Visible = view.Visible = page.LastVisibleSet;
                ((i <= navigator.SelectedIndex) ? leadingViews : trailingViews).Add(place);
            }

            Rectangle area = navigator.ClientRectangle;
            int top = area.Top;
            int bottom = area.Bottom;
            foreach (ViewBase place in leadingViews.Where(v => v.Visible)) {
                place.First().ClientRectangle = new Rectangle(area.Left, top, area.Width, height);
                top += height;
            }
            foreach (ViewBase place in trailingViews.Reverse().Where(v => v.Visible)) {
                bottom -= height;
                place.First().ClientRectangle = new Rectangle(area.Left, bottom, area.Width, height);
            }
            if ((navigator.SelectedPage != null) && (navigator.SelectedPage.Parent == navigator)) {
                navigator.SelectedPage.Bounds = new Rectangle(area.Left, top, area.Width, Math.Max(0, bottom - top));
            }
            navigator.ViewRoot = _viewRoot;
        }

        /// <summary>
        /// A click on a page's view gives the navigator focus and selects the page, or in OutlookMini
        /// mode pops it up beside its view.
        /// </summary>
        private void OnPageViewClick(object sender, EventArgs e)
        {
            PageView view = (PageView)sender;
            if (GiveNavigatorFocus(view)) {
                Navigator.Focus();
            }

            if (Navigator.NavigatorMode == NavigatorMode.OutlookMini) {
                Navigator.ShowPopupPage(view.Page, view, null);
            } else {
                Navigator.SelectedPage = view.Page;
            }
        }
    }

    /// <summary>
    /// The navigator's view builder: a view for each page, selected in the order the views stand.
    /// </summary>
    internal class NavigatorViewBuilder : NavigatorFocusHandler
    {
        public NavigatorViewBuilder(KryptonNavigator navigator) : base(navigator)
        {
        }

        public override void PageVisibleStateChanged(KryptonPage page)
        {
            BuildViews();
            Navigator.Invalidate();
        }

        protected override KryptonPage NextPage(KryptonPage page, bool wrap)
        {
            KryptonPage next = FindPageAfter(page);
            return ((next == null) && wrap) ? FirstPage() : next;
        }

        protected override KryptonPage PreviousPage(KryptonPage page, bool wrap)
        {
            KryptonPage previous = null;
            for (KryptonPage before = FirstPage(); (before != null) && (before != page); before = FindPageAfter(before)) {
                previous = before;
            }
            return ((previous == null) && wrap) ? FindActivePage() : previous;
        }

        /// <summary>
        /// The first visible and enabled page, which FindPageAfter would give after nothing.
        /// </summary>
        private KryptonPage FirstPage()
        {
            return Navigator.Pages.FirstOrDefault(page => page.LastVisibleSet && page.Enabled);
        }
    }

    /// <summary>
    /// A page's own view: a box with the page's text.
    /// </summary>
    internal class PageView : ViewBase
    {
        private readonly NavigatorFocusHandler _handler;

        public PageView(NavigatorFocusHandler handler, KryptonPage page)
        {
            _handler = handler;
            Page = page;
        }

        public KryptonPage Page { get; private set; }

        public override string Text
        {
            get { return Page.Text; }
        }

        public override bool Focused
        {
            get { return _handler._hasFocus && (Page == Page._navigator.SelectedPage); }
        }
    }

    /// <summary>
    /// The place of a page's view among the leading views.
    /// </summary>
    internal class PageGroup : ViewBase
    {
    }

    /// <summary>
    /// The place of a page's view among the trailing views.
    /// </summary>
    internal class PageHost : ViewBase
    {
    }

    internal interface ISeparatorSource
    {
    }

    /// <summary>
    /// The project's own strings stay hidden: a key gives back an opaque token made from it.
    /// </summary>
    internal static class ResourceKeys
    {
        internal static string GetString(int key) { return "#" + key; }
    }
}
