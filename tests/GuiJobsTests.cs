using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using BelroVel;
using Lanlevio.Equipment;
using ManagedCore;
using ManagedCore.Weather.WeatherDataModels;
using ManagedGui;
using ManagedGui.ViewModels;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The GUI jobs whose code runs without WPF: the downloads (against an HTTP server on this
	/// machine, at the addresses tests/App.config gives LanlevioServer) and the script reader.
	/// </summary>
	public class GuiJobsTests
	{
		[Fact]
		public void EquipmentArchiveIsFetchedFromItsServerFolderAndUnpacked()
		{
			var files = new Dictionary<string, byte[]>
			{
				{ "/Equipment_Data/MODA", Zip("MOD", "new catalogue") },
				{ "/Equipment_Data/INVA", Zip("../INV", "outside") },
			};
			string folder = NewFolder();
			using (new LocalServer(files))
			{
				Assert.Equal(DownloadDataViewModel.DownloadResult.ResultCode.Ok, DownloadAsync(EquipmentName.ModuleDatabaseArchive, folder));
				Assert.Equal("new catalogue", File.ReadAllText(Path.Combine(folder, "MOD")));
				Assert.False(File.Exists(Path.Combine(folder, EquipmentName.ModuleDatabaseArchive)));

				// An entry that would land outside the extraction folder fails the whole archive.
				Assert.Equal(DownloadDataViewModel.DownloadResult.ResultCode.Error, DownloadAsync(EquipmentName.InverterDatabaseArchive, folder));
				Assert.Single(Directory.GetFiles(folder));

				// A file the server lacks (here the index) ends as Error.
				Assert.Equal(DownloadDataViewModel.DownloadResult.ResultCode.Error, DownloadAsync(EquipmentName.ModuleIndex, folder));
			}
		}

		[Fact]
		public void WeatherIndexFetchedFromTheWeatherFolderIsReadWithItsStationsInTheLocalFolder()
		{
			string index = "<Weather><Region Name=\"Europe\"><State Name=\"BE\"><Station Name=\"Bern\" Source=\"TMY\" Longitude=\"7.4\" Latitude=\"46.9\">Bern.epw</Station></State></Region></Weather>";
			var files = new Dictionary<string, byte[]> { { "/PV_Designer_Weather_Data/" + LocalStations.WeatherIndexFile, Encoding.UTF8.GetBytes(index) } };
			string folder = NewFolder() + Path.DirectorySeparatorChar;
			using (new LocalServer(files))
			{
				new DownloadDataViewModel().Download(new Uri(LanlevioServer.WeatherDataWEBUri, new Uri(LocalStations.WeatherIndexFile, UriKind.Relative)), folder);
			}
			Station station = new WeatherManager(folder + LocalStations.WeatherIndexFile, new Uri(folder), false).Regions[0].States[0].Stations[0];
			Assert.Equal(folder + "Bern.epw", new Uri(WeatherManager.LocalUri, station.RealtivePath).LocalPath);

			// Coordinates are angles: imperial units leave them as they are.
			UnitSystem saved = Units.Instance.UnitSystem;
			try
			{
				Units.Instance.UnitSystem = UnitSystem.Imperial;
				Assert.Equal(46.9, new StationViewModel(station).UserLatitude, 9);
			}
			finally
			{
				Units.Instance.UnitSystem = saved;
			}
		}

		[Fact]
		public void ScriptReaderSkipsBlankAndCommentLinesAndNamesTheLineOfAnUnknownCommand()
		{
			MethodInfo execute = typeof(DoCommandTester).GetMethod("ExecuteCommand", BindingFlags.NonPublic | BindingFlags.Static);
			execute.Invoke(null, new object[] { "   ", 1 });
			execute.Invoke(null, new object[] { "; Generated 2026-12-14T12:00:00", 2 });
			var error = Assert.Throws<TargetInvocationException>(() => execute.Invoke(null, new object[] { "NO_SUCH; Design 1; 30", 3 }));
			Assert.IsType<ArgumentException>(error.InnerException);
			Assert.Contains("[NO_SUCH; Design 1; 30]", error.InnerException.Message);
		}

		[Fact]
		public void InverterViewModelShowsTheStringOrientationOfItsInverter()
		{
			var inverter = new PvInverter(new InverterDefinition(), new Scenario());
			inverter.PvStringOrientation = PvString.PvStringOrientation.Vertical;
			// Its DC connections' view models need the scenario's controller, which needs WPF.
			inverter.PvInverterDcConnections.Clear();

			Assert.Equal(PvString.PvStringOrientation.Vertical, new ManagedGui.ViewModels.Inverters.PvInverterViewModel(inverter, null).PvStringOrientation);
		}

		[Fact]
		public void CsvExportWritesADayOneCellAnHourFromTheFirstHourColumn()
		{
			// Risen at 6, the day's two intervals are the hours 7 and 8 of the columns 5 to 8.
			var day = new MgSunDay<float>(6f, 2);
			day.Intervals[0] = 4f;
			day.Intervals[1] = 6f;
			MethodInfo cells = typeof(ScenarioController).GetMethod("HourCells", BindingFlags.NonPublic | BindingFlags.Static);
			Assert.Equal(", , , 2, 3", cells.Invoke(null, new object[] { day, 5, 9, 2 }));
		}

		/// <summary>
		/// The equipment download as EquipmentDatabaseUpdater starts it, waited for until the view
		/// model reports its end (at most 20 s).
		/// </summary>
		private static DownloadDataViewModel.DownloadResult.ResultCode DownloadAsync(string fileName, string folder)
		{
			var download = new DownloadDataViewModel();
			var finished = new ManualResetEventSlim();
			download.CloseProgressDialog += (s, e) => finished.Set();
			SynchronizationContext context = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(null);
			try
			{
				download.DownloadAsync(new Uri(LanlevioServer.EquipmentDataWEBUri, new Uri(fileName, UriKind.Relative)), folder);
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(context);
			}
			Assert.True(finished.Wait(20000));
			return download.ResultOfDownload.Result;
		}

		private static string NewFolder()
		{
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		}

		private static byte[] Zip(string entryName, string text)
		{
			using (var stream = new MemoryStream())
			{
				using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
				using (var writer = new StreamWriter(archive.CreateEntry(entryName).Open()))
				{
					writer.Write(text);
				}
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Serves the given paths (404 for the rest) at the host and port of the configured
		/// equipment address, on a background thread that ends when the server is disposed.
		/// </summary>
		private sealed class LocalServer : IDisposable
		{
			private readonly HttpListener mListener = new HttpListener();

			public LocalServer(Dictionary<string, byte[]> files)
			{
				mListener.Prefixes.Add(LanlevioServer.EquipmentDataWEBUri.GetLeftPart(UriPartial.Authority) + "/");
				mListener.Start();
				new Thread(() =>
				{
					while (true)
					{
						HttpListenerContext request;
						try { request = mListener.GetContext(); }
						catch (Exception) { return; }
						byte[] body;
						if (files.TryGetValue(request.Request.Url.AbsolutePath, out body))
							request.Response.OutputStream.Write(body, 0, body.Length);
						else
							request.Response.StatusCode = 404;
						request.Response.Close();
					}
				}) { IsBackground = true }.Start();
			}

			public void Dispose()
			{
				mListener.Close();
			}
		}
	}
}
