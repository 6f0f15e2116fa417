/*
 * Models a native-width integer as a LessThanComparer that wraps an Inner ArithmeticBase, and does
 * arithmetic on it. Most pointer-view members just forward to Inner. The others reuse conversions
 * such as ToInt32 or AsPointer64. Every ToNativePointer* method, Negate and each arithmetic method
 * checks IntPtr.Size at call time and takes either a 64-bit path or a 32-bit path, then returns a
 * new LessThanComparer built from a long or ulong. The binary operations all follow one order:
 * resolve a reference operand, accept a plain integer or a native integer, and throw
 * InvalidOperandException for anything else.
 */
using Arithmetic;
using System;

namespace Arithmetic
{
    internal partial class ArithmeticModel
    {
        private partial class LessThanComparer : ArithmeticBase
        {
            /// <summary>
            /// Returns the 32-bit view of the wrapped value by asking Inner, so this object holds
            /// no copy of the value.
            /// </summary>
            public override IntegerValue AsPointer32()
            {
                // Each forwarding member reads Inner fresh on every call, so replacing Inner
                // changes every later result.
                ArithmeticBase inner = this.Inner;
                return inner.AsPointer32();
            }

            public override LongValue AsPointer64()
            {
                ArithmeticBase inner = this.Inner;
                return inner.AsPointer64();
            }

            public override LongValue AsUnsignedPointer64()
            {
                ArithmeticBase inner = this.Inner;
                return inner.AsUnsignedPointer64();
            }

            /// <summary>
            /// Pointer32Base is answered by the signed-byte conversion of this value.
            /// </summary>
            public override IntegerValue Pointer32Base()
            {
                return ToSByte();
            }

            /// <summary>
            /// Pointer32Offset is answered by the 16-bit signed conversion.
            /// </summary>
            public override IntegerValue Pointer32Offset()
            {
                return ToInt16();
            }

            /// <summary>
            /// Pointer32Size is the full 32-bit signed conversion, and ToNativePointer32 reads it
            /// on 32-bit processes.
            /// </summary>
            public override IntegerValue Pointer32Size()
            {
                return ToInt32();
            }

            /// <summary>
            /// Pointer64View is the same as AsPointer64, which in turn forwards to Inner.
            /// </summary>
            public override LongValue Pointer64View()
            {
                return AsPointer64();
            }

            /// <summary>
            /// Pointer32Limit is answered by the unsigned-byte conversion.
            /// </summary>
            public override IntegerValue Pointer32Limit()
            {
                return ToByte();
            }

            /// <summary>
            /// Pointer32Top is answered by the 16-bit unsigned conversion.
            /// </summary>
            public override IntegerValue Pointer32Top()
            {
                return ToUInt16();
            }

            /// <summary>
            /// AsPointer32Value adds nothing to AsPointer32. ToNativePointerUnsigned reads its
            /// payload as unsigned on 32-bit processes.
            /// </summary>
            public override IntegerValue AsPointer32Value()
            {
                return AsPointer32();
            }

            /// <summary>
            /// AsUnsignedPointer64Value adds nothing to AsUnsignedPointer64.
            /// ToNativePointerUnsigned reads it on 64-bit processes.
            /// </summary>
            public override LongValue AsUnsignedPointer64Value()
            {
                return AsUnsignedPointer64();
            }

            /// <summary>
            /// This member and the rest down to DiffSpan forward straight to Inner, so their
            /// meaning is whatever Inner computes.
            /// </summary>
            public override IntegerValue Pointer32Next()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer32Next();
            }

            public override IntegerValue Pointer32Previous()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer32Previous();
            }

