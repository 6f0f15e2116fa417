/*
 * Dialog code-behind that copies the numeric properties of a module or an inverter between a
 * NewCustomEquipmentViewModel and WinForms NumericUpDown controls, decides whether saving is
 * allowed, and writes the equipment to an XML file. On Loaded it registers CanSave with the view
 * model, sets the title and fills the controls through LoadValues. The two save handlers call
 * StoreValues to copy the controls back, serialize viewModel.GetEquipment() and record the file
 * path in ApplicationSettings. For most fields, NaN in the view model and an empty control text
 * both mean "no value", in both directions. In the imperial unit system, distances are converted
 * with Units on the way in and back on the way out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Xml.Serialization;
using GuiStartup;
using ManagedCore;
using ManagedGui.ViewModels;
using ManagedLocale;
using NumericUpDown = System.Windows.Forms.NumericUpDown;

namespace ManagedGui
{
	public partial class NewCustomEquipmentView : Dialog
	{
		/// <summary>
		/// StartupHooks.Initialize runs before InitializeComponent. The view model is first read in
		/// OnLoaded, not here, so DataContext only has to be set by the time the dialog loads.
		/// </summary>
		public NewCustomEquipmentView()
		{
			StartupHooks.Initialize();
			InitializeComponent();
			Loaded += OnLoaded;
		}

		/// <summary>
		/// Fills the controls for the current EquipmentType; any other type throws
		/// ArgumentOutOfRangeException. DataContext must be a NewCustomEquipmentViewModel, or
		/// viewModel is null and the first property read throws. Each value goes through
		/// ClampToRange, which turns NaN into the control's Minimum, so the text is cleared
		/// afterwards to show an empty field instead of that minimum.
		/// </summary>
		private void LoadValues()
		{
			NewCustomEquipmentViewModel viewModel = DataContext as NewCustomEquipmentViewModel;
			Equipment.EquipmentType equipmentType = viewModel.EquipmentType;
			switch(equipmentType)
			{
				case Equipment.EquipmentType.Module:
					// Noct, NominalPower and TemperatureCoefNominalPower have no NaN branch, so a
					// NaN here shows as the control's Minimum rather than as an empty field.
					mNominalPower.Value = ClampToRange(mNominalPower, viewModel.NominalPower);
					mTemperatureCoefNominalPower.Value = ClampToRange(mTemperatureCoefNominalPower, viewModel.TemperatureCoefNominalPower);
					mNoct.Value = ClampToRange(mNoct, viewModel.Noct);
					mVoltageAtMpp.Value = ClampToRange(mVoltageAtMpp, viewModel.VoltageAtMpp);
					// The text is cleared only after Value is assigned, because assigning Value
					// rewrites the displayed text.
					if (double.IsNaN(viewModel.VoltageAtMpp))
					{
						mVoltageAtMpp.Text = string.Empty;
					}
					mCurrentAtMpp.Value = ClampToRange(mCurrentAtMpp, viewModel.CurrentAtMpp);
					if (double.IsNaN(viewModel.CurrentAtMpp))
					{
						mCurrentAtMpp.Text = string.Empty;
					}
					mOpenCircuitVoltage.Value = ClampToRange(mOpenCircuitVoltage, viewModel.OpenCircuitVoltage);
					if (double.IsNaN(viewModel.OpenCircuitVoltage))
					{
						mOpenCircuitVoltage.Text = string.Empty;
					}
					mShortCircuitCurrent.Value = ClampToRange(mShortCircuitCurrent, viewModel.ShortCircuitCurrent);
					if (double.IsNaN(viewModel.ShortCircuitCurrent))
					{
						mShortCircuitCurrent.Text = string.Empty;
					}
					mTemperatureCoefOpenCircuitVoltage.Value = ClampToRange(mTemperatureCoefOpenCircuitVoltage, viewModel.TemperatureCoefOpenCircutVoltage);
					if (double.IsNaN(viewModel.TemperatureCoefOpenCircutVoltage))
					{
						mTemperatureCoefOpenCircuitVoltage.Text = string.Empty;
					}
					// In imperial mode the limits for length, width and depth are recalculated
					// first, because ClampToRange reads Minimum and Maximum. The bounds are 10 to
					// 10000 for length and width and 0 to 200 for depth, in the view model's unit,
					// passed through the same conversion as the values.
					if (Units.Instance.UnitSystem == UnitSystem.Imperial)
					{
						mLength.Minimum = (decimal)(double)Units.Instance.ConvertFrom(UnitType.Distance, Units.DistanceMilliMeter, Units.DistanceInch, 10);
						mLength.Maximum = (decimal)(double)Units.Instance.ConvertFrom(UnitType.Distance, Units.DistanceMilliMeter, Units.DistanceInch, 10000);
						// NaN is kept as NaN and not converted, so the empty-field check below
						// still works.
						double length = double.NaN;
						if (!double.IsNaN(viewModel.Length))
						{
							length = Units.Instance.ConvertFrom(UnitType.Distance, Units.DistanceMilliMeter, Units.DistanceInch, viewModel.Length);
						}
						mLength.Value = ClampToRange(mLength, length);
						if (double.IsNaN(length))
						{
							mLength.Text = string.Empty;
						}

						mWidth.Minimum = (decimal)(double)Units.Instance.ConvertFrom(UnitType.Distance, Units.DistanceMilliMeter, Units.DistanceInch, 10);
						mWidth.Maximum = (decimal)(double)Units.Instance.ConvertFrom(UnitType.Distance, Units.DistanceMilliMeter, Units.DistanceInch, 10000);
						double width = double.NaN;
						if (!double.IsNaN(viewModel.Width))
						{
							width = Units.Instance.ConvertFrom(UnitType.Distance, Units.DistanceMilliMeter, Units.DistanceInch, viewModel.Width);
						}
						mWidth.Value = ClampToRange(mWidth, width);
						if (double.IsNaN(width))
						{
							mWidth.Text = string.Empty;
						}

						mDepth.Minimum = (decimal)(double)Units.Instance.ConvertFrom(UnitType.Distance, Units.DistanceMilliMeter, Units.DistanceInch, 0);
						mDepth.Maximum = (decimal)(double)Units.Instance.ConvertFrom(UnitType.Distance, Units.DistanceMilliMeter, Units.DistanceInch, 200);
						// Depth is converted without a NaN check, and its text is never cleared,
						// so it always shows a number.
						double depth = Units.Instance.ConvertFrom(UnitType.Distance, Units.DistanceMilliMeter, Units.DistanceInch, viewModel.Depth);
						mDepth.Value = ClampToRange(mDepth, depth);

						// The three distance unit labels share one localized string; the metric
						// branch leaves them unchanged.
						mLengthUnit.Text = mDepthUnit.Text = mWidthUnit.Text = Locale.LoadString("904");
					}
					else
					{
						mLength.Value = ClampToRange(mLength, viewModel.Length);
						if (double.IsNaN(viewModel.Length))
						{
							mLength.Text = string.Empty;
						}
						mWidth.Value = ClampToRange(mWidth, viewModel.Width);
						if (double.IsNaN(viewModel.Width))
						{
							mWidth.Text = string.Empty;
						}
						mDepth.Value = ClampToRange(mDepth, viewModel.Depth);
					}
					mUpperPowerTolerance.Value = ClampToRange(mUpperPowerTolerance, viewModel.UpperPowerTolerance);
					if (double.IsNaN(viewModel.UpperPowerTolerance))
					{
						mUpperPowerTolerance.Text = string.Empty;
					}
					mLowerPowerTolerance.Value = ClampToRange(mLowerPowerTolerance, viewModel.LowerPowerTolerance);
					if (double.IsNaN(viewModel.LowerPowerTolerance))
					{
						mLowerPowerTolerance.Text = string.Empty;
					}
					break;
				// The inverter fields follow the same clamp-then-clear pattern.
				// EuroEtaWeightedEfficiency and NumberOfInputsDc have no NaN branch.
				case Equipment.EquipmentType.Inverter:
					mMaxPowerAc.Value = ClampToRange(mMaxPowerAc, viewModel.MaxPowerAc);
					if (double.IsNaN(viewModel.MaxPowerAc))
					{
						mMaxPowerAc.Text = string.Empty;
					}

					mEuroEtaWeightedEfficiency.Value = ClampToRange(mEuroEtaWeightedEfficiency, viewModel.EuroEtaWeightedEfficiency);

					mMaxDcPower.Value = ClampToRange(mMaxDcPower, viewModel.MaxDcPower);
					if (double.IsNaN(viewModel.MaxDcPower))
					{
						mMaxDcPower.Text = string.Empty;
					}
					mMaxCurrentDc.Value = ClampToRange(mMaxCurrentDc, viewModel.MaxCurrentDc);
					if (double.IsNaN(viewModel.MaxCurrentDc))
					{
						mMaxCurrentDc.Text = string.Empty;
					}
					mNumberOfInputsDc.Value = ClampToRange(mNumberOfInputsDc, viewModel.NumberOfInputsDc);

					mMaxDcVoltage.Value = ClampToRange(mMaxDcVoltage, viewModel.MaxDcVoltage);
					if (double.IsNaN(viewModel.MaxDcVoltage))
					{
						mMaxDcVoltage.Text = string.Empty;
					}
					mMinOperatingVoltage.Value = ClampToRange(mMinOperatingVoltage, viewModel.MinOperatingVoltage);
					if (double.IsNaN(viewModel.MinOperatingVoltage))
					{
						mMinOperatingVoltage.Text = string.Empty;
					}
					mMaxOperatingVoltage.Value = ClampToRange(mMaxOperatingVoltage, viewModel.MaxOperatingVoltage);
					if (double.IsNaN(viewModel.MaxOperatingVoltage))
					{
						mMaxOperatingVoltage.Text = string.Empty;
					}

					mNominalDcPower.Value = ClampToRange(mNominalDcPower, viewModel.NominalDcPower);
					if (double.IsNaN(viewModel.NominalDcPower))
					{
						mNominalDcPower.Text = string.Empty;
					}

					mMaxEfficiency.Value = ClampToRange(mMaxEfficiency, viewModel.MaxEfficiency);
					if (double.IsNaN(viewModel.MaxEfficiency))
					{
						mMaxEfficiency.Text = string.Empty;
					}

					mNumberOfMppTrackers.Value = ClampToRange(mNumberOfMppTrackers, viewModel.NumberOfMppTrackers);
					if (double.IsNaN(viewModel.NumberOfMppTrackers))
					{
						mNumberOfMppTrackers.Text = string.Empty;
					}
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Limits a double to the control's decimal range: NaN gives Minimum, and any other value
		/// is clamped. Example: with Minimum 0 and Maximum 100, a value of 120 gives 100, -5 gives
		/// 0 and 42.5 stays 42.5.
		/// </summary>
		private static decimal ClampToRange(NumericUpDown control, double value)
		{
			if (double.IsNaN(value))
			{
				return control.Minimum;
			}
			// Casting a double to decimal throws OverflowException for infinities and for
			// magnitudes beyond the decimal range.
			decimal num = (decimal)value;
			if (num < control.Minimum)
			{
				num = control.Minimum;
			}
			if (num > control.Maximum)
			{
				num = control.Maximum;
			}
			return num;
		}

		/// <summary>
		/// Same rule as ClampToRange, in double, for a NumericEntryAndSlider bounded by MinValue
		/// and MaxValue: NaN gives MinValue, and other values are limited to MinValue..MaxValue.
		/// </summary>
		private static double ClampToSliderRange(NumericEntryAndSlider control, double value)
		{
			if (double.IsNaN(value))
			{
				return control.MinValue;
			}
			double num = value;
			if (num < control.MinValue)
			{
				num = control.MinValue;
			}
			if (num > control.MaxValue)
			{
				num = control.MaxValue;
			}
			return num;
		}

		/// <summary>
		/// Reverse of LoadValues. A field whose text is empty is stored as NaN, otherwise its Value
		/// is stored. Fields that LoadValues never blanks are read straight from Value. Any type
		/// other than Module or Inverter throws.
		/// </summary>
		private void StoreValues()
		{
			NewCustomEquipmentViewModel viewModel = DataContext as NewCustomEquipmentViewModel;
			Equipment.EquipmentType equipmentType = viewModel.EquipmentType;
			switch(equipmentType)
			{
				case Equipment.EquipmentType.Module:
					viewModel.Noct = (double)mNoct.Value;
					viewModel.TemperatureCoefNominalPower = string.IsNullOrEmpty(mTemperatureCoefNominalPower.Text) ? double.NaN : (double) mTemperatureCoefNominalPower.Value;
					viewModel.NominalPower = (double)mNominalPower.Value;
					viewModel.VoltageAtMpp = string.IsNullOrEmpty(mVoltageAtMpp.Text) ? double.NaN : (double)mVoltageAtMpp.Value;
					viewModel.CurrentAtMpp = string.IsNullOrEmpty(mCurrentAtMpp.Text) ? double.NaN : (double)mCurrentAtMpp.Value;
					viewModel.OpenCircuitVoltage = string.IsNullOrEmpty(mOpenCircuitVoltage.Text) ? double.NaN : (double)mOpenCircuitVoltage.Value;
					viewModel.ShortCircuitCurrent = string.IsNullOrEmpty(mShortCircuitCurrent.Text) ? double.NaN : (double)mShortCircuitCurrent.Value;
					viewModel.TemperatureCoefOpenCircutVoltage = string.IsNullOrEmpty(mTemperatureCoefOpenCircuitVoltage.Text) ? double.NaN : (double) mTemperatureCoefOpenCircuitVoltage.Value;
					// The imperial branch converts with the unit pair reversed from LoadValues, so
					// the view model gets back values in the unit it supplied. The conversion runs
					// even for an empty field, and the result is then discarded in favour of NaN.
					if (Units.Instance.UnitSystem == UnitSystem.Imperial)
					{
						double length = Units.Instance.ConvertFrom(UnitType.Distance, Units.DistanceInch, Units.DistanceMilliMeter, (double) mLength.Value);
						viewModel.Length = string.IsNullOrEmpty(mLength.Text) ? double.NaN : length;

						double width = Units.Instance.ConvertFrom(UnitType.Distance, Units.DistanceInch, Units.DistanceMilliMeter, (double)mWidth.Value);
						viewModel.Width = string.IsNullOrEmpty(mWidth.Text) ? double.NaN : width;

						viewModel.Depth = Units.Instance.ConvertFrom(UnitType.Distance, Units.DistanceInch, Units.DistanceMilliMeter, (double)mDepth.Value);
					}
					else
					{
						viewModel.Length = string.IsNullOrEmpty(mLength.Text) ? double.NaN : (double)mLength.Value;
						viewModel.Width = string.IsNullOrEmpty(mWidth.Text) ? double.NaN : (double)mWidth.Value;
						viewModel.Depth = (double)mDepth.Value;
					}
					viewModel.UpperPowerTolerance = string.IsNullOrEmpty(mUpperPowerTolerance.Text) ? double.NaN : (double)mUpperPowerTolerance.Value;
					viewModel.LowerPowerTolerance = string.IsNullOrEmpty(mLowerPowerTolerance.Text) ? double.NaN : (double)mLowerPowerTolerance.Value;
					break;
				case Equipment.EquipmentType.Inverter:
					viewModel.EuroEtaWeightedEfficiency = (double)mEuroEtaWeightedEfficiency.Value;
					viewModel.MaxPowerAc = string.IsNullOrEmpty(mMaxPowerAc.Text) ? double.NaN : (double)mMaxPowerAc.Value;
					viewModel.MaxDcPower = string.IsNullOrEmpty(mMaxDcPower.Text) ? double.NaN : (double)mMaxDcPower.Value;
					viewModel.MaxDcVoltage = string.IsNullOrEmpty(mMaxDcVoltage.Text) ? double.NaN : (double)mMaxDcVoltage.Value;
					viewModel.MinOperatingVoltage = string.IsNullOrEmpty(mMinOperatingVoltage.Text) ? double.NaN : (double)mMinOperatingVoltage.Value;
					viewModel.MaxOperatingVoltage = string.IsNullOrEmpty(mMaxOperatingVoltage.Text) ? double.NaN : (double)mMaxOperatingVoltage.Value;
					viewModel.MaxCurrentDc = string.IsNullOrEmpty(mMaxCurrentDc.Text) ? double.NaN : (double)mMaxCurrentDc.Value;
					viewModel.NumberOfInputsDc = (double) mNumberOfInputsDc.Value;
					viewModel.NominalDcPower = string.IsNullOrEmpty(mNominalDcPower.Text) ? double.NaN : (double)mNominalDcPower.Value;
					viewModel.MaxEfficiency = string.IsNullOrEmpty(mMaxEfficiency.Text) ? double.NaN : (double)mMaxEfficiency.Value;
					viewModel.NumberOfMppTrackers = string.IsNullOrEmpty(mNumberOfMppTrackers.Text) ? double.NaN : (double)mNumberOfMppTrackers.Value;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Registered as the view model's CanExecuteDelegate in OnLoaded. A module needs all eleven
		/// listed fields filled; the two power tolerances are optional. An inverter needs only
		/// MaxPowerAc and EuroEtaWeightedEfficiency. If those are present, the result depends on
		/// the name field having no WPF validation error.
		/// </summary>
		private bool CanSave()
		{
			NewCustomEquipmentViewModel viewModel = DataContext as NewCustomEquipmentViewModel;
			Equipment.EquipmentType equipmentType = viewModel.EquipmentType;
			switch (equipmentType)
			{
				case Equipment.EquipmentType.Module:
					if (string.IsNullOrEmpty(mTemperatureCoefNominalPower.Text) ||
						string.IsNullOrEmpty(mNoct.Text) ||
						string.IsNullOrEmpty(mDepth.Text) ||
						string.IsNullOrEmpty(mNominalPower.Text) ||
						string.IsNullOrEmpty(mLength.Text) ||
						string.IsNullOrEmpty(mWidth.Text) ||
						string.IsNullOrEmpty(mTemperatureCoefOpenCircuitVoltage.Text) ||
						string.IsNullOrEmpty(mShortCircuitCurrent.Text) ||
						string.IsNullOrEmpty(mVoltageAtMpp.Text) ||
						string.IsNullOrEmpty(mCurrentAtMpp.Text) ||
						string.IsNullOrEmpty(mOpenCircuitVoltage.Text))
					{
						return false;
					}
					break;
				case Equipment.EquipmentType.Inverter:
					if (string.IsNullOrEmpty(mMaxPowerAc.Text) ||
						string.IsNullOrEmpty(mEuroEtaWeightedEfficiency.Text))
					{
						return false;
					}
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			return !Validation.GetHasError(mEquipmentName);
		}

		/// <summary>
		/// Gives the name box focus when it starts empty. It registers CanSave before LoadValues
		/// runs, so the save command is tied to this dialog's fields. The title is chosen by
		/// equipment type, and unknown types throw.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			if (string.IsNullOrEmpty(mEquipmentName.Text))
			{
				mEquipmentName.Focus();
			}
			NewCustomEquipmentViewModel viewModel = DataContext as NewCustomEquipmentViewModel;
			viewModel.CanExecuteDelegate = CanSave;

			switch(viewModel.EquipmentType)
			{
				case Equipment.EquipmentType.Module:
					Title = Locale.LoadString("1918");
					break;
				case Equipment.EquipmentType.Inverter:
					Title = Locale.LoadString("1919");
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			LoadValues();
		}

		/// <summary>
		/// Overwrites the file at viewModel.EquipmentPath. The serializer is chosen by equipment
		/// type before any file is opened, so an unknown type throws before anything is written.
		/// </summary>
		private void OnSaveClick(object sender, RoutedEventArgs e)
		{
			NewCustomEquipmentViewModel viewModel = DataContext as NewCustomEquipmentViewModel;
			XmlSerializer xmlSerializer;
			switch(viewModel.EquipmentType)
			{
				case Equipment.EquipmentType.Module:
					xmlSerializer = new XmlSerializer(typeof(ModuleDefinition));
					break;
				case Equipment.EquipmentType.Inverter:
					xmlSerializer = new XmlSerializer(typeof(InverterDefinition));
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			TextWriter textWriter = null;
			try 
			{
				// The writer is opened before StoreValues and GetEquipment, so the serialized
				// object reflects the values in the controls at the moment of the click.
				textWriter = new StreamWriter(viewModel.EquipmentPath);
				StoreValues();
				Equipment obj = viewModel.GetEquipment();
				xmlSerializer.Serialize(textWriter, obj);
				switch (viewModel.EquipmentType)
				{
					case Equipment.EquipmentType.Module:
						// The path stored here is what OnSaveAsClick later reads to choose its
						// starting directory.
						ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousCustomModuleFullPath, viewModel.EquipmentPath);
						break;
					case Equipment.EquipmentType.Inverter:
						ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousCustomInverterFullPath, viewModel.EquipmentPath);
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
				viewModel.Result = NewCustomEquipmentViewModel.DialogResult.Save;
			}
			catch (Exception)
			{
				// Any exception during writing shows the localized error box and sets Result to
				// None instead of Save.
				MessageBox.Show(Locale.LoadString("1921"), Locale.LoadString("1857"), MessageBox.MessageBoxIcon.Error);
				viewModel.Result = NewCustomEquipmentViewModel.DialogResult.None;
			}
			finally
			{
				// The dialog closes in the finally block, whether saving succeeded or failed. The
				// writer is closed only if it was created.
				Close();
				if (textWriter != null)
				{
					textWriter.Close();
				}
			}
		}

		/// <summary>
		/// Suggests a file name, asks the user where to save, then saves the same way as
		/// OnSaveClick but to the chosen path. If the user cancels the save-file prompt, nothing is
		/// written and the dialog stays open.
		/// </summary>
		private void OnSaveAsClick(object sender, RoutedEventArgs e)
		{
			NewCustomEquipmentViewModel viewModel = DataContext as NewCustomEquipmentViewModel;
			XmlSerializer xmlSerializer;
			string fullPath = string.Empty;
			string title;
			string filter;
			string extension;
			string previousPath;
			switch (viewModel.EquipmentType)
			{
				case Equipment.EquipmentType.Module:
					xmlSerializer = new XmlSerializer(typeof(ModuleDefinition));
					title = Locale.LoadString("1848");
					filter = Locale.LoadString("1850", "*.xml");
					extension = ".xml";
					previousPath = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousCustomModuleFullPath);
					break;
				case Equipment.EquipmentType.Inverter:
					xmlSerializer = new XmlSerializer(typeof(InverterDefinition));
					title = Locale.LoadString("1849");
					previousPath = ApplicationSettings.Instance.GetValue(ApplicationSettings.PreviousCustomInverterFullPath);
					filter = Locale.LoadString("1851", "*.xml");
					extension = ".xml";
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			// Starts in the documents path and switches to the folder of the previously saved file
			// of this type only if that folder still exists.
			string directory = LocalUserSettings.PvDesignerDocsPath;
			if (!string.IsNullOrEmpty(previousPath) && Directory.Exists(Path.GetDirectoryName(previousPath)))
			{
				directory = Path.GetDirectoryName(previousPath);
			}
			string name = viewModel.Name;
			// Each character that Utility.FindInvalidCharsInFileName reports, taken from the
			// dictionary keys, is removed from the name.
			Dictionary<char, char> invalidChars = Utility.FindInvalidCharsInFileName(name);
			if (invalidChars.Count > 0)
			{
				foreach (char c in invalidChars.Keys)
				{
					name = name.Replace(c.ToString(), string.Empty);
				}
			}
			// Example: with name "Panel A" in folder D, the first candidate is D\Panel A.xml. If
			// that exists the loop tries D\Panel A-1.xml, then D\Panel A-2.xml, and stops at the
			// first free name.
			string fileName = string.Format("{0}\\{1}{2}", directory, name, extension);
			int index = 1;
			while (File.Exists(fileName))
			{
				fileName = string.Format("{0}\\{1}-{2}{3}", directory, name, index, extension);
				index++;
			}
			TextWriter textWriter;
			// The generated name is only the suggestion passed to the prompt; the user may pick
			// another file, and the chosen path comes back in fullPath.
			if (LocalUserSettings.GetSaveFileNameFromUser(title, filter, ref fullPath, Path.GetFileName(fileName), directory))
			{
				textWriter = null;
				try
				{
					textWriter = new StreamWriter(fullPath);
					// EquipmentPath is updated before StoreValues and GetEquipment, so the view
					// model already holds the new path when the object is built.
					viewModel.EquipmentPath = fullPath;
					StoreValues();
					Equipment obj = viewModel.GetEquipment();
					xmlSerializer.Serialize(textWriter, obj);
					switch (viewModel.EquipmentType)
					{
						case Equipment.EquipmentType.Module:
							ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousCustomModuleFullPath, fullPath);
							break;
						case Equipment.EquipmentType.Inverter:
							ApplicationSettings.Instance.SetValue(ApplicationSettings.PreviousCustomInverterFullPath, fullPath);
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}
					viewModel.Result = NewCustomEquipmentViewModel.DialogResult.SaveAs;
				}
				catch (Exception)
				{
					// As in OnSaveClick, a failure shows the error box and sets Result to None,
					// and the finally block closes the dialog either way.
					MessageBox.Show(Locale.LoadString("1921"), Locale.LoadString("1857"),MessageBox.MessageBoxIcon.Error);
					viewModel.Result = NewCustomEquipmentViewModel.DialogResult.None;
				}
				finally
				{
					Close();
					if (textWriter != null)
					{
						textWriter.Close();
					}
				}
			}
		}
	}
}
