/*
 * Holds a 32-bit integer constant in the arithmetic model and gives it conversions and arithmetic.
 * The value is read through a payload that offers signed and unsigned views of the same bits.
 * Conversions either narrow with overflow checks or widen to long, double or native-size values.
 * Each binary operator first resolves a reference operand. Two integers are combined directly. A
 * pointer operand receives the operation with this value as its argument. Any other operand raises
 * InvalidOperandException.
 */
using System;

namespace Arithmetic
{
	internal partial class ArithmeticModel
	{
		private partial class IntegerValue : ArithmeticBase
		{
			/// <summary>
			/// Each To* member below forwards to a sized conversion method of the same class and
			/// adds no logic of its own.
			/// </summary>
			public override IntegerValue ToIntegerValue()
			{
				return ToInt16();
			}

			public override IntegerValue ToWideIntegerValue()
			{
				return ToInt32();
			}

			public override LongValue ToLongValue()
			{
				return ToInt64();
			}

			public override IntegerValue ToSmallIntegerValue()
			{
				return ToByte();
			}

			public override IntegerValue ToShortIntegerValue()
			{
				return ToUInt16();
			}

			public override IntegerValue ToUnsignedIntegerValue()
			{
				return ToUInt32();
			}

			public override LongValue ToUnsignedLongValue()
			{
				return ToUInt64();
			}

			public override IntegerValue AsSByteFromSigned()
			{
				// The checked cast throws OverflowException when the signed payload is outside
				// -128..127. The sbyte result is then widened back to int for storage.
				return new IntegerValue((int)checked((sbyte)Payload.Signed), ConstantTypeCode.SByte);
			}

			public override IntegerValue AsSByteFromUnsigned()
			{
				// The unsigned view is checked, so a payload of 200 throws even though it fits in
				// a byte, while 100 passes through unchanged.
				return new IntegerValue((int)checked((sbyte)Payload.Unsigned), ConstantTypeCode.SByte);
			}

			public override IntegerValue AsShortFromSigned()
			{
				return new IntegerValue((int)checked((short)Payload.Signed), ConstantTypeCode.Int16);
			}

			public override IntegerValue AsShortFromUnsigned()
			{
				return new IntegerValue((int)checked((short)Payload.Unsigned), ConstantTypeCode.Int16);
			}

			public override IntegerValue AsIntFromSigned()
			{
				// Needs no check because the signed view is already int range.
				return new IntegerValue(Payload.Signed, ConstantTypeCode.Int32);
			}

			public override IntegerValue AsIntFromUnsigned()
			{
				// Unsigned payloads at or above 0x80000000 do not fit in int, so the checked cast
				// throws for them.
				return new IntegerValue(checked((int)Payload.Unsigned), ConstantTypeCode.Int32);
			}

			public override LongValue AsLongFromSigned()
			{
				return new LongValue((long)Payload.Signed, ConstantTypeCode.Int64);
			}

			public override LongValue AsLongFromUnsigned()
			{
				// Every uint fits in long, so this widening needs no overflow check.
				return new LongValue((long)Payload.Unsigned, ConstantTypeCode.Int64);
			}

			public override IntegerValue AsByteFromSigned()
			{
				// Negative signed payloads and values above 255 throw here. For example, -1 fails
				// even though its bits are 0xFF.
				return new IntegerValue((int)checked((byte)Payload.Signed), ConstantTypeCode.Byte);
			}

			public override IntegerValue AsByteFromUnsigned()
			{
				return new IntegerValue((int)checked((byte)Payload.Unsigned), ConstantTypeCode.Byte);
			}

			public override IntegerValue AsUShortFromSigned()
			{
				return new IntegerValue((int)checked((ushort)Payload.Signed), ConstantTypeCode.UInt16);
			}

			public override IntegerValue AsUShortFromUnsigned()
			{
				return new IntegerValue((int)checked((ushort)Payload.Unsigned), ConstantTypeCode.UInt16);
			}

