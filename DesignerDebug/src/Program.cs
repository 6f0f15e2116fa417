/*
 * Runs a console dump of a saved design session: it checks the arguments, resolves the session
 * folder and name, optionally loads a replacement engine from a DLL, then loads the session from
 * its Session.xml. For each scenario it points the simulator at four CSV dump files in a new
 * timestamped folder, runs the simulation, waits for it and reports the result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using ManagedCore;
using BelroVel;
using PvEngineInterface;

namespace DesignerDebug
{
	class Program
	{
		/// <summary>
		/// Created from the executable's directory before the session is loaded.
		/// </summary>
		private static FredInterop mFredInterop = null;

		static void Main( string[] args )
		{
			// Exactly two or three arguments are accepted, and the first must be DUMP in any
			// letter case; anything else exits silently.
			if( args.Length < 2  ||  args.Length > 3   ||   args[ 0 ].ToUpper().CompareTo( "DUMP" ) != 0 )
			{
				return;
			}

			string SessionDir = args[ 1 ];
			SessionDir = SessionDir.Replace( '/', '\\' );
			// Backslashes are forced first so the split below finds every path segment even when
			// forward slashes were given; the split also takes '/', which GetFullPath gives back
			// under Mono.
			SessionDir = Path.GetFullPath( SessionDir );

			string[] tokens = SessionDir.Split( '\\', '/' );
			if( tokens.Length <= 1 )
			{
				Console.WriteLine( "Invalid session path" );
				return;
			}

			// The session name is the last path segment, cut after its first semicolon if it has
			// one, so a folder named "Proj;Roof" gives "Roof".
			string SessionName = tokens[ tokens.Length-1 ];
			Int32 index = SessionName.IndexOf( ';' );
			if( index != -1 )
				SessionName = SessionName.Substring( index+1 );

			IPvSimulation pvEngineOverride = null;
			if( args.Length == 3 )
			{
				string dll = string.Empty;
				dll = args[ 2 ];
				dll = dll.Replace( '/', '\\' );
				dll = Path.GetFullPath( dll );
				Console.Write( "Loading engine dll: {0,-25} ...", dll );
				try
				{
					Assembly EngineOverrideDLL = Assembly.LoadFrom( dll );
					// Passing true makes a missing type throw, so a missing type, a failed load or
					// a failed cast to IPvSimulation all end in the catch below and stop the
					// program.
					Type letterbox = EngineOverrideDLL.GetType( "PvEngineOverride.PvEngineWrapper", true );
					object o = Activator.CreateInstance( letterbox );
					pvEngineOverride = (IPvSimulation)o;
				}
				catch( System.Exception ex )
				{
					Console.WriteLine( "Error -" + ex.Message );
					return;
				}
				Console.WriteLine( " OK" );
			}

			Assembly assembly = Assembly.GetEntryAssembly();
			string ExePath = System.IO.Path.GetDirectoryName( assembly.Location );
			mFredInterop = new FredInterop( ExePath );

			Session mySession = null;

			try
			{
				Console.Write( "Loading session: {0,-25} ...", SessionName );
				string filename = string.Format( "{0}\\{1}", SessionDir, "Session.xml" );
				Session session = Session.DeserializeSession( filename, SessionName );
				// When deserializing returns null, a new session is built from the name and
				// folder; any exception ends the run.
				mySession = session == null ? new Session( SessionName, SessionDir, true ) : session;
				Console.WriteLine( " OK" );
			}
			catch( Exception )
			{
				Console.WriteLine( " ERROR. Bailing." );
				return;
			}

			try
			{
				if( mySession.ScenarioManager.Scenarios.Count == 0 )
				{
					Console.WriteLine( "No scenarios in session." );
					return;
				}

				DateTime now = DateTime.Now;
				StringBuilder filename = new StringBuilder();
				// Date and time parts are not zero-padded, so month 3 and minute 5 appear as "3"
				// and "5" in the folder name.
				filename.AppendFormat( "{0}\\Dump-{1}-{2}-{3}-{4}-{5}-{6}", SessionDir, now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second );

				string SessionDumpDir = filename.ToString();
				System.IO.Directory.CreateDirectory( SessionDumpDir );
				Console.WriteLine( "Output Dir: {0}", SessionDumpDir );

				foreach( Scenario s in mySession.ScenarioManager.Scenarios )
				{
					Console.Write( "Dumping Design: {0,-25} ...", s.Name );
			
					if( pvEngineOverride != null )
						s.Simulator.SetEngineOverride( pvEngineOverride );

					foreach( PvLayoutPlane plane in s.MountingModel.PvLayoutPlanes )
					{
						// Insolation maps are switched off on every layout plane to keep the dump
						// small.
						plane.ProcessInsolMap = false; // minimize dump
					}

					// Clearing the builder lets it be reused for each path; the scenario name
					// prefixes all four file names.
					filename.Length = 0;
					filename.AppendFormat( "{0}\\{1}_EngineDump.csv", SessionDumpDir, s.Name );
					string EngineDumpFile = filename.ToString();

					filename.Length = 0;
					filename.AppendFormat( "{0}\\{1}_ShadeDump.csv", SessionDumpDir, s.Name );
					string ShadeDumpFile = filename.ToString();

					filename.Length = 0;
					filename.AppendFormat( "{0}\\{1}_LimitsDump.csv", SessionDumpDir, s.Name );
					string LimitsDumpFile = filename.ToString();

					filename.Length = 0;
					filename.AppendFormat( "{0}\\{1}_ModulePositions.csv", SessionDumpDir, s.Name );
					string ModelDumpFile = filename.ToString();

					// Dump paths are set before StartSimulator so that this run writes to them.
					s.Simulator.SetDumpDebug( EngineDumpFile, ShadeDumpFile, LimitsDumpFile, ModelDumpFile );

					s.Simulator.StartSimulator();
					// Waits up to 60000 ms; an incomplete system is reported first, before the AC
					// status is checked.
					s.Simulator.WaitForAcCompleteOrSysIncomplete( 60000 );
					if( s.Simulator.SystemStatus == ScenarioSimulator.SystemStatuses.PvSystemIncomplete )
						Console.WriteLine( " SYSTEM INCOMPLETE.  Simulation NOT run." );
					else if( s.Simulator.AcStatus == ScenarioSimulator.Status.Complete )
						Console.WriteLine( " OK" );
					else
						Console.WriteLine( " Simulation NOT run" );
					// The simulator is stopped whatever the outcome.
					s.Simulator.StopSimulator();
				}

				Console.WriteLine( "Done." );
			}
			catch( System.Exception ex )
			{
				// Any exception here skips the remaining scenarios.
				Console.WriteLine( "Error: {0}", ex.Message );
				Console.WriteLine( "Stack Trace:" );
				Console.WriteLine( ex.StackTrace );
			}

		}
		
	}
}
