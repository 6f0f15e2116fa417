/*
 * Implements a native-sized integer operand whose width follows the running process, taking the
 * 64-bit path when IntPtr.Size is 8 and the 32-bit path otherwise. Bitwise and shift operators
 * accept a second operand that is either an integer value or another native value of this type.
 * Each result is wrapped in a new instance, so operands are never changed in place. Comparisons
 * come in signed and unsigned forms that read the same bits as Int64/UInt64 or Int32/UInt32.
 * Reference operands are normalized first, and unsupported operand kinds throw
 * InvalidOperandException.
 */
using System;

namespace Arithmetic
{
    internal partial class ArithmeticModel
    {
        #region Nested type: LessThanComparer

        private partial class LessThanComparer : ArithmeticBase
        {
            /// <summary>
            /// ORs this value with a, using this value as the left operand. The IsInteger and
            /// IsNativeInteger tests decide which type a is cast to, so each cast through object
            /// should only fail if those tests and the runtime type of a disagree.
            /// </summary>
            public override ArithmeticOperand BitwiseOr(ArithmeticOperand a)
            {
                // A reference operand is replaced by whatever its Normalize returns, so the kind
                // tests below look at that result and not at the reference wrapper.
                if (a.IsReference())
                    a = a.Normalize();
                if (a.IsInteger())
                {
                    // IntPtr.Size is fixed for the life of the process, so every call in one run
                    // takes the same branch and the result always has the process's native width.
                    if (IntPtr.Size == 8)
                        return
                            new LessThanComparer(
                                (AsPointer64().Value.Int64
                                    | ((IntegerValue) (object) a).AsPointer64().Value.Int64));
                    // On a 32-bit process this value is narrowed with ToInt32, while the integer
                    // operand gives its 32-bit Payload directly.
                    return
                        new LessThanComparer((ToInt32().Payload.Int32 |
                                                      ((IntegerValue) (object) a).Payload.Int32));
                }
                // A second native operand is narrowed the same way as this one, so both sides of
                // the OR have the same width in either branch.
                if (a.IsNativeInteger())
                {
                    if (IntPtr.Size == 8)
                        return new LessThanComparer((AsPointer64().Value.Int64
                                                              |
                                                              ((LessThanComparer) (object) a)
                                                              .AsPointer64().Value.Int64));
                    return new LessThanComparer((ToInt32().Payload.Int32
                                                          |
                                                          ((LessThanComparer) (object) a).ToInt32()
                                                          .Payload.Int32));
                }
                // Any other kind of operand, including a reference whose normalized form is
                // neither integer nor native integer, is rejected here instead of being converted.
                throw new InvalidOperandException();
            }

            /// <summary>
            /// Flips every bit at the native width. For example, ~5 gives -6 on both paths, but the
            /// stored bit pattern is 64 bits wide on a 64-bit process and 32 bits wide otherwise.
            /// </summary>
            public override ArithmeticOperand OnesComplement()
            {
                if (IntPtr.Size == 8)
                    return new LessThanComparer(~AsPointer64().Value.Int64);
                return new LessThanComparer(~ToInt32().Payload.Int32);
            }

            #region Binary operators

            /// <summary>
            /// Follows the same dispatch as BitwiseOr but applies exclusive OR. For example, 6 ^ 3
            /// gives 5, and x ^ x gives 0 for any x.
            /// </summary>
            public override ArithmeticOperand BitwiseXor(ArithmeticOperand a)
            {
                if (a.IsReference())
                    a = a.Normalize();
                if (a.IsInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            new LessThanComparer(
                                (AsPointer64().Value.Int64
                                    ^ ((IntegerValue) (object) a).AsPointer64().Value.Int64));
                    return
                        new LessThanComparer(
                            (ToInt32().Payload.Int32 ^ ((IntegerValue) (object) a).Payload.Int32));
                }
                if (a.IsNativeInteger())
                {
                    if (IntPtr.Size == 8)
                        return new LessThanComparer((AsPointer64().Value.Int64
                                                              ^
                                                              ((LessThanComparer) (object) a)
                                                              .AsPointer64().Value.Int64));
                    return new LessThanComparer((ToInt32().Payload.Int32
                                                          ^
                                                          ((LessThanComparer) (object) a).ToInt32()
                                                          .Payload.Int32));
                }
                throw new InvalidOperandException();
            }

