using System;
using System.Windows;
using System.Windows.Controls;
using ManagedLocale;
using ManagedGui.Views;
using ManagedCore.Weather.WeatherDataModels;
using ManagedCore;
using ManagedCore.Weather;

namespace ManagedGui.ViewModels
{
    /// <summary>
    /// Model class designed to represent a Station and wraps its exposed properties for data binding purposes.
    /// </summary>
    public class StationViewModel : ViewModelBase
    {
        #region Members

        /// <summary>
        /// The Station stored in this ViewModel
        /// </summary>
        protected readonly Station mStation;

        /// <summary>
        /// Is this Station selected?
        /// </summary>
        protected bool mIsSelected;

        /// <summary>
        /// Is this Station valid?
        /// </summary>
        protected bool mIsValid;
        #endregion

        #region Constructor and destructor 

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="station">The Station that this class will represent.</param>
        public StationViewModel(Station station)
        {
            mIsValid = true;
            mStation = station;
            ParentState = null;
            Units.Instance.PropertyChanged += UnitsChanged;
        }
        /// <summary>
        /// Same as above, but records the state this station is grouped under.
        /// </summary>
        public StationViewModel(Station station, StateViewModel parentState)
        {
            mIsValid = true;
            mStation = station;
            ParentState = parentState;
            Units.Instance.PropertyChanged += UnitsChanged;
        }
        #endregion

        private StateViewModel mParentState = null;
        public StateViewModel ParentState { get { return mParentState; } set { mParentState = value; } }
        /// <summary>
        /// Meteonorm is recognised by its full name matching the localized option text, ignoring
        /// case, rather than by its type.
        /// </summary>
        public bool IsMeteoNorm()
        {
            return (String.Equals(Locale.LoadString("SelectOptions.MeteoNorm"), FullName, StringComparison.InvariantCultureIgnoreCase));
        }

        public bool IsValid
        {
            get { return mIsValid; }
            set
            {
                mIsValid = value;
            }
        }
        #region Properties
        /// <summary>
        /// The full name property
        /// </summary>
        public string FullName
        {
            get
            {
                return mStation.FullName;
            }
        }
        /// <summary>
        /// The name property.
        /// </summary>
        public string Name
        {
            get
            {
                return mStation.Name;
            }
            set
            {
                if (value != mStation.Name)
                {
                    mStation.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        /// <summary>
        /// The Source property
        /// </summary>
        public string Source
        {
            get
            {
                return mStation.Source;
            }
            set
            {
                if (value != mStation.Source)
                {
                    mStation.Source = value;
                    OnPropertyChanged("Source");
                }
            }
        }



        /// <summary>
        /// Longitude in system units. A change also raises the user-unit value and its string,
        /// because both are derived from it.
        /// </summary>
        public double SystemLongitude
        {
            get
            {
                return mStation.Longitude;
            }
            set
            {
                if (value != mStation.Longitude)
                {
                    mStation.Longitude = value;
                    OnPropertyChanged("SystemLongitude");
                    OnPropertyChanged("UserLongitude");
                    OnPropertyChanged("UserLongitudeString");

                }
            }
        }

        public double SystemLatitude
        {
            get
            {
                return mStation.Latitude;
            }
            set
            {
                if (value != mStation.Latitude)
                {
                    mStation.Latitude = value;
                    OnPropertyChanged("SystemLatitude");
                    OnPropertyChanged("UserLatitude");
                    OnPropertyChanged("UserLatitudeString");

                }
            }
        }

        /// <summary>
        /// Angular values are shown as stored, so the displayed value does not follow the user's
        /// distance unit setting.
        /// </summary>
        public double UserLatitude
        {
            get { return SystemLatitude; }
        }

        public double UserLongitude
        {
            get { return SystemLongitude; }
        }

        public string UserLongitudeString
        {
            get
            {
                // The format always shows at least one digit before and after the point, and at
                // most five decimals; for example 12.3456789 becomes "12.34568" and 7 becomes
                // "7.0".
                return UserLongitude.ToString("##0.0####");
            }
        }

        public string UserLatitudeString
        {
            get
            {
                return UserLatitude.ToString("##0.0####");
            }
        }


        /// <summary>
        /// True if this represents a station residing locally, false if not.
        /// </summary>
        public bool ResidesLocally
        {
            get
            {
                return mStation.ResidesLocally;
            }
            set
            {
                if (value != mStation.ResidesLocally)
                {
                    mStation.ResidesLocally = value;
                    OnPropertyChanged("ResidesLocally");
                    OnPropertyChanged("ResidesLocallyString");
                }
            }
        }
        /// <summary>
        /// Returns a string that can be displayed to show if this resides locally or not.
        /// </summary>
        public string ResidesLocallyString
        {
            get
            {
                if (ResidesLocally)
                    return Locale.LoadString("Power.Wizards.CreateNewScenario.SelectWeatherStation.SourceLocal");
                return Locale.LoadString("Power.Wizards.CreateNewScenario.SelectWeatherStation.SourceOnline");

            }
        }

        /// <summary>
        /// The relative path to this location - If this is not a local station, this will be null.
        /// </summary>
        public Uri RealtivePath
        {
            get
            {
                return mStation.RealtivePath;
            }
        }

        /// <summary>
        /// Gets/sets is selected property.
        /// </summary>
        public bool IsSelected
        {
            get { return mIsSelected; }
            set
            {
                if (value != mIsSelected)
                {
                    mIsSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }
        #endregion
        
        /// <summary>
        /// Unit changed handler
        /// </summary>
        /// <param name="sender">The sender of the call</param>
        /// <param name="e">the event args.</param>
        protected void UnitsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("UserLatitude");
            OnPropertyChanged("UserLongitude");
            OnPropertyChanged("UserLongitudeString");
            OnPropertyChanged("UserLatitudeString");
            OnPropertyChanged("SystemLatitude");
            OnPropertyChanged("SystemLongitude");
        }
    }

    /// <summary>
    /// Adds no behaviour; the Meteonorm check in the base class relies on the name, not on this
    /// type.
    /// </summary>
    public class MeteoNormStationViewModel : StationViewModel
    {
        public MeteoNormStationViewModel(MeteoNormStation station) : base(station) { }
    }
}
