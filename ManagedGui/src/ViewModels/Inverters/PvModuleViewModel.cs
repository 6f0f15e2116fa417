using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using ManagedCore;

namespace ManagedGui.ViewModels.Inverters
{
    /// <summary>
    /// Tree and layout node for one PV module: its position and size on the layout plane, its 3D
    /// transform, and the selection, highlight and overlap states the layout editor draws.
    /// </summary>
    public class PvModuleViewModel : HierarchicalItemViewModel
    {
        private readonly PvModule mPvModule;
        private ModuleUiTransform mUiTransform;
        private bool mIsModuleSelected;
        private bool mIsModuleHighlighted;
        private bool mIsModuleOverlapped;
        /// <summary>
        /// The getters below hand out these lists themselves, not copies, and adding to or clearing
        /// them raises no notification.
        /// </summary>
        private readonly List<PvModuleViewModel> mOverlappedModules = new List<PvModuleViewModel>();
        private readonly List<NoModuleZoneViewModel> mOverlappedNoModuleZones = new List<NoModuleZoneViewModel>();

        public PvModuleViewModel(PvModule pvModule, PvStringViewModel parent, ScenarioController parentScenarioController)
            : base(parent, parentScenarioController)
        {
            mPvModule = pvModule;
            // The module holds this view model through this handler until UnregisterNotifications
            // or Dispose removes it.
            mPvModule.PropertyChanged += PvModule_PropertyChanged;
        }

        public PvModule PvModule
        {
            get { return mPvModule; }
        }

        public override string Name
        {
            // Null when the module has no definition.
            get { return mPvModule.ModuleDefinition != null ? mPvModule.ModuleDefinition.Model : null; }
        }

        public Point CenterPosition
        {
            get { return mPvModule.CenterPosition; }
            set { mPvModule.CenterPosition = value; }
        }

        public PvModule.PvModuleOrientation Orientation
        {
            get { return mPvModule.Orientation; }
            set { mPvModule.Orientation = value; }
        }

        public double Left
        {
            get { return mPvModule.Left; }
        }

        public double Right
        {
            get { return mPvModule.Right; }
        }

        public double Top
        {
            get { return mPvModule.Top; }
        }

        public double Bottom
        {
            get { return mPvModule.Bottom; }
        }

        public Size PortraitSize
        {
            get { return mPvModule.PortraitSize; }
        }

        /// <summary>
        /// Size on the layout plane in its present orientation (the editor draws the module with it).
        /// </summary>
        public double Width
        {
            // Derived from the sides, not from PortraitSize: Left 2 and Right 3.7 give 1.7. It is
            // announced together with the sides when the module moves or turns.
            get { return mPvModule.Right - mPvModule.Left; }
        }

        public double Height
        {
            get { return mPvModule.Bottom - mPvModule.Top; }
        }

        /// <summary>
        /// The transform of the module's 3D model, made on first use.
        /// </summary>
        public ModuleUiTransform UiTransform
        {
            get
            {
                // Built on first read only. The transform takes the orientation current at that
                // moment, and later turns reach it through PvModule_PropertyChanged.
                if (mUiTransform == null)
                {
                    mUiTransform = new ModuleUiTransform(mPvModule.PvModule3dModel);
                    mUiTransform.SetOrientation(mPvModule.Orientation);
                }
                return mUiTransform;
            }
        }

        public bool IsModuleSelected
        {
            get { return mIsModuleSelected; }
            set
            {
                // Notify only on a real change, so setting the same value again raises nothing.
                if (value != mIsModuleSelected)
                {
                    mIsModuleSelected = value;
                    OnPropertyChanged("IsModuleSelected");
                }
            }
        }

        public bool IsModuleHighlighted
        {
            get { return mIsModuleHighlighted; }
            set
            {
                if (value != mIsModuleHighlighted)
                {
                    mIsModuleHighlighted = value;
                    OnPropertyChanged("IsModuleHighlighted");
                }
            }
        }

        public bool IsModuleOverlapped
        {
            get { return mIsModuleOverlapped; }
            set
            {
                if (value != mIsModuleOverlapped)
                {
                    mIsModuleOverlapped = value;
                    OnPropertyChanged("IsModuleOverlapped");
                }
            }
        }

        public List<PvModuleViewModel> OverlappedModules
        {
            get { return mOverlappedModules; }
        }

        public List<NoModuleZoneViewModel> OverlappedNoModuleZones
        {
            get { return mOverlappedNoModuleZones; }
        }

        /// <summary>
        /// Releases the module's subscriptions when its layout control is removed.
        /// </summary>
        public void Dispose()
        {
            UnregisterNotifications();
        }

        public override void UnregisterNotifications()
        {
            // Removing a handler that is not attached does nothing, so a second call, or a call
            // after Dispose, changes nothing.
            mPvModule.PropertyChanged -= PvModule_PropertyChanged;
            // The transform exists only if UiTransform was read.
            if (mUiTransform != null)
                mUiTransform.UnregisterNotifications();
        }

        /// <summary>
        /// Passes the module's changes on under the same names, with the derived sides.
        /// </summary>
        private void PvModule_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every name is passed on, including ones this class has no property for.
            OnPropertyChanged(e.PropertyName);
            // The sides and the size are read through from the module, so a move or a turn has to
            // be announced for them here as well.
            if (PropertyChangeNotifier<PvModule>.IsProperty(e.PropertyName, m => m.CenterPosition) ||
                PropertyChangeNotifier<PvModule>.IsProperty(e.PropertyName, m => m.Orientation))
            {
                // The transform is turned before the sides are announced, so a listener that reads
                // UiTransform on those notifications sees the new orientation.
                if (mUiTransform != null)
                    mUiTransform.SetOrientation(mPvModule.Orientation);
                OnPropertyChanged("Left");
                OnPropertyChanged("Right");
                OnPropertyChanged("Top");
                OnPropertyChanged("Bottom");
                OnPropertyChanged("Width");
                OnPropertyChanged("Height");
            }
        }
    }
}
