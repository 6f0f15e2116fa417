/*
 * Gives the 64-bit integer operand its type conversions and its arithmetic and bitwise operators.
 * Conversions read the held number through a signed or unsigned view and wrap the result in a new
 * IntegerValue, LongValue, DoubleValue or LessThanComparer. Most narrowing conversions use checked
 * casts, so an out-of-range value raises OverflowException instead of being truncated. Each binary
 * operator first replaces a reference operand with what Resolve returns, then requires a long
 * operand; ShiftLeft also accepts an integer count. The pointer-sized conversions choose their
 * path from IntPtr.Size at run time.
 */
using System;

namespace Arithmetic
{
	internal partial class ArithmeticModel
	{
		private partial class LongValue : ArithmeticBase
		{
			/// <summary>
			/// Reads only the unsigned 32-bit view and uses no checked cast, so no range test is
			/// made here, unlike ToUInt32Literal and ToUInt32Value below.
			/// </summary>
			public override IntegerValue ToUInt32Constant()
			{
				return new IntegerValue(this.Value.UnsignedInt, ConstantTypeCode.UInt32);
			}

			public override LongValue ToInt64Value()
			{
				return new LongValue(this.Value.SignedLong, ConstantTypeCode.Int64);
			}

			public override LongValue ToUInt64Value()
			{
				return new LongValue(this.Value.UnsignedLong, ConstantTypeCode.UInt64);
			}

			public override IntegerValue AsSByteConstant()
			{
				return this.ToSByte();
			}

			public override IntegerValue AsByteConstant()
			{
				return this.ToInt16();
			}

			public override IntegerValue AsInt16Constant()
			{
				return this.ToInt32();
			}

			public override LongValue AsInt64Value()
			{
				return this.ToInt64Value();
			}

			public override IntegerValue AsUInt16Constant()
			{
				return this.ToByte();
			}

			public override IntegerValue AsInt32Constant()
			{
				return this.ToUInt16();
			}

			public override IntegerValue AsUInt32Constant()
			{
				return this.ToUInt32Constant();
			}

			public override LongValue AsUInt64Value()
			{
				return this.ToUInt64Value();
			}

			/// <summary>
			/// Signed source with a checked cast: 100 becomes SByte 100, while 200 or -129 throws
			/// OverflowException.
			/// </summary>
			public override IntegerValue ToSByteConstant()
			{
				return new IntegerValue(checked((sbyte)this.Value.SignedLong), ConstantTypeCode.SByte);
			}

			/// <summary>
			/// Same target as ToSByteConstant but starts from the unsigned view, so only 0 through
			/// 127 pass and anything larger throws OverflowException.
			/// </summary>
			public override IntegerValue ToSByteValue()
			{
				return new IntegerValue(checked((sbyte)this.Value.UnsignedLong), ConstantTypeCode.SByte);
			}

			public override IntegerValue ToInt16Constant()
			{
				return new IntegerValue(checked((short)this.Value.SignedLong), ConstantTypeCode.Int16);
			}

			public override IntegerValue ToInt16Value()
			{
				return new IntegerValue(checked((short)this.Value.UnsignedLong), ConstantTypeCode.Int16);
			}

			public override IntegerValue ToInt32Constant()
			{
				return new IntegerValue(checked((int)this.Value.SignedLong), ConstantTypeCode.Int32);
			}

			public override IntegerValue ToInt32Value()
			{
				return new IntegerValue(checked((int)this.Value.UnsignedLong), ConstantTypeCode.Int32);
			}

			public override LongValue ToInt64Literal()
			{
				return new LongValue(this.Value.SignedLong, ConstantTypeCode.Int64);
			}

			/// <summary>
			/// Unsigned view to signed Int64: values up to long.MaxValue pass unchanged, and larger
			/// ones throw OverflowException rather than turning negative.
			/// </summary>
			public override LongValue ToInt64FromLong()
			{
				return new LongValue(checked((long)this.Value.UnsignedLong), ConstantTypeCode.Int64);
			}

			public override IntegerValue ToByteConstant()
			{
				return new IntegerValue(checked((byte)this.Value.SignedLong), ConstantTypeCode.Byte);
			}

			public override IntegerValue ToByteValue()
			{
				return new IntegerValue(checked((byte)this.Value.UnsignedLong), ConstantTypeCode.Byte);
			}

			public override IntegerValue ToUInt16Constant()
			{
				return new IntegerValue(checked((ushort)this.Value.SignedLong), ConstantTypeCode.UInt16);
			}

