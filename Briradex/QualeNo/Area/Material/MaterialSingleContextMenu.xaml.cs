/*
 * Context menu for a single material that holds no actions of its own. Each item's click handler
 * forwards to a RoutedEventHandler the owner assigns through a property, and does nothing while
 * that property is null. When the menu opens, the owner's CheckMenuStatus callback fills a
 * MenuStatusArgs whose flags enable, disable or check the items. IsInTimeLineDialog shows or
 * collapses the extend and close items. The constructor marks the duration item that matches
 * PBEnvironment.AnimationExtendInterval, and MenuShown reports whether the menu is open.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Briradex.QualeNo.Area.Material
{
    /// <summary>
    /// Interaction logic for MaterialSingleContextMenu.xaml
    /// </summary>
    public partial class MaterialSingleContextMenu : ContextMenu
    {
        #region common operate event and property
        /// <summary>
        /// Owner-supplied handlers, one per menu action; each is read only by its matching On...
        /// method.
        /// </summary>
        private RoutedEventHandler preview;

        private RoutedEventHandler extendMore;

        private RoutedEventHandler closeMore;

        private RoutedEventHandler setTo3D;

        private RoutedEventHandler rotate90;

        private RoutedEventHandler rotateMinus90;

        private RoutedEventHandler deleteMaterial;

        private RoutedEventHandler oneSecond;

        private RoutedEventHandler fiveSecond;

        private RoutedEventHandler tenSecond;

        private RoutedEventHandler oneMinute;

        private RoutedEventHandler fiveMinute;

        /// <summary>
        /// Called on every opening with a fresh MenuStatusArgs, which the owner fills in before the
        /// items are updated.
        /// </summary>
        private RoutedEventHandler checkMenuStatus;

        // weather call menu from timeline's dialog
        private bool isInTimeLineDialog;

        // whether this menu is shown
        private bool menuShown;
        #endregion

        public MaterialSingleContextMenu()
        {
            // InitializeComponent must run first because SetDefaultMenu reads the duration items
            // it creates.
            InitializeComponent();

            SetDefaultMenu();
        }

        #region property
        /// <summary>
        /// need to change menu to fit in timeline's dialog?
        /// </summary>
        public bool IsInTimeLineDialog
        {
            get { return isInTimeLineDialog; }
            // Each assignment reapplies the visibility of the timeline-only items.
            set
            {
                isInTimeLineDialog = value;

                SetMenuVisibility();
            }
        }

        /// <summary>
        /// Assigning replaces any earlier handler instead of adding to it as an event would, so one
        /// owner at a time receives each action.
        /// </summary>
        public RoutedEventHandler Preview
        {
            get { return preview;}
            set { preview = value; }
        }

        public RoutedEventHandler ExtendMore
        {
            get { return extendMore;}
            set { extendMore = value; }
        }

        public RoutedEventHandler CloseMore
        {
            get { return closeMore;}
            set { closeMore = value; }
        }

        public RoutedEventHandler SetTo3D
        {
            get { return setTo3D;}
            set { setTo3D = value; }
        }

        public RoutedEventHandler Rotate90
        {
            get { return rotate90;}
            set { rotate90 = value; }
        }

        public RoutedEventHandler RotateMinus90
        {
            get { return rotateMinus90;}
            set { rotateMinus90 = value; }
        }

        public RoutedEventHandler DeleteMaterial
        {
            get { return deleteMaterial;}
            set { deleteMaterial = value; }
        }

        public RoutedEventHandler OneSecond
        {
            get { return oneSecond;}
            set { oneSecond = value; }
        }

        public RoutedEventHandler FiveSecond
        {
            get { return fiveSecond;}
            set { fiveSecond = value; }
        }

        public RoutedEventHandler TenSecond
        {
            get { return tenSecond;}
            set { tenSecond = value; }
        }

        public RoutedEventHandler OneMinute
        {
            get { return oneMinute;}
            set { oneMinute = value; }
        }

        public RoutedEventHandler FiveMinute
        {
            get { return fiveMinute;}
            set { fiveMinute = value; }
        }

        public RoutedEventHandler CheckMenuStatus
        {
            get { return checkMenuStatus;}
            set { checkMenuStatus = value; }
        }

        /// <summary>
        /// True from OnOpened until OnClosed; it has no setter.
        /// </summary>
        public bool MenuShown
        {
            get { return menuShown; }
        }

        #endregion

        #region setting methods
        /// <summary>
        /// Runs only from the IsInTimeLineDialog setter, so these items change only when that
        /// property is assigned. False collapses all four items and true shows all four.
        /// </summary>
        private void SetMenuVisibility()
        {
            if (!isInTimeLineDialog)
            {
                menuExtendMore.Visibility = Visibility.Collapsed;
                menuCloseMore.Visibility = Visibility.Collapsed;
                menuExtendShow.Visibility = Visibility.Collapsed;
                separatorMiddle.Visibility = Visibility.Collapsed;
            }
            else
            {
                menuExtendMore.Visibility = Visibility.Visible;
                menuCloseMore.Visibility = Visibility.Visible;
                menuExtendShow.Visibility = Visibility.Visible;
                separatorMiddle.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Set default menu's state
        /// </summary>
        private void SetDefaultMenu()
        {
            // This is integer division: 5000 gives 5 and checks FiveSec, while 1500 truncates to 1
            // and checks OneSec. A value matching none of the five cases leaves every duration
            // item as it was.
            ulong duration = PbCore.PBEnvironment.AnimationExtendInterval / 1000;
            switch (duration)
            {
                case 1:
                    OneSec.IsGroupChecked = true;
                    break;
                case 5:
                    FiveSec.IsGroupChecked = true;
                    break;
                case 10:
                    TenSec.IsGroupChecked = true;
                    break;
                case 60:
                    OneMin.IsGroupChecked = true;
                    break;
                case 300:
                    FiveMin.IsGroupChecked = true;
                    break;
            }
        }
        #endregion

        #region menu operation

        /// <summary>
        /// Each On... method passes the click's sender and args unchanged to the assigned handler,
        /// or ignores the click if none is assigned.
        /// </summary>
        private void OnMaterialPreview(object sender, RoutedEventArgs e)
        {
            if (preview != null)
            {
                preview(sender, e);
            }
        }

        private void OnSetTo3D(object sender, RoutedEventArgs e)
        {
            if (setTo3D != null)
            {
                setTo3D(sender, e);
            }
        }

        private void OnRotate90(object sender, RoutedEventArgs e)
        {
            if (rotate90 != null)
            {
                rotate90(sender, e);
            }
        }

        private void OnRotateMinus90(object sender, RoutedEventArgs e)
        {
            if (rotateMinus90 != null)
            {
                rotateMinus90(sender, e);
            }
        }

        private void OnDeleteCmd(object sender, RoutedEventArgs e)
        {
            if (deleteMaterial != null)
            {
                deleteMaterial(sender, e);
            }
        }

        private void OnExtendMore(object sender, RoutedEventArgs e)
        {
            if (extendMore != null)
            {
                extendMore(sender, e);
            }
        }

        private void OnCloseMore(object sender, RoutedEventArgs e)
        {
            if (closeMore != null)
            {
                closeMore(sender, e);
            }
        }

        /// <summary>
        /// The duration handlers only forward the click; nothing in this class changes which
        /// duration item is checked after construction.
        /// </summary>
        private void OnOneSecond(object sender, RoutedEventArgs e)
        {
            if (oneSecond != null)
            {
                oneSecond(sender, e);
            }
        }

        private void OnFiveSecond(object sender, RoutedEventArgs e)
        {
            if (fiveSecond != null)
            {
                fiveSecond(sender, e);
            }
        }

        private void OnTenSecond(object sender, RoutedEventArgs e)
        {
            if (tenSecond != null)
            {
                tenSecond(sender, e);
            }
        }

        private void OnOneMinute(object sender, RoutedEventArgs e)
        {
            if (oneMinute != null)
            {
                oneMinute(sender, e);
            }
        }

        private void OnFiveMinute(object sender, RoutedEventArgs e)
        {
            if (fiveMinute != null)
            {
                fiveMinute(sender, e);
            }
        }

        #endregion

        #region override method

        protected override void OnOpened(RoutedEventArgs e)
        {
            base.OnOpened(e);

            // Without a callback the items keep whatever enabled and checked state they last had;
            // MenuShown is set either way.
            if ( checkMenuStatus != null )
            {
                MenuStatusArgs args = new MenuStatusArgs();

                // The callback runs synchronously, so its answers are read as soon as it returns.
                // SetTo3D takes both its checked and its enabled state from the args.
                checkMenuStatus(this, args);

                // The flags map one to one onto items; menuExtendShow is enabled here even while
                // it is collapsed outside the timeline dialog.
                menuPreview.IsEnabled = args.PreviewEnable;
                menuExtendMore.IsEnabled = args.ExtendMoreMenuEnable;
                menuCloseMore.IsEnabled = args.CloseMoreMenuEnable;
                menuExtendShow.IsEnabled = args.MenuExtendShowEnable;
                menuRotate90.IsEnabled = args.RotateEnable;
                menuRotateMinus90.IsEnabled = args.RotateMinusEnable;
                menuDelete.IsEnabled = args.DeleteMaterialEnable;
                menuSetTo3D.IsChecked = args.SetTo3DChecked;
                menuSetTo3D.IsEnabled = args.SetTo3DEnable;
            }

            menuShown = true;
        }

        /// <summary>
        /// MenuShown is cleared after the base close handling, so it reads false once the menu is
        /// gone.
        /// </summary>
        protected override void OnClosed(RoutedEventArgs e)
        {
            base.OnClosed(e);

            menuShown = false;
        }
        #endregion
    }
}
