using System;
using System.Runtime.InteropServices;

namespace Arithmetic
{
	// The declarations that the other ArithmeticModel files use and that none of them declares.
	// This is the value model of an obfuscator's code-virtualisation runtime; its loader and
	// dispatch loop are not part of this tree, and nothing here runs any code.
	internal partial class ArithmeticModel
	{
		internal enum ConstantTypeCode
		{
			Boolean,
			SByte,
			Byte,
			Int16,
			UInt16,
			Int32,
			UInt32,
			Int64,
			UInt64,
			Single,
			Double,
			Enum
		}

		internal enum ScaleKind
		{
			Double,
			Reference
		}

		internal enum ValueTag
		{
			Unknown
		}

		internal enum ErrorCode
		{
			TruncationNotSupported
		}

		[StructLayout(LayoutKind.Explicit)]
		internal struct Int32Union
		{
			[FieldOffset(0)] public int Signed;
			[FieldOffset(0)] public int SignedInt;
			[FieldOffset(0)] public int SignedValue;
			[FieldOffset(0)] public int Int32Value;
			[FieldOffset(0)] public int Int32;
			[FieldOffset(0)] public uint Unsigned;
			[FieldOffset(0)] public uint UnsignedInt;
			[FieldOffset(0)] public uint UnsignedValue;
			[FieldOffset(0)] public uint UInt32Value;
			[FieldOffset(0)] public uint UInt32;
		}

		[StructLayout(LayoutKind.Explicit)]
		internal struct Int64Union
		{
			[FieldOffset(0)] public long Signed;
			[FieldOffset(0)] public long SignedLong;
			[FieldOffset(0)] public long SignedValue;
			[FieldOffset(0)] public long Int64Value;
			[FieldOffset(0)] public long Int64;
			[FieldOffset(0)] public ulong Unsigned;
			[FieldOffset(0)] public ulong UnsignedLong;
			[FieldOffset(0)] public ulong UnsignedValue;
			[FieldOffset(0)] public ulong UInt64Value;
			[FieldOffset(0)] public ulong UInt64;
			[FieldOffset(0)] public int SignedInt;
			[FieldOffset(0)] public int LowInt32;
			[FieldOffset(0)] public uint UnsignedInt;
		}

		internal class SlotInfo
		{
			internal byte Flags;
		}

		internal class MethodDescriptor
		{
			internal SlotInfo[] Slots;
		}

		internal class Frame
		{
			internal MethodDescriptor Method;
			internal ArithmeticOperand[] Values;
		}

		internal abstract class ArithmeticOperand
		{
			internal ScaleKind Scale2;

			internal virtual bool IsInteger()
			{
				return false;
			}

			internal virtual bool IsLong()
			{
				return false;
			}

			internal virtual bool IsDouble()
			{
				return false;
			}

			internal virtual bool IsPointer()
			{
				return false;
			}

			internal virtual bool IsNativeInteger()
			{
				return false;
			}

			internal virtual bool IsNativePointer()
			{
				return false;
			}

			internal virtual bool IsNull()
			{
				return false;
			}

			internal static ArithmeticOperand FromObject(Type type, object value)
			{
				throw new InvalidOperandException();
			}

			internal virtual object GetValueAs(Type a)
			{
				throw new InvalidOperandException();
			}

			internal virtual bool IsTrue()
			{
				throw new InvalidOperandException();
			}

