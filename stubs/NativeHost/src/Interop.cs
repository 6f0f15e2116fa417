// Stands in for the native host application, which is not rebuilt: the pieces of its C++/CLI
// string marshalling (msclr) that BelroVel's msclr/interop/interop.cs uses.

namespace L
{
	/// <summary>The base of msclr's marshalling context nodes; it holds nothing.</summary>
	public class aG
	{
	}
}

public static unsafe class Module1
{
	public static void bhz<T>(T* first, T* second) where T : unmanaged { Swap(first, second); }

	public static void bii<T>(T* first, T* second) where T : unmanaged { Swap(first, second); }

	public static void bin<T>(T* first, T* second) where T : unmanaged { Swap(first, second); }

	public static void bis<T>(T* first, T* second) where T : unmanaged { Swap(first, second); }

	/// <summary>std::swap of two native values: exchanges their bytes.</summary>
	private static void Swap<T>(T* first, T* second) where T : unmanaged
	{
		T value = *first;
		*first = *second;
		*second = value;
	}
}