            public override IntegerValue Pointer32Start()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer32Start();
            }

            public override IntegerValue Pointer32End()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer32End();
            }

            public override IntegerValue Pointer32Align()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer32Align();
            }

            public override IntegerValue Pointer32Mask()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer32Mask();
            }

            /// <summary>
            /// The 64-bit align and mask results feed ToNativePointerAligned and
            /// ToNativePointerMasked when pointers are 8 bytes.
            /// </summary>
            public override LongValue Pointer64Align()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer64Align();
            }

            public override LongValue Pointer64Mask()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer64Mask();
            }

            public override IntegerValue Pointer32Shift()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer32Shift();
            }

            public override IntegerValue Pointer32Reset()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer32Reset();
            }

            public override IntegerValue Pointer32Count()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer32Count();
            }

            public override IntegerValue Pointer32Index()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer32Index();
            }

            public override IntegerValue Pointer64Index()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer64Index();
            }

            public override IntegerValue Pointer64Count()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer64Count();
            }

            public override LongValue Pointer64Shift()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer64Shift();
            }

            public override LongValue Pointer64Reset()
            {
                ArithmeticBase inner = this.Inner;
                return inner.Pointer64Reset();
            }

            /// <summary>
            /// The Diff members return DoubleValue from Inner with no conversion here.
            /// </summary>
            public override DoubleValue DiffOrigin()
            {
                ArithmeticBase inner = this.Inner;
                return inner.DiffOrigin();
            }

            public override DoubleValue DiffLimit()
            {
                ArithmeticBase inner = this.Inner;
                return inner.DiffLimit();
            }

            public override DoubleValue DiffSpan()
            {
                ArithmeticBase inner = this.Inner;
                return inner.DiffSpan();
            }

            /// <summary>
            /// Builds a new native integer from this value, choosing its source by the pointer size
            /// of the running process.
            /// </summary>
            public override LessThanComparer ToNativePointer32()
            {
                // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so the branch is
                // fixed for the life of the process.
                bool flag = IntPtr.Size == 8;
                LessThanComparer result;
                if (flag)
                {
                    // The 64-bit path keeps all 64 bits through Pointer64View.
                    result = new LessThanComparer(this.Pointer64View().Value.Int64Value);
                }
                else
                {
                    // The 32-bit path sign-extends the Int32 to long, so -1 stays -1 rather than
                    // becoming 4294967295.
                    result = new LessThanComparer((long)this.Pointer32Size().Payload.Int32Value);
                }
                return result;
            }

            /// <summary>
            /// Same pointer-size split as ToNativePointer32, but it reads unsigned payloads and
            /// builds the result from a ulong.
            /// </summary>
            public override LessThanComparer ToNativePointerUnsigned()
            {
                bool flag = IntPtr.Size == 8;
                LessThanComparer result;
                if (flag)
                {
                    // On 64-bit processes the value passes through as UInt64, so a bit pattern
                    // with the top bit set stays a large positive number.
                    result = new LessThanComparer(this.AsUnsignedPointer64Value().Value.UInt64Value);
                }
                else
                {
                    // The cast from UInt32 to ulong zero-extends: 0xFFFFFFFF becomes 4294967295,
                    // not -1 as the signed path would give.
                    result = new LessThanComparer((ulong)this.AsPointer32Value().Payload.UInt32Value);
                }
                return result;
            }

            /// <summary>
            /// Picks the 64-bit or 32-bit align result from Inner, keeping the signed
            /// interpretation of each.
            /// </summary>
            public override LessThanComparer ToNativePointerAligned()
            {
                bool flag = IntPtr.Size == 8;
                LessThanComparer result;
                if (flag)
                {
                    result = new LessThanComparer(this.Pointer64Align().Value.Int64Value);
                }
                else
                {
                    result = new LessThanComparer((long)this.Pointer32Align().Payload.Int32Value);
                }
                return result;
            }

            /// <summary>
            /// The 64-bit path reads Pointer64Shift as UInt64. The 32-bit path reads the UInt32
            /// payload of Pointer64Index and zero-extends it to ulong.
            /// </summary>
            public override LessThanComparer ToNativePointerUnsignedAligned()
            {
                bool flag = IntPtr.Size == 8;
                LessThanComparer result;
                if (flag)
                {
                    result = new LessThanComparer(this.Pointer64Shift().Value.UInt64Value);
                }
                else
                {
                    result = new LessThanComparer((ulong)this.Pointer64Index().Payload.UInt32Value);
                }
                return result;
            }

            /// <summary>
            /// Picks the 64-bit or 32-bit mask result, sign-extending the 32-bit one to long.
            /// </summary>
            public override LessThanComparer ToNativePointerMasked()
            {
                bool flag = IntPtr.Size == 8;
                LessThanComparer result;
                if (flag)
                {
                    result = new LessThanComparer(this.Pointer64Mask().Value.Int64Value);
                }
                else
                {
                    result = new LessThanComparer((long)this.Pointer32Mask().Payload.Int32Value);
                }
                return result;
            }

            /// <summary>
            /// The 64-bit path reads Pointer64Reset as UInt64. The 32-bit path zero-extends the
            /// UInt32 payload of Pointer64Count.
            /// </summary>
            public override LessThanComparer ToNativePointerUnsignedMasked()
            {
                bool flag = IntPtr.Size == 8;
                LessThanComparer result;
                if (flag)
                {
                    result = new LessThanComparer(this.Pointer64Reset().Value.UInt64Value);
                }
                else
                {
                    result = new LessThanComparer((ulong)this.Pointer64Count().Payload.UInt32Value);
                }
                return result;
            }

            /// <summary>
            /// Negates the wrapped value at native width. The 64-bit path reads Inner as a
            /// LongValue and the 32-bit path reads it as an IntegerValue, so Inner must be of the
            /// matching type or the cast throws InvalidCastException.
            /// </summary>
            public override ArithmeticOperand Negate()
            {
                bool flag = IntPtr.Size == 8;
                ArithmeticOperand result;
                if (flag)
                {
                    // Outside a checked context, negating long.MinValue wraps back to
                    // long.MinValue and does not throw.
                    result = new LessThanComparer(-((LongValue)this.Inner).Value.Int64Value);
                }
                else
                {
                    // The Int32 is negated before widening, so int.MinValue stays int.MinValue and
                    // then becomes -2147483648 as a long.
                    result = new LessThanComparer((long)(-((IntegerValue)this.Inner).Payload.Int32Value));
                }
                return result;
            }

            /// <summary>
            /// Unchecked native-width addition. Overflow wraps silently, and the result is always a
            /// new LessThanComparer.
            /// </summary>
            public override ArithmeticOperand Add(ArithmeticOperand operand)
            {
                // A reference operand is swapped for its resolved value first, so the type tests
                // and casts below see the value, not the reference.
                bool flag = operand.IsReference();
                if (flag)
                {
                    operand = operand.Resolve();
                }
                // Plain integers are tried first; if this test passes, the operand is cast to
                // IntegerValue below.
                bool flag2 = operand.IsInteger();
                ArithmeticOperand result;
                if (flag2)
                {
                    // On 64-bit processes both sides are widened through AsPointer64 and added as
                    // Int64.
                    bool flag3 = IntPtr.Size == 8;
                    if (flag3)
                    {
                        result = new LessThanComparer(this.AsPointer64().Value.Int64Value + ((IntegerValue)operand).AsPointer64().Value.Int64Value);
                        return result;
                    }
                    // On 32-bit processes the sum is done in Int32 and then widened. For example,
                    // 2147483647 + 1 wraps to -2147483648 before the widening.
                    result = new LessThanComparer((long)(this.ToInt32().Payload.Int32Value + ((IntegerValue)operand).Payload.Int32Value));
                }
                else
                {
                    // A native-integer operand is cast to LessThanComparer and converted the same
                    // way this value is.
                    bool flag4 = operand.IsNativeInteger();
                    if (flag4)
                    {
                        bool flag5 = IntPtr.Size == 8;
                        if (flag5)
                        {
                            result = new LessThanComparer(this.AsPointer64().Value.Int64Value + ((LessThanComparer)operand).AsPointer64().Value.Int64Value);
                            return result;
                        }
                        result = new LessThanComparer((long)(this.ToInt32().Payload.Int32Value + ((LessThanComparer)operand).ToInt32().Payload.Int32Value));
                    }
                    else
                    {
                        // Any operand that is neither a plain integer nor a native integer, after
                        // resolving, is rejected here.
                        throw new InvalidOperandException();
                    }
                }
                return result;
            }

            /// <summary>
            /// Same dispatch as Add, but the sum is computed in a checked context, so overflow
            /// throws OverflowException and no result object is created.
            /// </summary>
            public override ArithmeticOperand AddChecked(ArithmeticOperand operand)
            {
                bool flag = operand.IsReference();
                if (flag)
                {
                    operand = operand.Resolve();
                }
                bool flag2 = operand.IsInteger();
                ArithmeticOperand result;
                if (flag2)
                {
                    bool flag3 = IntPtr.Size == 8;
                    if (flag3)
                    {
                        result = new LessThanComparer(checked(this.AsPointer64().Value.Int64Value + ((IntegerValue)operand).AsPointer64().Value.Int64Value));
                        return result;
                    }
                    // In the 32-bit path the Int32 sum is checked before widening, so 2147483647 +
                    // 1 throws even though it would fit in a long.
                    result = new LessThanComparer((long)checked(this.ToInt32().Payload.Int32Value + ((IntegerValue)operand).Payload.Int32Value));
                }
                else
                {
                    bool flag4 = operand.IsNativeInteger();
                    if (flag4)
                    {
                        bool flag5 = IntPtr.Size == 8;
                        if (flag5)
                        {
                            result = new LessThanComparer(checked(this.AsPointer64().Value.Int64Value + ((LessThanComparer)operand).AsPointer64().Value.Int64Value));
                            return result;
                        }
                        result = new LessThanComparer((long)checked(this.ToInt32().Payload.Int32Value + ((LessThanComparer)operand).ToInt32().Payload.Int32Value));
                    }
                    else
                    {
                        throw new InvalidOperandException();
                    }
                }
                return result;
            }

            /// <summary>
            /// Unsigned checked addition: operands are read as unsigned, and a carry out of the
            /// native width throws OverflowException.
            /// </summary>
            public override ArithmeticOperand AddUnsignedChecked(ArithmeticOperand operand)
            {
                bool flag = operand.IsReference();
                if (flag)
                {
                    operand = operand.Resolve();
                }
                bool flag2 = operand.IsInteger();
                ArithmeticOperand result;
                if (flag2)
                {
                    bool flag3 = IntPtr.Size == 8;
                    if (flag3)
                    {
                        // The operand's UInt32 payload is promoted to ulong and added to this
                        // value's UInt64. For example, 0xFFFFFFFFFFFFFFFF + 1 throws.
                        result = new LessThanComparer(checked(this.AsPointer64().Value.UInt64Value + ((IntegerValue)operand).Payload.UInt32Value));
                        return result;
                    }
                    // The UInt32 sum is checked in 32 bits, so 4294967295 + 1 throws. A sum that
                    // fits is widened to long and stays non-negative.
                    result = new LessThanComparer((long)checked(this.ToInt32().Payload.UInt32Value + ((IntegerValue)operand).Payload.UInt32Value));
                }
                else
                {
                    bool flag4 = operand.IsNativeInteger();
                    if (flag4)
                    {
                        bool flag5 = IntPtr.Size == 8;
                        if (flag5)
                        {
                            result = new LessThanComparer(checked(this.AsPointer64().Value.UInt64Value + ((LessThanComparer)operand).AsPointer64().Value.UInt64Value));
                            return result;
                        }
                        // The native-integer 32-bit path widens the checked UInt32 sum to ulong,
                        // which also zero-extends.
                        result = new LessThanComparer((ulong)checked(this.ToInt32().Payload.UInt32Value + ((LessThanComparer)operand).ToInt32().Payload.UInt32Value));
                    }
                    else
                    {
                        throw new InvalidOperandException();
                    }
                }
                return result;
            }

            /// <summary>
            /// Computes this minus the operand, wrapping on overflow, with the same operand
            /// dispatch as Add.
            /// </summary>
            public override ArithmeticOperand Subtract2(ArithmeticOperand operand)
            {
                bool flag = operand.IsReference();
                if (flag)
                {
                    operand = operand.Resolve();
                }
                bool flag2 = operand.IsInteger();
                ArithmeticOperand result;
                if (flag2)
                {
                    bool flag3 = IntPtr.Size == 8;
                    if (flag3)
                    {
                        result = new LessThanComparer(this.AsPointer64().Value.Int64Value - ((IntegerValue)operand).AsPointer64().Value.Int64Value);
                        return result;
                    }
                    // On 32-bit processes the difference wraps in Int32, so -2147483648 - 1
                    // becomes 2147483647 before widening.
                    result = new LessThanComparer((long)(this.ToInt32().Payload.Int32Value - ((IntegerValue)operand).Payload.Int32Value));
                }
                else
                {
                    bool flag4 = operand.IsNativeInteger();
                    if (flag4)
                    {
                        bool flag5 = IntPtr.Size == 8;
                        if (flag5)
                        {
                            result = new LessThanComparer(this.AsPointer64().Value.Int64Value - ((LessThanComparer)operand).AsPointer64().Value.Int64Value);
                            return result;
                        }
                        result = new LessThanComparer((long)(this.ToInt32().Payload.Int32Value - ((LessThanComparer)operand).ToInt32().Payload.Int32Value));
                    }
                    else
                    {
                        throw new InvalidOperandException();
                    }
                }
                return result;
            }

            /// <summary>
            /// Reversed subtraction computes operand minus this. For example, this = 3 and operand
            /// = 10 gives 7. It is not an override, so only callers that hold this type can reach
            /// it.
            /// </summary>
            public ArithmeticOperand SubtractReverse(ArithmeticOperand operand)
            {
                bool flag = operand.IsReference();
                if (flag)
                {
                    operand = operand.Resolve();
                }
                bool flag2 = operand.IsInteger();
                ArithmeticOperand result;
                if (flag2)
                {
                    bool flag3 = IntPtr.Size == 8;
                    if (flag3)
                    {
                        result = new LessThanComparer(((IntegerValue)operand).AsPointer64().Value.Int64Value - this.AsPointer64().Value.Int64Value);
                        return result;
                    }
                    // The operand comes first in every branch of this method; this is the only
                    // difference from Subtract2.
                    result = new LessThanComparer((long)(((IntegerValue)operand).Payload.Int32Value - this.ToInt32().Payload.Int32Value));
                }
                else
                {
                    bool flag4 = operand.IsNativeInteger();
                    if (flag4)
                    {
                        bool flag5 = IntPtr.Size == 8;
                        if (flag5)
                        {
                            result = new LessThanComparer(((LessThanComparer)operand).AsPointer64().Value.Int64Value - this.AsPointer64().Value.Int64Value);
                            return result;
                        }
                        result = new LessThanComparer((long)(((LessThanComparer)operand).ToInt32().Payload.Int32Value - this.ToInt32().Payload.Int32Value));
                    }
                    else
                    {
                        throw new InvalidOperandException();
                    }
                }
                return result;
            }

            /// <summary>
            /// Checked form of Subtract2. Any Int64 or Int32 overflow throws OverflowException
            /// instead of wrapping.
            /// </summary>
            public override ArithmeticOperand SubtractChecked(ArithmeticOperand operand)
            {
                bool flag = operand.IsReference();
                if (flag)
                {
                    operand = operand.Resolve();
                }
                bool flag2 = operand.IsInteger();
                ArithmeticOperand result;
                if (flag2)
                {
                    bool flag3 = IntPtr.Size == 8;
                    if (flag3)
                    {
                        result = new LessThanComparer(checked(this.AsPointer64().Value.Int64Value - ((IntegerValue)operand).AsPointer64().Value.Int64Value));
                        return result;
                    }
                    result = new LessThanComparer((long)checked(this.ToInt32().Payload.Int32Value - ((IntegerValue)operand).Payload.Int32Value));
                }
                else
                {
                    bool flag4 = operand.IsNativeInteger();
                    if (flag4)
                    {
                        bool flag5 = IntPtr.Size == 8;
                        if (flag5)
                        {
                            result = new LessThanComparer(checked(this.AsPointer64().Value.Int64Value - ((LessThanComparer)operand).AsPointer64().Value.Int64Value));
                            return result;
                        }
                        result = new LessThanComparer((long)checked(this.ToInt32().Payload.Int32Value - ((LessThanComparer)operand).ToInt32().Payload.Int32Value));
                    }
                    else
                    {
                        throw new InvalidOperandException();
                    }
                }
                return result;
            }

            /// <summary>
            /// Checked form of SubtractReverse: operand minus this, throwing on overflow. For
            /// example, int.MinValue - 1 throws on the 32-bit path.
            /// </summary>
            public ArithmeticOperand SubtractReverseChecked(ArithmeticOperand operand)
            {
                bool flag = operand.IsReference();
                if (flag)
                {
                    operand = operand.Resolve();
                }
                bool flag2 = operand.IsInteger();
                ArithmeticOperand result;
                if (flag2)
                {
                    bool flag3 = IntPtr.Size == 8;
                    if (flag3)
                    {
                        result = new LessThanComparer(checked(((IntegerValue)operand).AsPointer64().Value.Int64Value - this.AsPointer64().Value.Int64Value));
                        return result;
                    }
                    // The check applies to the Int32 difference before it is widened to long.
                    result = new LessThanComparer((long)checked(((IntegerValue)operand).Payload.Int32Value - this.ToInt32().Payload.Int32Value));
                }
                else
                {
                    bool flag4 = operand.IsNativeInteger();
                    if (flag4)
                    {
                        bool flag5 = IntPtr.Size == 8;
                        if (flag5)
                        {
                            result = new LessThanComparer(checked(((LessThanComparer)operand).AsPointer64().Value.Int64Value - this.AsPointer64().Value.Int64Value));
                            return result;
                        }
                        result = new LessThanComparer((long)checked(((LessThanComparer)operand).ToInt32().Payload.Int32Value - this.ToInt32().Payload.Int32Value));
                    }
                    else
                    {
                        throw new InvalidOperandException();
                    }
                }
                return result;
            }

            /// <summary>
            /// Unsigned checked subtraction: any result below zero throws OverflowException rather
            /// than wrapping to a large value.
            /// </summary>
            public override ArithmeticOperand SubtractUnsignedChecked(ArithmeticOperand operand)
            {
                bool flag = operand.IsReference();
                if (flag)
                {
                    operand = operand.Resolve();
                }
                bool flag2 = operand.IsInteger();
                ArithmeticOperand result;
                if (flag2)
                {
                    bool flag3 = IntPtr.Size == 8;
                    if (flag3)
                    {
                        // The operand's UInt32 payload is promoted to ulong. For example, 5 - 3
                        // gives 2, while 3 - 5 throws.
                        result = new LessThanComparer(checked(this.AsPointer64().Value.UInt64Value - ((IntegerValue)operand).Payload.UInt32Value));
                        return result;
                    }
                    // Both 32-bit sides are read as UInt32, so a borrow throws here. A result that
                    // fits is widened to a non-negative long.
                    result = new LessThanComparer((long)checked(this.ToInt32().Payload.UInt32Value - ((IntegerValue)operand).Payload.UInt32Value));
                }
                else
                {
                    bool flag4 = operand.IsNativeInteger();
                    if (flag4)
                    {
                        bool flag5 = IntPtr.Size == 8;
                        if (flag5)
                        {
                            result = new LessThanComparer(checked(this.AsPointer64().Value.UInt64Value - ((LessThanComparer)operand).AsPointer64().Value.UInt64Value));
                            return result;
                        }
                        // For a native-integer operand on 32-bit processes, the checked UInt32
                        // difference is zero-extended to ulong.
                        result = new LessThanComparer((ulong)checked(this.ToInt32().Payload.UInt32Value - ((LessThanComparer)operand).ToInt32().Payload.UInt32Value));
                    }
                    else
                    {
                        // Unsupported operand kinds end here, as in every other binary operation
                        // in this class.
                        throw new InvalidOperandException();
                    }
                }
                return result;
            }
        }

    }
}