			public override IntegerValue ToUInt16Value()
			{
				return new IntegerValue(checked((ushort)this.Value.UnsignedLong), ConstantTypeCode.UInt16);
			}

			public override IntegerValue ToUInt32Literal()
			{
				return new IntegerValue(checked((uint)this.Value.SignedLong), ConstantTypeCode.UInt32);
			}

			public override IntegerValue ToUInt32Value()
			{
				return new IntegerValue(checked((uint)this.Value.UnsignedLong), ConstantTypeCode.UInt32);
			}

			/// <summary>
			/// Signed source to UInt64 under checked, so any negative value, for example -1, throws
			/// OverflowException.
			/// </summary>
			public override LongValue ToUInt64Constant()
			{
				return new LongValue(checked((ulong)this.Value.SignedLong), ConstantTypeCode.UInt64);
			}

			public override LongValue ToUInt64Literal()
			{
				return new LongValue(this.Value.UnsignedLong, ConstantTypeCode.UInt64);
			}

			/// <summary>
			/// A float has a 24-bit significand, so large longs round: 16777217 becomes 16777216.
			/// </summary>
			public override DoubleValue ToSingleConstant()
			{
				return new DoubleValue((float)this.Value.SignedLong);
			}

			public override DoubleValue ToDoubleConstant()
			{
				return new DoubleValue((double)this.Value.SignedLong);
			}

			/// <summary>
			/// Converts from the unsigned view, so the double is never negative; values above 2^53
			/// may round.
			/// </summary>
			public override DoubleValue ToDoubleValue()
			{
				return new DoubleValue((double)this.Value.UnsignedLong);
			}

			/// <summary>
			/// On a 64-bit process (IntPtr.Size of 8) the full signed value is kept; otherwise the
			/// 32-bit result of another conversion is widened back to long.
			/// </summary>
			public override LessThanComparer ToIntPtrConstant()
			{
				if (IntPtr.Size == 8)
				{
					return new LessThanComparer(this.AsInt64Value().Value.SignedLong);
				}
				return new LessThanComparer((long)this.AsInt16Constant().Payload.SignedInt);
			}

			/// <summary>
			/// The 32-bit branch widens an unchecked UInt32 read, so it makes no range test of its
			/// own.
			/// </summary>
			public override LessThanComparer ToUIntPtrConstant()
			{
				if (IntPtr.Size == 8)
				{
					return new LessThanComparer(this.AsUInt64Value().Value.UnsignedLong);
				}
				return new LessThanComparer((ulong)this.AsUInt32Constant().Payload.UnsignedInt);
			}

			public override LessThanComparer ToIntPtrLiteral()
			{
				if (IntPtr.Size == 8)
				{
					return new LessThanComparer(this.ToInt64Literal().Value.SignedLong);
				}
				return new LessThanComparer((long)this.ToInt32Constant().Payload.SignedInt);
			}

			/// <summary>
			/// The 64-bit branch goes through ToUInt64Constant, so a negative value throws
			/// OverflowException; the 32-bit branch goes through the checked ToUInt32Literal, which
			/// also rejects negatives and values above uint.MaxValue.
			/// </summary>
			public override LessThanComparer ToUIntPtrLiteral()
			{
				if (IntPtr.Size == 8)
				{
					return new LessThanComparer(this.ToUInt64Constant().Value.UnsignedLong);
				}
				return new LessThanComparer((ulong)this.ToUInt32Literal().Payload.UnsignedInt);
			}

			/// <summary>
			/// Both branches start from the unsigned view with checked casts: on 64-bit anything
			/// above long.MaxValue throws, and on 32-bit anything above int.MaxValue throws.
			/// </summary>
			public override LessThanComparer ToIntPtrValue()
			{
				if (IntPtr.Size == 8)
				{
					return new LessThanComparer(this.ToInt64FromLong().Value.SignedLong);
				}
				return new LessThanComparer((long)this.ToInt32Value().Payload.SignedInt);
			}

			public override LessThanComparer ToUIntPtrValue()
			{
				if (IntPtr.Size == 8)
				{
					return new LessThanComparer(this.Value.UnsignedLong);
				}
				// The checked uint cast rejects anything above uint.MaxValue before it is widened
				// to ulong, so a 32-bit process never gets a pointer-sized value that does not
				// fit.
				return new LessThanComparer((ulong)checked((uint)this.Value.UnsignedLong));
			}

			public override ArithmeticOperand Negate()
			{
				return new LongValue(-this.Value.SignedLong);
			}

