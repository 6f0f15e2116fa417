using System;
using System.IO;
using ManagedCore;
using ManagedGui.ViewModels;

namespace ManagedGui
{
    /// <summary>
    /// Controller of the open session as the GUI shows it: its site temperatures and where they
    /// come from. Temperature edits made through the properties go through undoable commands.
    /// </summary>
    public class SessionController : ViewModelBase
    {
        public const string SESSION_FILENAME = Session.SESSION_FILENAME;

        private readonly Session mSession;
        private MinMaxTemperatureSource mMinMaxTemperatureSource;

        public SessionController(Session session)
        {
            mSession = session;
            MinMaxTemperatureSource source;
            mMinMaxTemperatureSource = Enum.TryParse(ApplicationSettings.Instance.GetValue(ApplicationSettings.MinMaxTemperatureSource), out source)
                ? source
                : MinMaxTemperatureSource.Meteonorm;
        }

        /// <summary>
        /// True when the Meteonorm data is installed on this machine.
        /// </summary>
        public static bool MeteonormIsAvailable()
        {
            string path = LocalStations.PathToLocalMeteonorm();
            return Directory.Exists(path) && Directory.GetFiles(path).Length > 0;
        }

        public Session Session
        {
            get { return mSession; }
        }

        public double MinTemperature
        {
            get { return mSession.MinTemperature; }
            set
            {
                if (value != mSession.MinTemperature)
                    DoCommand.Invoke(new MinSessionTemperatureCommand(value, this));
            }
        }

        public double MaxTemperature
        {
            get { return mSession.MaxTemperature; }
            set
            {
                if (value != mSession.MaxTemperature)
                    DoCommand.Invoke(new MaxSessionTemperatureCommand(value, this));
            }
        }

        /// <summary>
        /// Set by MinMaxTemperatureSourceCommand, which also stores it in the settings.
        /// </summary>
        public MinMaxTemperatureSource MinMaxTemperatureSource
        {
            get { return mMinMaxTemperatureSource; }
            set
            {
                mMinMaxTemperatureSource = value;
                OnPropertyChanged("MinMaxTemperatureSource");
            }
        }

        public void NotifyMinTemperaturePropetyChanged()
        {
            OnPropertyChanged("MinTemperature");
        }

        public void NotifyMaxTemperaturePropetyChanged()
        {
            OnPropertyChanged("MaxTemperature");
        }
    }
}
