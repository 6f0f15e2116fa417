using System;
using System.Globalization;
using System.Threading;
using ManagedGui;
using Xunit;

namespace Tests
{
	public class ApplicationSettingsTests
	{
		// The settings the GUI writes (e.g. the equipment source the SuperWizard and the equipment
		// dialog remember) are read back by a later load of the settings file, whatever the culture.
		[Fact]
		public void SettingsWrittenAreReadBackByTheNextLoad()
		{
			ApplicationSettings settings = ApplicationSettings.Instance;
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				settings.SetValue(ApplicationSettings.PreviousModuleSource, "Custom");
				Assert.False(settings.SetValue(ApplicationSettings.PreviousModuleSource, "Static"));
				settings.SetValue(ApplicationSettings.PreviousWizardPlaneLength, 12.5);

				var next = (ApplicationSettings)Activator.CreateInstance(typeof(ApplicationSettings), true);
				Assert.Equal("Static", next.GetValue(ApplicationSettings.PreviousModuleSource));
				Assert.Equal(12.5, next.GetValueDouble(ApplicationSettings.PreviousWizardPlaneLength));
				Assert.Equal("Static", next.GetSettings()[ApplicationSettings.PreviousModuleSource]);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
				settings.RemoveValue(ApplicationSettings.PreviousModuleSource);
				settings.RemoveValue(ApplicationSettings.PreviousWizardPlaneLength);
				settings.SaveConfiguration();
			}
		}
	}
}