			public override IntegerValue AsUIntFromSigned()
			{
				// A negative signed payload throws, so -1 cannot become 0xFFFFFFFF through this
				// path.
				return new IntegerValue(checked((uint)Payload.Signed), ConstantTypeCode.UInt32);
			}

			public override IntegerValue AsUIntFromUnsigned()
			{
				return new IntegerValue(Payload.Unsigned, ConstantTypeCode.UInt32);
			}

			public override LongValue AsULongFromSigned()
			{
				// This is checked like the uint case above, so negative values throw instead of
				// sign-extending into large ulongs.
				return new LongValue(checked((ulong)Payload.Signed), ConstantTypeCode.UInt64);
			}

			public override LongValue AsULongFromUnsigned()
			{
				return new LongValue((ulong)Payload.Unsigned, ConstantTypeCode.UInt64);
			}

			public override DoubleValue AsFloatFromSigned()
			{
				// Float has a 24-bit mantissa, so large ints round. For example, 16777217 becomes
				// 16777216.
				return new DoubleValue((float)Payload.Signed);
			}

			public override DoubleValue AsDoubleFromSigned()
			{
				// Double represents every int and uint exactly, so the double conversions lose
				// nothing.
				return new DoubleValue((double)Payload.Signed);
			}

			public override DoubleValue AsDoubleFromUnsigned()
			{
				return new DoubleValue((double)Payload.Unsigned);
			}

			public override LessThanComparer AsNativeIntSigned()
			{
				// IntPtr.Size is 8 only in a 64-bit process. That 64-bit path takes the 64-bit
				// conversion, and the other path narrows to 32 bits and then widens to long.
				// Native-size results therefore match the pointer width of the running process.
				bool flag = IntPtr.Size == 8;
				LessThanComparer result;
				if (flag)
				{
					result = new LessThanComparer(ToLongValue().Value.Signed);
				}
				else
				{
					result = new LessThanComparer((long)ToWideIntegerValue().Payload.Signed);
				}
				return result;
			}

			public override LessThanComparer AsNativeIntUnsigned()
			{
				bool flag = IntPtr.Size == 8;
				LessThanComparer result;
				if (flag)
				{
					// The same pointer-width split as the method above, but taking the unsigned
					// view of each conversion.
					result = new LessThanComparer(ToUnsignedLongValue().Value.Unsigned);
				}
				else
				{
					result = new LessThanComparer((ulong)ToUnsignedIntegerValue().Payload.Unsigned);
				}
				return result;
			}

			public override LessThanComparer AsNativeIntSignedLong()
			{
				bool flag = IntPtr.Size == 8;
				LessThanComparer result;
				if (flag)
				{
					// Uses the As*FromSigned conversions rather than the To* forms, so the
					// conversion rules of those methods apply before widening.
					result = new LessThanComparer(AsLongFromSigned().Value.Signed);
				}
				else
				{
					result = new LessThanComparer((long)AsIntFromSigned().Payload.Signed);
				}
				return result;
			}

			public override LessThanComparer AsNativeIntUnsignedLong()
			{
				bool flag = IntPtr.Size == 8;
				LessThanComparer result;
				if (flag)
				{
					// AsULongFromSigned and AsUIntFromSigned are checked, so a negative value
					// throws on either pointer width instead of producing a large unsigned native
					// value.
					result = new LessThanComparer(AsULongFromSigned().Value.Unsigned);
				}
				else
				{
					result = new LessThanComparer((ulong)AsUIntFromSigned().Payload.Unsigned);
				}
				return result;
			}

			public override LessThanComparer AsNativeIntSignedAlt()
			{
				bool flag = IntPtr.Size == 8;
				LessThanComparer result;
				if (flag)
				{
					// The unsigned payload is widened to long without a sign flip. For example,
					// 0xFFFFFFFF becomes 4294967295 here, while the 32-bit path throws in
					// AsIntFromUnsigned.
					result = new LessThanComparer(AsLongFromUnsigned().Value.Signed);
				}
				else
				{
					result = new LessThanComparer((long)AsIntFromUnsigned().Payload.Signed);
				}
				return result;
			}