			/// <summary>
			/// There is no checked block here, so in the default unchecked context long.MaxValue
			/// plus 1 wraps to long.MinValue.
			/// </summary>
			public override ArithmeticOperand Add(ArithmeticOperand a)
			{
				// Resolve must run before the type test, so a reference that stands for a long is
				// accepted; without it the IsLong test would fail and the call would throw.
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					return new LongValue(this.Value.SignedLong + ((LongValue)a).Value.SignedLong);
				}
				// Any operand that is still not a long after resolving is rejected here, so both
				// sides must already be 64-bit.
				throw new InvalidOperandException();
			}

			/// <summary>
			/// Same as Add but inside checked, so long.MaxValue plus 1 throws OverflowException
			/// instead of wrapping.
			/// </summary>
			public override ArithmeticOperand AddChecked(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					return new LongValue(checked(this.Value.SignedLong + ((LongValue)a).Value.SignedLong));
				}
				throw new InvalidOperandException();
			}

			/// <summary>
			/// Uses the unsigned views under checked: the sum must fit in ulong, so ulong.MaxValue
			/// plus 1 throws OverflowException.
			/// </summary>
			public override ArithmeticOperand AddChecked64(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					return new LongValue(checked(this.Value.UnsignedLong + ((LongValue)a).Value.UnsignedLong));
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand Subtract(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					return new LongValue(this.Value.SignedLong - ((LongValue)a).Value.SignedLong);
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand SubtractChecked(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					return new LongValue(checked(this.Value.SignedLong - ((LongValue)a).Value.SignedLong));
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand SubtractChecked64(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					// Unsigned checked subtraction throws OverflowException whenever the right
					// operand is larger, for example 3 minus 5.
					return new LongValue(checked(this.Value.UnsignedLong - ((LongValue)a).Value.UnsignedLong));
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand Multiply(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					return new LongValue(this.Value.SignedLong * ((LongValue)a).Value.SignedLong);
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand MultiplyChecked(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					return new LongValue(checked(this.Value.SignedLong * ((LongValue)a).Value.SignedLong));
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand MultiplyChecked64(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					// Overflow is judged on the unsigned product: 2^32 times 2^32 throws
					// OverflowException.
					return new LongValue(checked(this.Value.UnsignedLong * ((LongValue)a).Value.UnsignedLong));
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand Divide(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					// Signed division truncates toward zero, so -7 divided by 2 gives -3; a zero
					// divisor throws DivideByZeroException.
					return new LongValue(this.Value.SignedLong / ((LongValue)a).Value.SignedLong);
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand Divide64(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					// Unsigned division on the unsigned views; a zero divisor throws
					// DivideByZeroException.
					return new LongValue(this.Value.UnsignedLong / ((LongValue)a).Value.UnsignedLong);
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand Remainder(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					// The remainder takes the sign of the dividend: -7 % 2 is -1 and 7 % -2 is 1.
					return new LongValue(this.Value.SignedLong % ((LongValue)a).Value.SignedLong);
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand Remainder64(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					// Unsigned remainder; a zero divisor throws DivideByZeroException.
					return new LongValue(this.Value.UnsignedLong % ((LongValue)a).Value.UnsignedLong);
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand And(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					return new LongValue(this.Value.SignedLong & ((LongValue)a).Value.SignedLong);
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand Or(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					return new LongValue(this.Value.SignedLong | ((LongValue)a).Value.SignedLong);
				}
				throw new InvalidOperandException();
			}

			/// <summary>
			/// The bitwise complement needs no operand: ~0 is -1 and ~5 is -6.
			/// </summary>
			public override ArithmeticOperand Not()
			{
				return new LongValue(~this.Value.SignedLong);
			}

			public override ArithmeticOperand Xor(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					return new LongValue(this.Value.SignedLong ^ ((LongValue)a).Value.SignedLong);
				}
				throw new InvalidOperandException();
			}

			public override ArithmeticOperand ShiftLeft(ArithmeticOperand a)
			{
				if (a.IsReference())
				{
					a = a.Resolve();
				}
				if (a.IsLong())
				{
					// A long operand supplies its shift count through its signed 32-bit view, and
					// C# uses only the low six bits of the count for a long, so a count of 65
					// shifts by 1.
					return new LongValue(this.Value.SignedLong << ((LongValue)a).Value.SignedInt);
				}
				// Unlike the other operators, ShiftLeft also accepts an integer operand as the
				// count and converts it with ToInt32 before shifting.
				if (a.IsInteger())
				{
					return new LongValue(this.Value.SignedLong << ((ArithmeticBase)a).ToInt32().Payload.SignedInt);
				}
				// Operands that are neither long nor integer after resolving are rejected.
				throw new InvalidOperandException();
			}
		}
	}
}
