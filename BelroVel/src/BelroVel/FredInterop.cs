using System;
using System.Collections.Generic;
using msclr.interop;

namespace BelroVel
{
	public partial class FredInterop : IDisposable
	{
		private unsafe NativeInterop* mNative;

		public unsafe FredInterop(string designerDir)
		{
			char* nativeDir;
			using (new UnmanagedStringHolder(&nativeDir, designerDir))
			{
				mNative = NativeModule.CreateInterop(nativeDir);
			}
		}

		private unsafe void ReleaseNative()
		{
			if (mNative != null)
			{
				NativeModule.FreeMemory(mNative);
				mNative = null;
			}
		}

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

		public unsafe bool IsTelretiaBuild()
		{
			bool result = NativeModule.IsTelretiaBuild(mNative);
			return result;
		}

		public unsafe List<string> GetModuleKeyList()
		{
			string keys = new string(NativeModule.GetModuleKeys(mNative));
			List<string> result = new List<string>(keys.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
			return result;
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
