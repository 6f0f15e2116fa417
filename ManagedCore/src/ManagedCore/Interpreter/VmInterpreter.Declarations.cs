namespace ManagedCore.Interpreter { 
	// The declarations that VmInterpreter.cs uses and that it does not declare itself. This is the
	// value model of an obfuscator's code-virtualisation runtime; its loader and dispatch loop are
	// not part of this tree, and nothing here runs any code.
	internal partial class VmInterpreter { 
		internal enum VmTypeCode { 
			Boolean,
			Char,
			SByte,
			Byte,
			Int16,
			UInt16,
			Int32,
			UInt32,
			Int64,
			UInt64,
			Object
		}

		internal enum VmValueKind { 
			Numeric
		}

		internal enum VmError { 
			TruncationNotSupported
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
		internal struct Int32Union { 
			[System.Runtime.InteropServices.FieldOffset(0)] public int Int32;
			[System.Runtime.InteropServices.FieldOffset(0)] public uint UInt32;
			[System.Runtime.InteropServices.FieldOffset(0)] public short Int16;
			[System.Runtime.InteropServices.FieldOffset(0)] public ushort UInt16;
			[System.Runtime.InteropServices.FieldOffset(0)] public sbyte SByte;
			[System.Runtime.InteropServices.FieldOffset(0)] public byte Byte;
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
		internal struct Int64Union { 
			[System.Runtime.InteropServices.FieldOffset(0)] public long Int64;
			[System.Runtime.InteropServices.FieldOffset(0)] public ulong UInt64;
		}

		/// <summary>
		/// Thrown when a value cannot serve the conversion or operation asked of it.
		/// </summary>
		internal class VmConversionException : System.Exception { 
		}

		/// <summary>
		/// The initialisation hook that every value constructor calls. The loader it belongs to is
		/// not part of this tree, so here it does nothing.
		/// </summary>
		private static class RuntimeSupport { 
			internal static class Loader { 
				internal static void Initialize() { 
				}
			}
		}

		internal abstract class VmValue { 
			internal VmInterpreter.VmValueKind Kind;

			internal virtual bool IsNumeric() { 
				return false;
			}

			internal virtual void CopyFrom(VmInterpreter.VmValue a) { 
				throw new VmInterpreter.VmConversionException();
			}

			internal virtual void Assign(VmInterpreter.VmValue a) { 
				throw new VmInterpreter.VmConversionException();
			}

			internal virtual object ToObject(System.Type a) { 
				throw new VmInterpreter.VmConversionException();
			}

			internal virtual bool AsBoolean() { 
				throw new VmInterpreter.VmConversionException();
			}
		}

		private class Int64Value : VmInterpreter.NumericValue { 
			public VmInterpreter.Int64Union Value;
			public VmInterpreter.VmTypeCode TypeCode;

			public Int64Value(long a, VmInterpreter.VmTypeCode b) { 
				RuntimeSupport.Loader.Initialize();
				Kind = VmInterpreter.VmValueKind.Numeric;
				Value.Int64 = a;
				TypeCode = b;
			}

			public Int64Value(ulong a, VmInterpreter.VmTypeCode b) { 
				RuntimeSupport.Loader.Initialize();
				Kind = VmInterpreter.VmValueKind.Numeric;
				Value.UInt64 = a;
				TypeCode = b;
			}

			public override bool IsZero() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsNonZero() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue ConvertTo(VmInterpreter.VmTypeCode p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToBooleanValue() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToSByte() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToByte() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt16() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt16() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt32() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt32() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToInt64() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToUInt64() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToSByteUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt16Unsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt32Unsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToInt64Unsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToByteUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt16Unsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt32Unsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToUInt64Unsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToSByteChecked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToByteChecked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt16Checked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt16Checked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt32Checked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt32Checked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToInt64Checked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToUInt64Checked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToSByteCheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToByteCheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt16CheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt16CheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt32CheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt32CheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToInt64CheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToUInt64CheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.FloatValue ToSingle() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.FloatValue ToDouble() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.FloatValue ToDoubleUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NativeIntValue ToNativeInt() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NativeIntValue ToNativeUInt() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NativeIntValue ToNativeIntChecked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NativeIntValue ToNativeUIntChecked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NativeIntValue ToNativeIntCheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NativeIntValue ToNativeUIntCheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Negate() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Add(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue AddChecked(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue AddCheckedUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Subtract(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue SubtractChecked(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue SubtractCheckedUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Multiply(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue MultiplyChecked(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue MultiplyCheckedUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Divide(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue DivideUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Remainder(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue RemainderUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue And(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Or(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Not() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Xor(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NumericValue Clone() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue ShiftLeft(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue ShiftRight(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue ShiftRightUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsEqualTo(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsNotEqualTo(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsGreaterThan(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsGreaterThanUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsLessThan(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsLessThanUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsGreaterOrEqual(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsLessOrEqual(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}
		}

		private abstract class FloatValue : VmInterpreter.NumericValue { 
		}

		private abstract class NativeIntValue : VmInterpreter.NumericValue { 
		}

		private partial class Int32Value : VmInterpreter.NumericValue { 
			public override VmInterpreter.Int32Value ToInt16Unsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt32Unsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToInt64Unsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToByteUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt16Unsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt32Unsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToUInt64Unsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToSByteChecked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToByteChecked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt16Checked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt16Checked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt32Checked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt32Checked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToInt64Checked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToUInt64Checked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToSByteCheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToByteCheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt16CheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt16CheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToInt32CheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int32Value ToUInt32CheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToInt64CheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.Int64Value ToUInt64CheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.FloatValue ToSingle() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.FloatValue ToDouble() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.FloatValue ToDoubleUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NativeIntValue ToNativeInt() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NativeIntValue ToNativeUInt() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NativeIntValue ToNativeIntChecked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NativeIntValue ToNativeUIntChecked() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NativeIntValue ToNativeIntCheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.NativeIntValue ToNativeUIntCheckedUnsigned() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Negate() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Add(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue AddChecked(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue AddCheckedUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Subtract(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue SubtractChecked(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue SubtractCheckedUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Multiply(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue MultiplyChecked(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue MultiplyCheckedUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Divide(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue DivideUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Remainder(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue RemainderUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue And(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Or(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Not() { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue Xor(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue ShiftLeft(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue ShiftRight(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override VmInterpreter.VmValue ShiftRightUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsEqualTo(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsNotEqualTo(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsGreaterThan(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsGreaterThanUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsLessThan(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsLessThanUnsigned(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsGreaterOrEqual(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}

			public override bool IsLessOrEqual(VmInterpreter.VmValue p0) { 
				throw new VmInterpreter.VmConversionException();
			}
		}
	}
}