            /// <summary>
            /// Shifts this value left by a count taken from a. C# masks the count to its low 6 bits
            /// for a 64-bit left side and its low 5 bits for a 32-bit one, so on a 32-bit process 1
            /// &lt;&lt; 33 gives 2, not 0.
            /// </summary>
            public override ArithmeticOperand ShiftLeft(ArithmeticOperand a)
            {
                if (a.IsReference())
                    a = a.Normalize();
                if (a.IsInteger())
                {
                    // An integer count is always read as its 32-bit Payload, even on the 64-bit
                    // path, because C# shift counts are int.
                    if (IntPtr.Size == 8)
                        return
                            new LessThanComparer(
                                (AsPointer64().Value.Int64
                                    << ((IntegerValue) (object) a).Payload.Int32));
                    return
                        new LessThanComparer(
                            (ToInt32().Payload.Int32
                                << ((IntegerValue) (object) a).Payload.Int32));
                }
                if (a.IsNativeInteger())
                {
                    // A native count contributes only its low 32 bits (LowInt32) on the 64-bit
                    // path, and the 6-bit mask is then applied to that.
                    if (IntPtr.Size == 8)
                        return new LessThanComparer((AsPointer64().Value.Int64
                                                              <<
                                                              ((LessThanComparer) (object) a)
                                                              .AsPointer64().Value.LowInt32));
                    return new LessThanComparer((ToInt32().Payload.Int32
                                                          <<
                                                          ((LessThanComparer) (object) a).ToInt32()
                                                          .Payload.Int32));
                }
                throw new InvalidOperandException();
            }

            /// <summary>
            /// This is an arithmetic right shift: the signed Int64/Int32 left side copies the sign
            /// bit in, so -8 &gt;&gt; 1 gives -4. The counts are read and masked as in ShiftLeft.
            /// </summary>
            public override ArithmeticOperand ShiftRight(ArithmeticOperand a)
            {
                if (a.IsReference())
                    a = a.Normalize();
                if (a.IsInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            new LessThanComparer(
                                (AsPointer64().Value.Int64
                                    >> ((IntegerValue) (object) a).Payload.Int32));
                    return
                        new LessThanComparer(
                            (ToInt32().Payload.Int32
                                >> ((IntegerValue) (object) a).Payload.Int32));
                }
                if (a.IsNativeInteger())
                {
                    if (IntPtr.Size == 8)
                        return new LessThanComparer((AsPointer64().Value.Int64
                                                              >>
                                                              ((LessThanComparer) (object) a)
                                                              .AsPointer64().Value.LowInt32));
                    return new LessThanComparer((ToInt32().Payload.Int32
                                                          >>
                                                          ((LessThanComparer) (object) a).ToInt32()
                                                          .Payload.Int32));
                }
                throw new InvalidOperandException();
            }

            /// <summary>
            /// Logical right shift: reading this value as UInt64/UInt32 makes zeros fill from the
            /// top. On a 32-bit process -8 is 0xFFFFFFF8, and shifting it right by 1 gives
            /// 0x7FFFFFFC rather than -4.
            /// </summary>
            public override ArithmeticOperand UnsignedShiftRight(ArithmeticOperand a)
            {
                if (a.IsReference())
                    a = a.Normalize();
                if (a.IsInteger())
                {
                    // The left side is unsigned, but the count is still the signed 32-bit payload.
                    // C# masks it, so a negative count such as -1 becomes 63 on this path.
                    if (IntPtr.Size == 8)
                        return
                            new LessThanComparer((AsPointer64().Value.UInt64
                                                            >>
                                                            ((IntegerValue) (object) a)
                                                            .Payload.Int32));
                    // On a 32-bit process the unsigned reinterpretation comes from
                    // ToInt32().Payload.UInt32, and the count is masked to 5 bits.
                    return
                        new LessThanComparer((ToInt32().Payload.UInt32
                                                      >> ((IntegerValue) (object) a).Payload.Int32));
                }
                if (a.IsNativeInteger())
                {
                    if (IntPtr.Size == 8)
                        return new LessThanComparer((AsPointer64().Value.UInt64
                                                              >>
                                                              ((LessThanComparer) (object) a)
                                                              .AsPointer64().Value.LowInt32));
                    return
                        new LessThanComparer(
                            (ToInt32().Payload.UInt32 >>
                             ((LessThanComparer) (object) a).ToInt32().Payload.Int32));
                }
                throw new InvalidOperandException();
            }

