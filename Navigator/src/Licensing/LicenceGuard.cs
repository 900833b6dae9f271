namespace Licensing
{
    using ComponentFactory.Krypton.Toolkit;

    using Navigator;

    /// <summary>
    /// Base of the navigator's view builders: the selection and focus calls that the navigator makes.
    /// </summary>
    internal abstract class LicenceGuard
    {
        protected LicenceGuard(KryptonNavigator navigator)
        {
            Navigator = navigator;
        }

        protected KryptonNavigator Navigator { get; private set; }

        /// <summary>
        /// Whether the navigator itself may take focus.
        /// </summary>
        public virtual bool CanFocus
        {
            get { return true; }
        }

        /// <summary>
        /// Whether the controls on the pages are kept from taking focus.
        /// </summary>
        public virtual bool DisablesPageFocus
        {
            get { return false; }
        }

        /// <summary>
        /// Whether a click on the view gives the navigator focus.
        /// </summary>
        public virtual bool GiveNavigatorFocus(ViewBase view)
        {
            return false;
        }

        public virtual void GotFocus()
        {
        }

        public virtual void LostFocus()
        {
        }

        /// <summary>
        /// SelectPage is enabled while a page follows the selected one; any other action is not.
        /// </summary>
        public virtual ButtonEnabled NextActionEnabled(DirectionButtonAction action)
        {
            return (action == DirectionButtonAction.SelectPage) && (NextPage(Navigator.SelectedPage, false) != null) ? ButtonEnabled.True : ButtonEnabled.False;
        }

        public bool SelectNextPage(bool wrap)
        {
            return SelectNextPage(Navigator.SelectedPage, wrap, false);
        }

        public bool SelectPreviousPage(bool wrap)
        {
            return SelectPreviousPage(Navigator.SelectedPage, wrap, false);
        }

        /// <summary>
        /// Selects the page after the given one; ctrlTab, set for Ctrl+Tab, keeps the focus on the navigator.
        /// </summary>
        public bool SelectNextPage(KryptonPage page, bool wrap, bool ctrlTab)
        {
            return Select(NextPage(page, wrap), ctrlTab);
        }

        public bool SelectPreviousPage(KryptonPage page, bool wrap, bool ctrlTab)
        {
            return Select(PreviousPage(page, wrap), ctrlTab);
        }

        /// <summary>
        /// The page that the builder shows next after or before the given one, or null.
        /// </summary>
        protected abstract KryptonPage NextPage(KryptonPage page, bool wrap);

        protected abstract KryptonPage PreviousPage(KryptonPage page, bool wrap);

        /// <summary>
        /// Brings the views up to date with the pages.
        /// </summary>
        public abstract void PageVisibleStateChanged(KryptonPage page);

        private bool Select(KryptonPage page, bool ctrlTab)
        {
            if (page == null)
            {
                return false;
            }

            Navigator.SelectedPage = page;
            if (ctrlTab)
            {
                Navigator.Focus();
            }
            return Navigator.SelectedPage == page;
        }
    }
}