			public override LessThanComparer AsNativeIntUnsignedAlt()
			{
				bool flag = IntPtr.Size == 8;
				LessThanComparer result;
				if (flag)
				{
					// Both paths start from the unsigned view, and neither widening can overflow.
					result = new LessThanComparer(AsULongFromUnsigned().Value.Unsigned);
				}
				else
				{
					result = new LessThanComparer((ulong)AsUIntFromUnsigned().Payload.Unsigned);
				}
				return result;
			}

			public override ArithmeticOperand Negate()
			{
				ConstantTypeCode kind = this.Kind;
				// Only these kinds are negated through the signed view. In an unchecked context,
				// negating int.MinValue wraps back to int.MinValue.
				if (kind == ConstantTypeCode.SByte || kind == ConstantTypeCode.Int16 || kind == ConstantTypeCode.Int32 || kind == ConstantTypeCode.Boolean || kind == ConstantTypeCode.Enum)
				{
					return new IntegerValue(-this.Payload.Signed);
				}
				// The other kinds widen the unsigned bits to long, negate, then truncate to 32
				// bits. For example, 1 becomes -1 and 0xFFFFFFFF becomes -4294967295, which
				// truncates to 1.
				return new IntegerValue((int)(-(long)(ulong)this.Payload.Unsigned));
			}

			public override ArithmeticOperand Add(ArithmeticOperand a)
			{
				// A reference operand is replaced by its resolved value first, so the type tests
				// below see the underlying operand.
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					// In an unchecked context int overflow wraps, so int.MaxValue + 1 gives
					// int.MinValue.
					result = new IntegerValue(this.Payload.Signed + ((IntegerValue)a).Payload.Signed);
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					// Addition commutes, so the pointer can perform it with this integer passed as
					// its argument.
					result = ((LessThanComparer)a).Add(this);
				}
				return result;
			}

			public override ArithmeticOperand AddChecked(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					// The checked signed sum throws OverflowException instead of wrapping, for
					// example on int.MaxValue + 1.
					result = new IntegerValue(checked(this.Payload.Signed + ((IntegerValue)a).Payload.Signed));
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					result = ((LessThanComparer)a).AddChecked(this);
				}
				return result;
			}

