/*
 * Owns a native buffer pointer and frees it through NativeModule.FreeMemory when disposed. The
 * pointer is set to null after freeing, so later Dispose calls free nothing.
 */
using System;

internal class UnmanagedBuffer : GuardFlags, IDisposable
{
	private unsafe sbyte* mBuffer;

	private void Destroy()
	{
		ReleaseBuffer();
	}

	private unsafe void ReleaseBuffer()
	{
		if (mBuffer != null)
		{
			NativeModule.FreeMemory((void*)mBuffer);
			mBuffer = null;
		}
	}

	/// <summary>
	/// Either value of disposing releases the buffer.
	/// </summary>
	protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			this.Destroy();
		}
		else
		{
			ReleaseBuffer();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
}
