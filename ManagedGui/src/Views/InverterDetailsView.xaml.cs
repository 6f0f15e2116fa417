/*
 * A dialog showing inverter details, plus value converters for its title bar and for switching
 * content on whether the bound value is a PvInverterViewModel. The view stores itself in a static
 * Instance when constructed and clears it when unloaded, so other code can reach the open view or
 * get null. The two visibility converters return opposite results for the same input.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ManagedGui.ViewModels;
using ManagedGui.ViewModels.Inverters;
using ManagedCore;
using ManagedLocale;
using System.Globalization;
using ManagedGui;

#endregion

namespace ManagedGui.Views
{
	public partial class InverterDetailsView : Dialog
	{
		private static InverterDetailsView mInstance;

		public InverterDetailsView()
		{
			// The owner is the window that contains ManagedGuiRoot.Instance, and it is set before
			// the XAML is loaded.
			this.Owner = Window.GetWindow(ManagedGuiRoot.Instance);
			this.InitializeComponent();

			// Each new view replaces the previous one in Instance.
			mInstance = this;

			this.Loaded += new RoutedEventHandler(InverterDetailsView_Loaded);
			this.Unloaded += new RoutedEventHandler(InverterDetailsView_Unloaded);
		}

		public static InverterDetailsView Instance
		{
			get { return mInstance; }
		}

		void InverterDetailsView_Unloaded(object sender, RoutedEventArgs e)
		{
			mInstance = null;
		}

		void InverterDetailsView_Loaded(object sender, RoutedEventArgs e)
		{
		}
	}

	#region Converters

	public class InverterDetailsViewTitleConverter : IValueConverter
	{
		//These are for the top bar on this dialog
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
            if (value != null && value is PvInverterViewModel)
            {
                // For an inverter, the title is the localized PVDesigner text, then " > ", then
                // the manufacturer and model joined by a space. Any other value, including null,
                // gives the generic localized details title.
                return Locale.LoadString("PVDesigner") + " > " + string.Format("{0} {1}",
                    (value as PvInverterViewModel).PvInverter.Definition.Manufacturer,
                    (value as PvInverterViewModel).PvInverter.Definition.Model);
            }
            return Locale.LoadString("PVDesigner") + " > " + Locale.LoadString("PvInverterDetails");
		}

		/// <summary>
		/// The conversion is one-way, so binding back yields null.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}

	#endregion

	#region Converters

	public class InverterDetailsViewToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value != null && value is PvInverterViewModel)
			{
				return Visibility.Visible;
			}
			return Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
    public class InverterDetailsViewToCollapsedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is PvInverterViewModel)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
	#endregion
}