            /// <summary>
            /// Reverses the operand roles. The integer a is the value being shifted, as UInt32 so
            /// zeros fill from the top, and this native value supplies the count through ToInt32.
            /// </summary>
            public ArithmeticOperand UnsignedShiftRightFromNative(IntegerValue a)
            {
                return
                    new LessThanComparer((a.Payload.UInt32 >>
                                              ToInt32().Payload.Int32));
            }

            /// <summary>
            /// Also reverses the roles: a's signed 32-bit payload is shifted right arithmetically,
            /// so its sign is kept. The count is the low 32 bits of this value as read through
            /// AsPointer64, masked to 5 bits because the left side is int.
            /// </summary>
            public ArithmeticOperand ShiftRightFromNative(IntegerValue a)
            {
                return new LessThanComparer((a.Payload.Int32 >> AsPointer64().Value.LowInt32));
            }

            /// <summary>
            /// Shifts a's 32-bit payload left by the low 32 bits of this value. Because the left
            /// side is int, only the low 5 bits of the count are used, so a count of 32 leaves a
            /// unchanged.
            /// </summary>
            public ArithmeticOperand ShiftLeftByWordSize(IntegerValue a)
            {
                return new LessThanComparer((a.Payload.Int32 << AsPointer64().Value.LowInt32));
            }

            #endregion

            #region Miscellaneous

            /// <summary>
            /// Delegates to Inner, so the text depends only on what Inner holds and not on the
            /// current pointer size.
            /// </summary>
            public override string ToString()
            {
                return Inner.ToString();
            }

            #endregion

            /// <summary>
            /// A native value is already in normalized form. That is why the a.Normalize() calls
            /// elsewhere return the same instance when a is of this type.
            /// </summary>
            internal override ArithmeticOperand Normalize()
            {
                return this;
            }

            /// <summary>
            /// Always true here. IsEqualTo and IsNotEqualTo rely on this answer to decide whether a
            /// normalized operand can be compared at all.
            /// </summary>
            internal override bool IsNative()
            {
                return true;
            }

            /// <summary>
            /// Returns true only when a normalizes to an integer or native integer with the same
            /// bits. Unlike the ordering comparisons, an unsupported operand gives false instead of
            /// an exception.
            /// </summary>
            internal override bool IsEqualTo(ArithmeticOperand a)
            {
                // A null operand is never equal, and this check comes before any call that would
                // read a's payload.
                if (a.IsNull())
                    return false;
                // A reference operand hands the test to ReferenceValue with this as the argument,
                // so the comparison runs with the roles reversed.
                if (a.IsReference())
                    return ((ReferenceValue) (object) a).IsEqualTo(this);
                // Kinds are tested on the normalized b, but the casts below still read from a, so
                // the two are assumed to be the same object for these kinds.
                ArithmeticOperand b = a.Normalize();
                if (b.IsNative())
                {
                    if (b.IsInteger())
                    {
                        // Compares all 64 bits, so two values that differ only in their upper half
                        // are not equal on a 64-bit process.
                        if (IntPtr.Size == 8)
                            return AsPointer64().Value.Int64 == ((IntegerValue) (object) a).AsPointer64().Value.Int64;
                        return ToInt32().Payload.Int32 == ((IntegerValue) (object) a).Payload.Int32;
                    }
                    if (b.IsNativeInteger())
                    {
                        if (IntPtr.Size == 8)
                            return AsPointer64().Value.Int64 ==
                                   ((LessThanComparer) (object) a).AsPointer64().Value.Int64;
                        return
                            AsPointer64().Value.Int64 ==
                            ((LessThanComparer) (object) a).AsPointer64().Value.Int64;
                    }
                    // A native operand that is neither integer nor native integer counts as not
                    // equal.
                    return false;
                }
                return false;
            }

