using System;

namespace BelroVel
{
	public partial class ElleRix : IDisposable
	{
		private unsafe NativeInterop* mNative;

		private void Destroy()
		{
			ReleaseNative();
		}

		public unsafe string GetPvDesignerDocsPaths()
		{
			string s = null;
			s = new string(NativeModule.PvDesignerDocsPaths);
			return s;
		}

		/// <summary>
		/// Both branches end in ReleaseNative, because Destroy does nothing but call it.
		/// </summary>
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.Destroy();
			}
			else
			{
				ReleaseNative();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
