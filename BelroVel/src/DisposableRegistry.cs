/*
 * Collects objects and disposes those that implement IDisposable when the registry itself is
 * disposed.
 */
using System;
using System.Collections.Generic;

internal class DisposableRegistry : IDisposable
{
	internal readonly LinkedList<object> Disposables = new LinkedList<object>();

	public DisposableRegistry()
	{
	}

	private void DisposeAll()
	{
		// Runs in list order. Items that are not IDisposable are skipped, and the list is left
		// unchanged.
		foreach (object item in Disposables)
		{
			IDisposable disposable = item as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}

	protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			this.DisposeAll();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
}