            /// <summary>
            /// Mirrors IsEqualTo: it takes the same steps and negates the bit comparison on the
            /// unsigned views. The null case and unsupported kinds return false here as well.
            /// </summary>
            internal override bool IsNotEqualTo(ArithmeticOperand a)
            {
                // A null operand makes this method return false, the same result IsEqualTo gives,
                // and no exception is thrown.
                if (a.IsNull())
                    return false;
                if (a.IsReference())
                    return ((ReferenceValue) (object) a).IsNotEqualTo(this);
                ArithmeticOperand b = a.Normalize();
                if (b.IsNative())
                {
                    if (b.IsInteger())
                    {
                        // Using UInt64 here instead of Int64 does not change the outcome, because
                        // equality depends only on the bits.
                        if (IntPtr.Size == 8)
                            return
                                !(AsPointer64().Value.UInt64 ==
                                  ((IntegerValue) (object) a).AsPointer64().Value.UInt64);
                        return
                            !(ToInt32().Payload.UInt32 ==
                              ((IntegerValue) (object) a).Payload.UInt32);
                    }
                    if (b.IsNativeInteger())
                    {
                        if (IntPtr.Size == 8)
                            return
                                !(AsPointer64().Value.UInt64 ==
                                  ((LessThanComparer) (object) a).AsPointer64().Value.UInt64);
                        return
                            !(AsPointer64().Value.UInt64 ==
                              ((LessThanComparer) (object) a).AsPointer64().Value.UInt64);
                    }
                    return false;
                }
                return false;
            }

            #region Binary operators

            /// <summary>
            /// Signed ordering. On a 32-bit process, -1 &gt;= 1 is false because the values are
            /// read as Int32. Operand dispatch and exceptions are the same as in the bitwise
            /// operators.
            /// </summary>
            public override bool IsGreaterOrEqual(ArithmeticOperand a)
            {
                if (a.IsReference())
                    a = a.Normalize();
                if (a.IsInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.Int64 >=
                            ((IntegerValue) (object) a).AsPointer64().Value.Int64;
                    return ToInt32().Payload.Int32 >= ((IntegerValue) (object) a).Payload.Int32;
                }
                if (a.IsNativeInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.Int64 >=
                            ((LessThanComparer) (object) a).AsPointer64().Value.Int64;
                    return
                        ToInt32().Payload.Int32 >=
                        ((LessThanComparer) (object) a).ToInt32().Payload.Int32;
                }
                throw new InvalidOperandException();
            }

            /// <summary>
            /// Unsigned ordering over the same bits. On a 32-bit process -1 is read as 4294967295,
            /// so it counts as greater than or equal to 1 here, while IsGreaterOrEqual says it is
            /// not.
            /// </summary>
            public override bool IsUnsignedGreaterOrEqual(ArithmeticOperand a)
            {
                if (a.IsReference())
                    a = a.Normalize();
                if (a.IsInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.UInt64 >=
                            ((IntegerValue) (object) a).AsPointer64().Value.UInt64;
                    // The 32-bit unsigned path reads this value through ToInt32 and the integer
                    // operand through Payload.UInt32, so both sides have the same width.
                    return
                        ToInt32().Payload.UInt32 >=
                        ((IntegerValue) (object) a).Payload.UInt32;
                }
                if (a.IsNativeInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.UInt64 >=
                            ((LessThanComparer) (object) a).AsPointer64().Value.UInt64;
                    return
                        ToInt32().Payload.UInt32 >=
                        ((LessThanComparer) (object) a).ToInt32().Payload.UInt32;
                }
                throw new InvalidOperandException();
            }

            /// <summary>
            /// Strict signed greater-than. Equal values such as 7 and 7 give false here but true in
            /// IsGreaterOrEqual.
            /// </summary>
            public override bool IsGreater(ArithmeticOperand a)
            {
                if (a.IsReference())
                    a = a.Normalize();
                if (a.IsInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.Int64 >
                            ((IntegerValue) (object) a).AsPointer64().Value.Int64;
                    return ToInt32().Payload.Int32 > ((IntegerValue) (object) a).Payload.Int32;
                }
                if (a.IsNativeInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.Int64 >
                            ((LessThanComparer) (object) a).AsPointer64().Value.Int64;
                    return
                        ToInt32().Payload.Int32 >
                        ((LessThanComparer) (object) a).ToInt32().Payload.Int32;
                }
                throw new InvalidOperandException();
            }

