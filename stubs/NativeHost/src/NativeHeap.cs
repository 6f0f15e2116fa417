// Stands in for the native host application, which is not rebuilt: its heap. Blocks are
// unmanaged; a block may own others (its strings and arrays), and freeing it frees those too.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe class NativeHeap
{
	private static readonly Dictionary<IntPtr, List<IntPtr>> sOwned = new Dictionary<IntPtr, List<IntPtr>>();

	public static void* Alloc(int size, void* owner)
	{
		IntPtr block = Marshal.AllocHGlobal(size);
		for (int i = 0; i < size; i++)
		{
			((byte*)block)[i] = 0;
		}
		Own(block, owner);
		return (void*)block;
	}

	public static char* String(string text, void* owner)
	{
		if (text == null)
		{
			return null;
		}
		IntPtr block = Marshal.StringToHGlobalUni(text);
		Own(block, owner);
		return (char*)block;
	}

	private static void Own(IntPtr block, void* owner)
	{
		lock (sOwned)
		{
			sOwned[block] = new List<IntPtr>();
			if (owner != null)
			{
				sOwned[(IntPtr)owner].Add(block);
			}
		}
	}

	public static void Free(void* block)
	{
		List<IntPtr> children;
		lock (sOwned)
		{
			if (!sOwned.TryGetValue((IntPtr)block, out children))
			{
				return;
			}
			sOwned.Remove((IntPtr)block);
		}
		foreach (IntPtr child in children)
		{
			Free((void*)child);
		}
		Marshal.FreeHGlobal((IntPtr)block);
	}
}
