using System;

namespace ManagedCore
{
	public partial class ScenarioSimulator
	{
		/// <summary>
		/// The simulation pass the worker runs. Not written yet: it is the work of the simulation
		/// issue (#7); until then a pass stops here.
		/// </summary>
		private bool SimulateReSimulateInsolationColorMaps()
		{
			throw new NotImplementedException("The simulation pass is not written yet (issue 7).");
		}
	}
}
