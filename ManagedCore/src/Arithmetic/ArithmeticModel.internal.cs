/*
 * Implements binary arithmetic and bitwise operations for a pointer-sized value nested in
 * ArithmeticModel, each returning a new LessThanComparer that holds the result. Every method first
 * resolves a reference operand. It then accepts only an integer operand or a pointer operand and
 * throws InvalidOperandException for anything else. IntPtr.Size picks the path: a 64-bit process
 * reads this value through AsPointer64, and a 32-bit process reads it through ToInt32 and widens
 * the 32-bit result afterwards. Plain methods use the signed views and the Offset variants the
 * unsigned ones, while the Reversed variants, like Subtract, make the argument the left-hand side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;

namespace Arithmetic
{
	internal partial class ArithmeticModel
	{
		private partial class LessThanComparer : ArithmeticModel.ArithmeticBase
		{
			/// <summary>
			/// Computes the argument minus this value in unsigned checked arithmetic, so a result
			/// below zero throws OverflowException; for example, an argument of 5 and this value 7
			/// throws rather than wrapping to a huge number.
			/// </summary>
			public ArithmeticModel.ArithmeticOperand Subtract(ArithmeticModel.ArithmeticOperand operand)
			{
				// Resolving first lets a reference to an integer or pointer take the same branches
				// as the value itself, since the kind tests below see only the resolved operand.
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					// IntPtr.Size is 8 in a 64-bit process, so this value is read at full width
					// there; a 32-bit process uses only the 32-bit views.
					if (System.IntPtr.Size == 8)
					{
						// The integer operand contributes only its 32-bit unsigned payload,
						// widened to ulong before the subtraction, while this value uses all 64
						// bits.
						return new ArithmeticModel.LessThanComparer(checked(((ArithmeticModel.IntegerValue)operand).Payload.UInt32Value - this.AsPointer64().Value.UInt64Value));
					}
					// Both sides are uint here, so the checked subtraction runs in 32 bits and the
					// result is widened to long only afterwards.
					return new ArithmeticModel.LessThanComparer((long)checked(((ArithmeticModel.IntegerValue)operand).Payload.UInt32Value - this.ToInt32().Payload.UInt32Value));
				}
				else
				{
					// The pointer operand is cast to LessThanComparer so its own AsPointer64 and
					// ToInt32 views can be read.
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(checked(((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.UInt64Value - this.AsPointer64().Value.UInt64Value));
						}
						// The difference is cast to ulong here, whereas the integer branch casts
						// the same kind of uint result to long.
						return new ArithmeticModel.LessThanComparer((ulong)checked(((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.UInt32Value - this.ToInt32().Payload.UInt32Value));
					}
					// Any resolved operand that is neither integer nor pointer ends here, and no
					// result object is built.
					throw new ArithmeticModel.InvalidOperandException();
				}
			}

			/// <summary>
			/// Signed multiplication outside a checked block, so under default compiler settings an
			/// overflow wraps instead of throwing; MultiplyChecked is the variant that throws.
			/// </summary>
			public override ArithmeticModel.ArithmeticOperand Multiply(ArithmeticModel.ArithmeticOperand operand)
			{
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					if (System.IntPtr.Size == 8)
					{
						return new ArithmeticModel.LessThanComparer(this.AsPointer64().Value.Int64Value * ((ArithmeticModel.IntegerValue)operand).ToInt64().Value.Int64Value);
					}
					// The product is formed in 32-bit int before the cast, so it wraps at 32 bits:
					// 65536 times 65536 gives 0, not 4294967296.
					return new ArithmeticModel.LessThanComparer((long)(this.ToInt32().Payload.Int32Value * ((ArithmeticModel.IntegerValue)operand).Payload.Int32Value));
				}
				else
				{
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(this.AsPointer64().Value.Int64Value * ((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.Int64Value);
						}
						return new ArithmeticModel.LessThanComparer((long)(this.ToInt32().Payload.Int32Value * ((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.Int32Value));
					}
					throw new ArithmeticModel.InvalidOperandException();
				}
			}

			/// <summary>
			/// Same operand handling as Multiply but inside checked, so any product outside the
			/// signed range of the path's width throws OverflowException.
			/// </summary>
			public override ArithmeticModel.ArithmeticOperand MultiplyChecked(ArithmeticModel.ArithmeticOperand operand)
			{
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					if (System.IntPtr.Size == 8)
					{
						return new ArithmeticModel.LessThanComparer(checked(this.AsPointer64().Value.Int64Value * ((ArithmeticModel.IntegerValue)operand).ToInt64().Value.Int64Value));
					}
					// In a 32-bit process the limit is the int range, so 65536 times 65536 throws
					// here even though that product would fit in the long result.
					return new ArithmeticModel.LessThanComparer((long)checked(this.ToInt32().Payload.Int32Value * ((ArithmeticModel.IntegerValue)operand).Payload.Int32Value));
				}
				else
				{
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(checked(this.AsPointer64().Value.Int64Value * ((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.Int64Value));
						}
						return new ArithmeticModel.LessThanComparer((long)checked(this.ToInt32().Payload.Int32Value * ((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.Int32Value));
					}
					throw new ArithmeticModel.InvalidOperandException();
				}
			}

			/// <summary>
			/// Unsigned checked multiplication: a negative signed pattern counts as a large
			/// unsigned number, and a product past the unsigned range throws OverflowException.
			/// </summary>
			public override ArithmeticModel.ArithmeticOperand MultiplyOffset(ArithmeticModel.ArithmeticOperand operand)
			{
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					if (System.IntPtr.Size == 8)
					{
						// Unlike DivideOffset and RemainderOffset, the integer operand is read
						// from its 32-bit unsigned payload and widened, not through ToInt64.
						return new ArithmeticModel.LessThanComparer(checked(this.AsPointer64().Value.UInt64Value * ((ArithmeticModel.IntegerValue)operand).Payload.UInt32Value));
					}
					return new ArithmeticModel.LessThanComparer((long)checked(this.ToInt32().Payload.UInt32Value * ((ArithmeticModel.IntegerValue)operand).Payload.UInt32Value));
				}
				else
				{
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(checked(this.AsPointer64().Value.UInt64Value * ((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.UInt64Value));
						}
						return new ArithmeticModel.LessThanComparer((ulong)checked(this.ToInt32().Payload.UInt32Value * ((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.UInt32Value));
					}
					throw new ArithmeticModel.InvalidOperandException();
				}
			}

			/// <summary>
			/// Signed division truncating toward zero, so -7 divided by 2 gives -3; a zero divisor
			/// throws DivideByZeroException on both the 64-bit and the 32-bit path.
			/// </summary>
			public override ArithmeticModel.ArithmeticOperand Divide(ArithmeticModel.ArithmeticOperand operand)
			{
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					if (System.IntPtr.Size == 8)
					{
						return new ArithmeticModel.LessThanComparer(this.AsPointer64().Value.Int64Value / ((ArithmeticModel.IntegerValue)operand).ToInt64().Value.Int64Value);
					}
					// On a 32-bit process the division happens in int and only the quotient is
					// widened to long.
					return new ArithmeticModel.LessThanComparer((long)(this.ToInt32().Payload.Int32Value / ((ArithmeticModel.IntegerValue)operand).Payload.Int32Value));
				}
				else
				{
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(this.AsPointer64().Value.Int64Value / ((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.Int64Value);
						}
						return new ArithmeticModel.LessThanComparer((long)(this.ToInt32().Payload.Int32Value / ((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.Int32Value));
					}
					throw new ArithmeticModel.InvalidOperandException();
				}
			}

			/// <summary>
			/// Mirror of Divide with the argument as dividend and this value as divisor, so a zero
			/// in this value is what throws DivideByZeroException; it is declared without override.
			/// </summary>
			public ArithmeticModel.ArithmeticOperand DivideReversed(ArithmeticModel.ArithmeticOperand operand)
			{
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					if (System.IntPtr.Size == 8)
					{
						return new ArithmeticModel.LessThanComparer(((ArithmeticModel.IntegerValue)operand).ToInt64().Value.Int64Value / this.AsPointer64().Value.Int64Value);
					}
					return new ArithmeticModel.LessThanComparer((long)(((ArithmeticModel.IntegerValue)operand).Payload.Int32Value / this.ToInt32().Payload.Int32Value));
				}
				else
				{
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.Int64Value / this.AsPointer64().Value.Int64Value);
						}
						return new ArithmeticModel.LessThanComparer((long)(((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.Int32Value / this.ToInt32().Payload.Int32Value));
					}
					throw new ArithmeticModel.InvalidOperandException();
				}
			}

			/// <summary>
			/// Unsigned division of the bit patterns: on a 32-bit process a this value of
			/// 0xFFFFFFFF divided by 2 gives 2147483647, where Divide reads it as -1 and gives 0.
			/// </summary>
			public override ArithmeticModel.ArithmeticOperand DivideOffset(ArithmeticModel.ArithmeticOperand operand)
			{
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					if (System.IntPtr.Size == 8)
					{
						// The integer operand is converted with ToInt64 and then viewed as UInt64,
						// so its 64-bit form serves as an unsigned divisor.
						return new ArithmeticModel.LessThanComparer(this.AsPointer64().Value.UInt64Value / ((ArithmeticModel.IntegerValue)operand).ToInt64().Value.UInt64Value);
					}
					return new ArithmeticModel.LessThanComparer((long)(this.ToInt32().Payload.UInt32Value / ((ArithmeticModel.IntegerValue)operand).Payload.UInt32Value));
				}
				else
				{
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(this.AsPointer64().Value.UInt64Value / ((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.UInt64Value);
						}
						// The 32-bit unsigned quotient widens to ulong without sign extension.
						return new ArithmeticModel.LessThanComparer((ulong)(this.ToInt32().Payload.UInt32Value / ((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.UInt32Value));
					}
					throw new ArithmeticModel.InvalidOperandException();
				}
			}

			/// <summary>
			/// Unsigned mirror of DivideOffset: the argument is the dividend and this value the
			/// divisor, so a zero in this value throws DivideByZeroException.
			/// </summary>
			public ArithmeticModel.ArithmeticOperand DivideOffsetReversed(ArithmeticModel.ArithmeticOperand operand)
			{
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					if (System.IntPtr.Size == 8)
					{
						return new ArithmeticModel.LessThanComparer(((ArithmeticModel.IntegerValue)operand).ToInt64().Value.UInt64Value / this.AsPointer64().Value.UInt64Value);
					}
					return new ArithmeticModel.LessThanComparer((long)(((ArithmeticModel.IntegerValue)operand).Payload.UInt32Value / this.ToInt32().Payload.UInt32Value));
				}
				else
				{
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.UInt64Value / this.AsPointer64().Value.UInt64Value);
						}
						return new ArithmeticModel.LessThanComparer((ulong)(((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.UInt32Value / this.ToInt32().Payload.UInt32Value));
					}
					throw new ArithmeticModel.InvalidOperandException();
				}
			}

			/// <summary>
			/// Signed remainder whose sign follows the dividend: -7 remainder 2 gives -1, and 7
			/// remainder -2 gives 1; a zero divisor throws DivideByZeroException.
			/// </summary>
			public override ArithmeticModel.ArithmeticOperand Remainder(ArithmeticModel.ArithmeticOperand operand)
			{
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					if (System.IntPtr.Size == 8)
					{
						return new ArithmeticModel.LessThanComparer(this.AsPointer64().Value.Int64Value % ((ArithmeticModel.IntegerValue)operand).ToInt64().Value.Int64Value);
					}
					return new ArithmeticModel.LessThanComparer((long)(this.ToInt32().Payload.Int32Value % ((ArithmeticModel.IntegerValue)operand).Payload.Int32Value));
				}
				else
				{
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(this.AsPointer64().Value.Int64Value % ((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.Int64Value);
						}
						return new ArithmeticModel.LessThanComparer((long)(this.ToInt32().Payload.Int32Value % ((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.Int32Value));
					}
					throw new ArithmeticModel.InvalidOperandException();
				}
			}

			/// <summary>
			/// Reverse of Remainder, taking the argument remainder this value; with an argument of
			/// 10 and this value 3 the result is 1.
			/// </summary>
			public ArithmeticModel.ArithmeticOperand RemainderReversed(ArithmeticModel.ArithmeticOperand operand)
			{
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					if (System.IntPtr.Size == 8)
					{
						return new ArithmeticModel.LessThanComparer(((ArithmeticModel.IntegerValue)operand).ToInt64().Value.Int64Value % this.AsPointer64().Value.Int64Value);
					}
					return new ArithmeticModel.LessThanComparer((long)(((ArithmeticModel.IntegerValue)operand).Payload.Int32Value % this.ToInt32().Payload.Int32Value));
				}
				else
				{
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.Int64Value % this.AsPointer64().Value.Int64Value);
						}
						return new ArithmeticModel.LessThanComparer((long)(((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.Int32Value % this.ToInt32().Payload.Int32Value));
					}
					throw new ArithmeticModel.InvalidOperandException();
				}
			}

			/// <summary>
			/// Unsigned remainder: on a 32-bit process a this value of 0xFFFFFFFF remainder 10
			/// gives 5, while Remainder reads it as -1 and gives -1.
			/// </summary>
			public override ArithmeticModel.ArithmeticOperand RemainderOffset(ArithmeticModel.ArithmeticOperand operand)
			{
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					if (System.IntPtr.Size == 8)
					{
						return new ArithmeticModel.LessThanComparer(this.AsPointer64().Value.UInt64Value % ((ArithmeticModel.IntegerValue)operand).ToInt64().Value.UInt64Value);
					}
					return new ArithmeticModel.LessThanComparer((long)(this.ToInt32().Payload.UInt32Value % ((ArithmeticModel.IntegerValue)operand).Payload.UInt32Value));
				}
				else
				{
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(this.AsPointer64().Value.UInt64Value % ((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.UInt64Value);
						}
						return new ArithmeticModel.LessThanComparer((ulong)(this.ToInt32().Payload.UInt32Value % ((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.UInt32Value));
					}
					throw new ArithmeticModel.InvalidOperandException();
				}
			}

			/// <summary>
			/// Unsigned remainder with swapped operands, so the argument is the dividend and this
			/// value must be nonzero.
			/// </summary>
			public ArithmeticModel.ArithmeticOperand RemainderOffsetReversed(ArithmeticModel.ArithmeticOperand operand)
			{
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					if (System.IntPtr.Size == 8)
					{
						return new ArithmeticModel.LessThanComparer(((ArithmeticModel.IntegerValue)operand).ToInt64().Value.UInt64Value % this.AsPointer64().Value.UInt64Value);
					}
					return new ArithmeticModel.LessThanComparer((long)(((ArithmeticModel.IntegerValue)operand).Payload.UInt32Value % this.ToInt32().Payload.UInt32Value));
				}
				else
				{
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.UInt64Value % this.AsPointer64().Value.UInt64Value);
						}
						return new ArithmeticModel.LessThanComparer((ulong)(((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.UInt32Value % this.ToInt32().Payload.UInt32Value));
					}
					throw new ArithmeticModel.InvalidOperandException();
				}
			}

			/// <summary>
			/// Bitwise AND over the signed views; the resulting bits match an unsigned AND, and
			/// only the widening of the 32-bit result depends on the signed type.
			/// </summary>
			public override ArithmeticModel.ArithmeticOperand And(ArithmeticModel.ArithmeticOperand operand)
			{
				if (operand.IsReference())
				{
					operand = operand.Resolve();
				}
				if (operand.IsInteger())
				{
					if (System.IntPtr.Size == 8)
					{
						return new ArithmeticModel.LessThanComparer(this.AsPointer64().Value.Int64Value & ((ArithmeticModel.IntegerValue)operand).ToInt64().Value.Int64Value);
					}
					// The int result is sign-extended into long, so 0x80000000 AND 0xFFFFFFFF
					// yields -2147483648 rather than 2147483648.
					return new ArithmeticModel.LessThanComparer((long)(this.ToInt32().Payload.Int32Value & ((ArithmeticModel.IntegerValue)operand).Payload.Int32Value));
				}
				else
				{
					if (operand.IsPointer())
					{
						if (System.IntPtr.Size == 8)
						{
							return new ArithmeticModel.LessThanComparer(this.AsPointer64().Value.Int64Value & ((ArithmeticModel.LessThanComparer)operand).AsPointer64().Value.Int64Value);
						}
						return new ArithmeticModel.LessThanComparer((long)(this.ToInt32().Payload.Int32Value & ((ArithmeticModel.LessThanComparer)operand).ToInt32().Payload.Int32Value));
					}
					// Operand kinds other than integer and pointer are rejected here, as in every
					// other method of this class.
					throw new ArithmeticModel.InvalidOperandException();
				}
			}
		}
	}
}