            /// <summary>
            /// Strict unsigned greater-than. 0 is never greater than any operand here, because it
            /// is the smallest unsigned value.
            /// </summary>
            public override bool IsUnsignedGreater(ArithmeticOperand a)
            {
                if (a.IsReference())
                    a = a.Normalize();
                if (a.IsInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.UInt64 >
                            ((IntegerValue) (object) a).AsPointer64().Value.UInt64;
                    return
                        ToInt32().Payload.UInt32 > ((IntegerValue) (object) a).Payload.UInt32;
                }
                if (a.IsNativeInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.UInt64 >
                            ((LessThanComparer) (object) a).AsPointer64().Value.UInt64;
                    return
                        ToInt32().Payload.UInt32 >
                        ((LessThanComparer) (object) a).ToInt32().Payload.UInt32;
                }
                throw new InvalidOperandException();
            }

            /// <summary>
            /// Signed less-or-equal, the exact inverse of IsGreater for supported operands.
            /// Unsupported kinds throw rather than return the negated result.
            /// </summary>
            public override bool IsLessOrEqual(ArithmeticOperand a)
            {
                if (a.IsReference())
                    a = a.Normalize();
                if (a.IsInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.Int64 <=
                            ((IntegerValue) (object) a).AsPointer64().Value.Int64;
                    return ToInt32().Payload.Int32 <= ((IntegerValue) (object) a).Payload.Int32;
                }
                if (a.IsNativeInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.Int64 <=
                            ((LessThanComparer) (object) a).AsPointer64().Value.Int64;
                    return
                        ToInt32().Payload.Int32 <=
                        ((LessThanComparer) (object) a).ToInt32().Payload.Int32;
                }
                throw new InvalidOperandException();
            }

            /// <summary>
            /// Unsigned less-or-equal. On a 64-bit process 1 &lt;= -1 is true here, because -1
            /// reads as 18446744073709551615 in UInt64.
            /// </summary>
            public override bool IsUnsignedLessOrEqual(ArithmeticOperand a)
            {
                if (a.IsReference())
                    a = a.Normalize();
                if (a.IsInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.UInt64 <=
                            ((IntegerValue) (object) a).AsPointer64().Value.UInt64;
                    return
                        ToInt32().Payload.UInt32 <=
                        ((IntegerValue) (object) a).Payload.UInt32;
                }
                if (a.IsNativeInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.UInt64 <=
                            ((LessThanComparer) (object) a).AsPointer64().Value.UInt64;
                    return
                        ToInt32().Payload.UInt32 <=
                        ((LessThanComparer) (object) a).ToInt32().Payload.UInt32;
                }
                throw new InvalidOperandException();
            }

            /// <summary>
            /// Signed strict less-than, using the same integer and native-integer dispatch as the
            /// other comparisons and the same 64/32-bit choice from IntPtr.Size.
            /// </summary>
            public override bool IsLess(ArithmeticOperand a)
            {
                if (a.IsReference())
                    a = a.Normalize();
                if (a.IsInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.Int64 <
                            ((IntegerValue) (object) a).AsPointer64().Value.Int64;
                    return ToInt32().Payload.Int32 < ((IntegerValue) (object) a).Payload.Int32;
                }
                if (a.IsNativeInteger())
                {
                    if (IntPtr.Size == 8)
                        return
                            AsPointer64().Value.Int64 <
                            ((LessThanComparer) (object) a).AsPointer64().Value.Int64;
                    return
                        ToInt32().Payload.Int32 <
                        ((LessThanComparer) (object) a).ToInt32().Payload.Int32;
                }
                // Reached only for operands that are neither integer nor native integer after
                // normalization, which keeps the ordering operators from giving a result for mixed
                // kinds.
                throw new InvalidOperandException();
            }

            #endregion
        }

        #endregion
    }
}