			public override ArithmeticOperand AddUnsignedChecked(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					// Adds the unsigned views under a check, so 0xFFFFFFFF + 1 throws while the
					// signed checked add would accept -1 + 1.
					result = new IntegerValue(checked(this.Payload.Unsigned + ((IntegerValue)a).Payload.Unsigned));
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					result = ((LessThanComparer)a).AddUnsignedChecked(this);
				}
				return result;
			}

			public override ArithmeticOperand Subtract(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					result = new IntegerValue(this.Payload.Signed - ((IntegerValue)a).Payload.Signed);
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					// Handing the subtraction to the pointer swaps the operand order, so the
					// Reverse variant is used to keep this minus the pointer.
					result = ((LessThanComparer)a).SubtractReverse(this);
				}
				return result;
			}

			public override ArithmeticOperand SubtractChecked(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					result = new IntegerValue(checked(this.Payload.Signed - ((IntegerValue)a).Payload.Signed));
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					// Same operand swap as Subtract, using the checked reverse form.
					result = ((LessThanComparer)a).SubtractReverseChecked(this);
				}
				return result;
			}

			public override ArithmeticOperand SubtractUnsignedChecked(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					// The result must stay non-negative, so 0 - 1 throws OverflowException.
					result = new IntegerValue(checked(this.Payload.Unsigned - ((IntegerValue)a).Payload.Unsigned));
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					// Instead of delegating to the pointer, this value is turned into an unsigned
					// native-size value that keeps the left position, then subtracts the pointer.
					result = this.AsNativeIntUnsigned().SubtractUnsignedChecked(a);
				}
				return result;
			}

			public override ArithmeticOperand Multiply(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					// In an unchecked context the signed product keeps only the low 32 bits. For
					// example, 65536 * 65536 gives 0.
					result = new IntegerValue(this.Payload.Signed * ((IntegerValue)a).Payload.Signed);
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					result = ((LessThanComparer)a).Multiply(this);
				}
				return result;
			}

			public override ArithmeticOperand MultiplyChecked(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					result = new IntegerValue(checked(this.Payload.Signed * ((IntegerValue)a).Payload.Signed));
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					result = ((LessThanComparer)a).MultiplyChecked(this);
				}
				return result;
			}

			public override ArithmeticOperand MultiplyUnsignedChecked(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					result = new IntegerValue(checked(this.Payload.Unsigned * ((IntegerValue)a).Payload.Unsigned));
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					// The pointer handles the unsigned checked product through MultiplyOffset with
					// this integer as its argument.
					result = ((LessThanComparer)a).MultiplyOffset(this);
				}
				return result;
			}

			public override ArithmeticOperand Divide(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					// Integer division truncates toward zero, so -7 / 2 gives -3. A zero divisor
					// throws DivideByZeroException, and int.MinValue / -1 raises an overflow.
					result = new IntegerValue(this.Payload.Signed / ((IntegerValue)a).Payload.Signed);
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					// Division does not commute, so the reversed form keeps this integer as the
					// dividend.
					result = ((LessThanComparer)a).DivideReversed(this);
				}
				return result;
			}

			public override ArithmeticOperand DivideUnsigned(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					// Unsigned division reads both payloads as uint. For example, the bits of -1
					// divided by 2 give 2147483647 rather than 0.
					result = new IntegerValue(this.Payload.Unsigned / ((IntegerValue)a).Payload.Unsigned);
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					result = ((LessThanComparer)a).DivideOffsetReversed(this);
				}
				return result;
			}

			public override ArithmeticOperand Remainder(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					// The sign of the result follows the dividend, so -7 % 2 gives -1. A zero
					// divisor throws.
					result = new IntegerValue(this.Payload.Signed % ((IntegerValue)a).Payload.Signed);
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					result = ((LessThanComparer)a).RemainderReversed(this);
				}
				return result;
			}

			public override ArithmeticOperand RemainderUnsigned(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					// The unsigned views give different results for negative bit patterns. For
					// example, 0xFFFFFFFF % 10 gives 5.
					result = new IntegerValue(this.Payload.Unsigned % ((IntegerValue)a).Payload.Unsigned);
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					// The reversed remainder keeps this integer as the dividend when the other
					// operand is a pointer.
					result = ((LessThanComparer)a).RemainderOffsetReversed(this);
				}
				return result;
			}

			public override ArithmeticOperand BitwiseAnd(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					// Bitwise operations give the same bits under either view, so the signed view
					// is used. With a pointer operand the operation is delegated with this value
					// as the argument.
					result = new IntegerValue(this.Payload.Signed & ((IntegerValue)a).Payload.Signed);
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					result = ((LessThanComparer)a).And(this);
				}
				return result;
			}

			public override ArithmeticOperand BitwiseOr(ArithmeticOperand a)
			{
				bool flag = a.IsReference();
				if (flag)
				{
					a = a.Resolve();
				}
				bool flag2 = a.IsInteger();
				ArithmeticOperand result;
				if (flag2)
				{
					// Same delegation as BitwiseAnd, using the pointer's BitwiseOr.
					result = new IntegerValue(this.Payload.Signed | ((IntegerValue)a).Payload.Signed);
				}
				else
				{
					bool flag3 = !a.IsPointer();
					if (flag3)
					{
						throw new InvalidOperandException();
					}
					result = ((LessThanComparer)a).BitwiseOr(this);
				}
				return result;
			}

			public override ArithmeticOperand OnesComplement()
			{
				// Flips all 32 bits of the signed view, so 0 becomes -1 and 5 becomes -6.
				return new IntegerValue(~this.Payload.Signed);
			}
		}
	}
}
