/*
 * Copies a managed string into unmanaged memory, gives the caller a raw char pointer to that copy,
 * and frees the memory when the holder is disposed. The std structs each expose a pointer-based
 * Swap that forwards both pointers to a Module1 routine.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace msclr.interop
{
	internal class UnmanagedStringHolder : L.aG, IDisposable
	{
		private IntPtr buffer;

		/// <summary>
		/// The UTF-16 copy's address is written into *pp, so that pointer stays valid only until
		/// this holder is disposed.
		/// </summary>
		public unsafe UnmanagedStringHolder(char** pp, string str)
		{
			// A null str yields IntPtr.Zero, leaving *pp null.
			IntPtr tempPtr = Marshal.StringToHGlobalUni(str);
			buffer = tempPtr;
			*pp = (char*)buffer.ToPointer();
		}

		private void ReleaseManaged()
		{
			FreeBuffer();
		}

		private void FreeBuffer()
		{
			// Resetting to zero makes repeated disposal a no-op rather than a second free.
			if (buffer != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(buffer);
				buffer = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Both branches reach FreeBuffer, so memory is released either way.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseManaged();
			}
			else
			{
				FreeBuffer();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

namespace std
{
	[NativeCppClass]
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	internal struct NativeValueOne
	{
		/// <summary>
		/// Both pointers pass to Module1 unchanged.
		/// </summary>
		[SpecialName]
		public static unsafe void Swap(NativeValueOne* first, NativeValueOne* second)
		{
			Module1.bhz(first, second);
		}
	}

	[NativeCppClass]
	[MiscellaneousBits(64)]
	[DebugInfoInPDB]
	internal struct NativeValueTwo
	{
		[SpecialName]
		public static unsafe void Swap(NativeValueTwo* first, NativeValueTwo* second)
		{
			Module1.bii(first, second);
		}
	}

	[NativeCppClass]
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	internal struct NativeValueThree
	{
		[SpecialName]
		public static unsafe void Swap(NativeValueThree* first, NativeValueThree* second)
		{
			Module1.bin(first, second);
		}
	}

	[MiscellaneousBits(64)]
	[DebugInfoInPDB]
	[NativeCppClass]
	internal struct NativeValueFour
	{
		[SpecialName]
		public static unsafe void Swap(NativeValueFour* first, NativeValueFour* second)
		{
			Module1.bis(first, second);
		}
	}
}