			internal virtual void CopyFrom(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			internal virtual void Assign(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			internal virtual ArithmeticOperand Resolve()
			{
				throw new InvalidOperandException();
			}

			internal virtual bool IsEqualTo(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			internal virtual bool IsNotEqualTo(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			internal virtual bool IsReference()
			{
				return false;
			}

			internal virtual bool IsAssignable()
			{
				return false;
			}

			internal virtual void AssignFrom(ArithmeticOperand source)
			{
				throw new InvalidOperandException();
			}

			internal virtual object ToObject(Type type)
			{
				throw new InvalidOperandException();
			}

			internal virtual bool IsEmpty()
			{
				return false;
			}

			internal virtual bool IsUndefined()
			{
				return false;
			}

			internal virtual ArithmeticOperand Normalize()
			{
				throw new InvalidOperandException();
			}

			internal virtual bool IsNative()
			{
				return false;
			}
		}

		private abstract class ArithmeticBase : ArithmeticOperand
		{
			public virtual LongValue ToInt64Literal()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToInt64FromLong()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToByteConstant()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToByteValue()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToUInt16Constant()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToUInt16Value()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToUInt32Literal()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToUInt32Value()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToInt64Value()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToUInt64Constant()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToUInt64Literal()
			{
				throw new InvalidOperandException();
			}

			public virtual DoubleValue ToSingleConstant()
			{
				throw new InvalidOperandException();
			}

			public virtual DoubleValue ToDoubleConstant()
			{
				throw new InvalidOperandException();
			}

			public virtual DoubleValue ToDoubleValue()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToIntPtrConstant()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToUInt64Value()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToUIntPtrConstant()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToIntPtrLiteral()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToUIntPtrLiteral()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToIntPtrValue()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToUIntPtrValue()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsSByteConstant()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Negate()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Add(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand AddChecked(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand AddChecked64(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsByteConstant()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Subtract(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand SubtractChecked(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand SubtractChecked64(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsInt16Constant()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Multiply(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand MultiplyChecked(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand MultiplyChecked64(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Divide(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue AsInt64Value()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Divide64(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Remainder(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Remainder64(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsUInt16Constant()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand And(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Or(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Not()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Xor(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsInt32Constant()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand ShiftLeft(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsUInt32Constant()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue AsUInt64Value()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToSByteConstant()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToSByteValue()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToInt16Constant()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToInt16Value()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToInt32Constant()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToUInt32Constant()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToInt32Value()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32End()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Align()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Mask()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue Pointer64Align()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue Pointer64Mask()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Shift()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Reset()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsPointer32()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Count()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Index()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer64Index()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer64Count()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue Pointer64Shift()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue Pointer64Reset()
			{
				throw new InvalidOperandException();
			}

			public virtual DoubleValue DiffOrigin()
			{
				throw new InvalidOperandException();
			}

			public virtual DoubleValue DiffLimit()
			{
				throw new InvalidOperandException();
			}

			public virtual DoubleValue DiffSpan()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue AsPointer64()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToNativePointer32()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToNativePointerUnsigned()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToNativePointerAligned()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToNativePointerUnsignedAligned()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue AsUnsignedPointer64()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToNativePointerMasked()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToNativePointerUnsignedMasked()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Base()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Offset()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand AddUnsignedChecked(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Size()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Subtract2(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue Pointer64View()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Limit()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Top()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand SubtractUnsignedChecked(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsPointer32Value()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue AsUnsignedPointer64Value()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Next()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Previous()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue Pointer32Start()
			{
				throw new InvalidOperandException();
			}

			public virtual bool IsZero()
			{
				throw new InvalidOperandException();
			}

			public virtual bool IsNonZero()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand ConvertTo(ConstantTypeCode a)
			{
				throw new InvalidOperandException();
			}

			public virtual bool LessThan(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToBool()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToSByte()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToByte()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToInt16()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToUInt16()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToInt32()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToUInt32()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToInt64()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToUInt64()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsSByte()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsInt16()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsInt32()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue AsInt64()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsByte()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsUInt16()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsUInt32()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue AsUInt64()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToSByteChecked()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToSByteCheckedAlt()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToInt16Checked()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToInt16CheckedAlt()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToInt32Checked()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToInt32CheckedAlt()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToInt64Checked()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToInt64CheckedAlt()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToByteChecked()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToByteCheckedAlt()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToUInt16Checked()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToUInt16CheckedAlt()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToUInt32Checked()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToUInt32CheckedAlt()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToUInt64Checked()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToUInt64CheckedAlt()
			{
				throw new InvalidOperandException();
			}

			public virtual DoubleValue ToSingle()
			{
				throw new InvalidOperandException();
			}

			public virtual DoubleValue ToDouble()
			{
				throw new InvalidOperandException();
			}

			public virtual DoubleValue CloneAsDouble()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToIntPtr()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToUIntPtr()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToIntPtrChecked()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToUIntPtrChecked()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToIntPtrCheckedAlt()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer ToUIntPtrCheckedAlt()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Negate2()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Add2(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Combine(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Accumulate(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Deduct(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Difference(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Multiply2(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticBase Clone()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Power(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand BitwiseAnd(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand BitwiseOr(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual bool GreaterOrEqual(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual bool AtLeast(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual bool GreaterThan(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual bool IsAbove(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual bool LessOrEqual(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual bool IsAtMost(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual bool IsBelow(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Scale(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Quotient(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand Modulo(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsUShortFromSigned()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsUShortFromUnsigned()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsUIntFromSigned()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsUIntFromUnsigned()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue AsULongFromSigned()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue AsULongFromUnsigned()
			{
				throw new InvalidOperandException();
			}

			public virtual DoubleValue AsFloatFromSigned()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToWideIntegerValue()
			{
				throw new InvalidOperandException();
			}

			public virtual DoubleValue AsDoubleFromSigned()
			{
				throw new InvalidOperandException();
			}

			public virtual DoubleValue AsDoubleFromUnsigned()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer AsNativeIntSigned()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer AsNativeIntUnsigned()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer AsNativeIntSignedLong()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToLongValue()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer AsNativeIntUnsignedLong()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer AsNativeIntSignedAlt()
			{
				throw new InvalidOperandException();
			}

			public virtual LessThanComparer AsNativeIntUnsignedAlt()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToSmallIntegerValue()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToShortIntegerValue()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToUnsignedIntegerValue()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue ToUnsignedLongValue()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsSByteFromSigned()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand MultiplyUnsignedChecked(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsSByteFromUnsigned()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand DivideUnsigned(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand RemainderUnsigned(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsShortFromSigned()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsShortFromUnsigned()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand OnesComplement()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsIntFromSigned()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsIntFromUnsigned()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue AsLongFromSigned()
			{
				throw new InvalidOperandException();
			}

			public virtual LongValue AsLongFromUnsigned()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue ToIntegerValue()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsByteFromSigned()
			{
				throw new InvalidOperandException();
			}

			public virtual IntegerValue AsByteFromUnsigned()
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand MultiplyOffset(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand DivideOffset(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand RemainderOffset(ArithmeticOperand operand)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand ShiftRight(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand UnsignedShiftRight(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual bool IsGreaterOrEqual(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual bool IsUnsignedGreaterOrEqual(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual bool IsGreater(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual bool IsUnsignedGreater(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual bool IsLessOrEqual(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual bool IsUnsignedLessOrEqual(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual bool IsLess(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}

			public virtual ArithmeticOperand BitwiseXor(ArithmeticOperand a)
			{
				throw new InvalidOperandException();
			}
		}

		internal class NullValue : ArithmeticOperand
		{
			public NullValue(object value)
			{
			}
		}

		private partial class IntegerValue : ArithmeticBase
		{
			public Int32Union Payload;
			public ConstantTypeCode Kind;

			public IntegerValue(int a)
			{
				Payload.Signed = a;
				Kind = ConstantTypeCode.Int32;
			}

			public IntegerValue(uint a)
			{
				Payload.Unsigned = a;
				Kind = ConstantTypeCode.UInt32;
			}

			public IntegerValue(int a, ConstantTypeCode b)
			{
				Payload.Signed = a;
				Kind = b;
			}

			public IntegerValue(uint a, ConstantTypeCode b)
			{
				Payload.Unsigned = a;
				Kind = b;
			}
		}

		private partial class LongValue : ArithmeticBase
		{
			public Int64Union Value;
			public ConstantTypeCode Kind;

			public LongValue(long a)
			{
				Value.Signed = a;
				Kind = ConstantTypeCode.Int64;
			}

			public LongValue(ulong a)
			{
				Value.Unsigned = a;
				Kind = ConstantTypeCode.UInt64;
			}

			public LongValue(long a, ConstantTypeCode b)
			{
				Value.Signed = a;
				Kind = b;
			}

			public LongValue(ulong a, ConstantTypeCode b)
			{
				Value.Unsigned = a;
				Kind = b;
			}
		}

		private partial class LessThanComparer : ArithmeticBase
		{
			public ArithmeticBase Inner;

			/// <summary>
			/// Inner is a LongValue in a 64-bit process and an IntegerValue in a 32-bit one, which
			/// is what the casts of Inner in the other LessThanComparer files expect.
			/// </summary>
			public LessThanComparer(long a)
			{
				if (IntPtr.Size == 8)
				{
					Inner = new LongValue(a, ConstantTypeCode.Int64);
				}
				else
				{
					Inner = new IntegerValue((int)a, ConstantTypeCode.Int32);
				}
			}

			public LessThanComparer(ulong a)
			{
				if (IntPtr.Size == 8)
				{
					Inner = new LongValue(a, ConstantTypeCode.UInt64);
				}
				else
				{
					Inner = new IntegerValue((uint)a, ConstantTypeCode.UInt32);
				}
			}
		}

		internal partial class IndexedReference : ReferenceValue
		{
			internal override void Store(ArithmeticOperand value)
			{
				throw new InvalidOperandException();
			}
		}
	}
}
