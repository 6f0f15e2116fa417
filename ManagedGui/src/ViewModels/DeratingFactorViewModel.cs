/*
 * Exposes a ManagedCore.DeratingFactor to the view. Each factor property reads and writes the
 * wrapped object directly and raises change notification only when the new value differs. Each
 * factor also has a Min/Max pair of strings that provides fixed bounds as text for binding; the
 * setters themselves check none of these bounds. The computation methods and the inverter
 * collection are passed straight through, so their results reflect the model's current state.
 */
using System.Collections.ObjectModel;

namespace ManagedGui.ViewModels
{
    class DeratingFactorViewModel : ViewModelBase
    {
        /// <summary>
        /// This is the object passed in, not a copy. Changes made to it elsewhere show up on read
        /// but raise no notification from this view model.
        /// </summary>
        private readonly ManagedCore.DeratingFactor mDeratingFactor;

        public DeratingFactorViewModel(ManagedCore.DeratingFactor deratingFactor)
        {
            mDeratingFactor = deratingFactor;
        }
        #region undoable property
        /// <summary>
        /// ToString uses the current culture, so 0.97 is shown as "0,97" under a culture with a
        /// decimal comma.
        /// </summary>
        public string MismatchMin { get { return 0.97d.ToString(); } }
        public string MismatchMax { get { return 0.995d.ToString(); } }
        public double Mismatch
        {
            get { return mDeratingFactor.Mismatch; }
            set
            {
                // Exact double comparison: assigning the value already held does nothing and
                // raises no notification.
                if (value != mDeratingFactor.Mismatch)
                {
                    mDeratingFactor.Mismatch = value;
                    OnPropertyChanged("Mismatch");
                }
            }
        }
        #endregion
        #region undoable method
        /// <summary>
        /// Delegates to the model; the result depends on the model's current factor values and the
        /// inverter passed in.
        /// </summary>
        public double ComputeAcToDcDerateFactorForInverter(ManagedCore.PvInverter inverter)
        {
            return mDeratingFactor.ComputeAcToDcDerateFactorForInverter(inverter);
        }
        #endregion
        #region undoable collection
        /// <summary>
        /// Returns the model's own collection, so bound lists see additions and removals through
        /// that collection's notifications.
        /// </summary>
        public ObservableCollection<ManagedCore.PvInverter> PvInverters { get { return mDeratingFactor.PvInverters; } }
        #endregion
        #region methods
        public double ComputeInverterEfficencyAverage()
        {
            return mDeratingFactor.ComputeInverterEfficencyAverage();
        }

        /// <summary>
        /// Passes the call through, so every call reflects the factor values set through this view
        /// model.
        /// </summary>
        public double ComputeOverallDisplayedAcToDcDerateFactor()
        {
            return mDeratingFactor.ComputeOverallDisplayedAcToDcDerateFactor();
        }
        #endregion
        

        public string PvModuleNameplateDcRatingMin { get { return 0.8d.ToString(); } }
        public string PvModuleNameplateDcRatingMax { get { return 1.05d.ToString(); } }
        /// <summary>
        /// Its bounds are the only ones above 1, allowing values up to 1.05.
        /// </summary>
        public double PvModuleNameplateDcRating
        {
            get { return mDeratingFactor.PvModuleNameplateDcRating; }
            set
            {
                if (value != mDeratingFactor.PvModuleNameplateDcRating)
                {
                    mDeratingFactor.PvModuleNameplateDcRating = value;
                    OnPropertyChanged("PvModuleNameplateDcRating");
                }
            }
        }

        
        public string DiodesAndConnectionsMin { get { return 0.99d.ToString(); } }
        public string DiodesAndConnectionsMax { get { return 0.997d.ToString(); } }
        public double DiodesAndConnections
        {
            get { return mDeratingFactor.DiodesAndConnections; }
            set
            {
                if (value != mDeratingFactor.DiodesAndConnections)
                {
                    mDeratingFactor.DiodesAndConnections = value;
                    OnPropertyChanged("DiodesAndConnections");
                }
            }
        }

        public string DcWiringMin { get { return 0.97d.ToString(); } }
        public string DcWiringMax { get { return 0.99d.ToString(); } }
        public double DcWiring
        {
            get { return mDeratingFactor.DcWiring; }
            set
            {
                if (value != mDeratingFactor.DcWiring)
                {
                    mDeratingFactor.DcWiring = value;
                    OnPropertyChanged("DcWiring");
                }
            }
        }

        public string AcWiringMin { get { return 0.98d.ToString(); } }
        public string AcWiringMax { get { return 0.993d.ToString(); } }
        public double AcWiring
        {
            get { return mDeratingFactor.AcWiring; }
            set
            {
                if (value != mDeratingFactor.AcWiring)
                {
                    mDeratingFactor.AcWiring = value;
                    OnPropertyChanged("AcWiring");
                }
            }
        }

        

        /// <summary>
        /// Its bounds run from 0.3 to 0.995, the widest range among these factors apart from
        /// SystemAvailability.
        /// </summary>
        public string SoilingMin { get { return 0.3d.ToString(); } }
        public string SoilingMax { get { return 0.995d.ToString(); } }
        public double Soiling
        {
            get { return mDeratingFactor.Soiling; }
            set
            {
                if (value != mDeratingFactor.Soiling)
                {
                    mDeratingFactor.Soiling = value;
                    OnPropertyChanged("Soiling");
                }
            }
        }

        /// <summary>
        /// The lower bound 0 is formatted as "0", with no decimal part.
        /// </summary>
        public string SystemAvailabilityMin { get { return 0d.ToString(); } }
        public string SystemAvailabilityMax { get { return 0.995d.ToString(); } }
        public double SystemAvailability
        {
            get { return mDeratingFactor.SystemAvailability; }
            set
            {
                if (value != mDeratingFactor.SystemAvailability)
                {
                    mDeratingFactor.SystemAvailability = value;
                    OnPropertyChanged("SystemAvailability");
                }
            }
        }
    }


}
