/*
 * Maps a ScenarioController to its position in the shared GuiRootViewModel.Instance scenario list
 * and back, for WPF bindings.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using ManagedGui.ViewModels;

namespace ManagedGui
{
    [ValueConversion(typeof(ScenarioController), typeof(int))]
    public class ScenarioToIndexConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// IndexOf also yields -1 when value is not a ScenarioController or is absent from the
        /// list, matching the no-manager result.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var viewModel = GuiRootViewModel.Instance;
            if (viewModel.ScenarioManagerController == null)
                return -1;
            return viewModel.ScenarioManagerController.ScenarioControllers.IndexOf(value as ScenarioController);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws unless value is a boxed int.
            var index = (int)value;
            var viewModel = GuiRootViewModel.Instance;
            if (viewModel.ScenarioManagerController == null)
                return null;
            // Any out-of-range index, such as the -1 that Convert returns, falls back to the first
            // controller, or null if the list is empty.
            if (index < 0 || index > viewModel.ScenarioManagerController.ScenarioControllers.Count - 1)
            {
                if (viewModel.ScenarioManagerController.ScenarioControllers.Count > 0)
                    return viewModel.ScenarioManagerController.ScenarioControllers[0];
                return null;
            }
            else
                return viewModel.ScenarioManagerController.ScenarioControllers[index];
        }

        #endregion
    }
}
