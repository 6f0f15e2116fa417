/*
 * Models floating-point constants as operands of the arithmetic model. DoubleValue always stores
 * its number as a double, and its Kind records whether the number stands for a single or a double.
 * It converts to integer, pointer-sized and floating operands, and adds, subtracts or multiplies
 * with other floating operands. Each binary operation first resolves a reference operand to its
 * target, then requires a double-kind operand and throws InvalidOperandException otherwise.
 * LessThanComparer.LessThan compares unsigned values at the width given by IntPtr.Size, and the
 * pointer conversions of DoubleValue produce LessThanComparer instances.
 */
using System;

namespace Arithmetic
{
    internal partial class ArithmeticModel
    {
        private partial class LessThanComparer : ArithmeticBase
        {
            /// <summary>
            /// Compares this operand against a using unsigned views of both values, so the result
            /// follows unsigned ordering, not signed ordering. On a 64-bit process both sides are
            /// widened to 64 bits before comparing. Otherwise both sides are compared as 32-bit
            /// payloads.
            /// </summary>
            public override bool LessThan(ArithmeticOperand a)
            {
                // Resolving first lets the IsInteger and IsNativePointer tests below see the
                // target operand and not the reference wrapper.
                if (a.IsReference())
                {
                    a = a.Resolve();
                }
                if (a.IsInteger())
                {
                    if (IntPtr.Size == 8)
                    {
                        return AsPointer64().Value.UnsignedValue < ((IntegerValue)a).ToInt64().Value.UnsignedValue;
                    }
                    // On a 32-bit process only the 32-bit payloads take part, so any higher bits
                    // of either side are ignored.
                    return ToInt32().Payload.UnsignedValue < ((IntegerValue)a).Payload.UnsignedValue;
                }
                if (a.IsNativePointer())
                {
                    if (IntPtr.Size == 8)
                    {
                        return AsPointer64().Value.UnsignedValue < ((LessThanComparer)a).AsPointer64().Value.UnsignedValue;
                    }
                    return ToInt32().Payload.UnsignedValue < ((LessThanComparer)a).ToInt32().Payload.UnsignedValue;
                }
                // Any other operand kind throws, including a floating operand.
                throw new InvalidOperandException();
            }
        }

        private partial class DoubleValue : ArithmeticBase
        {
            /// <summary>
            /// Number holds the value at double precision even when Kind is Single. A
            /// single-precision value is stored by widening it, and that widening never loses
            /// precision.
            /// </summary>
            public double Number;
            /// <summary>
            /// Kind decides whether GetValueAs hands back a float for untyped requests and whether
            /// Negate2 keeps single precision. The arithmetic methods below always produce Double.
            /// </summary>
            public ConstantTypeCode Kind;

            /// <summary>
            /// The cast throws InvalidCastException when a is not a DoubleValue. Only Number and
            /// Kind are copied, so the Scale2 of this instance is left as it was.
            /// </summary>
            internal override void CopyFrom(ArithmeticOperand a)
            {
                Number = ((DoubleValue)a).Number;
                Kind = ((DoubleValue)a).Kind;
            }

            internal override void Assign(ArithmeticOperand a)
            {
                CopyFrom(a);
            }

            /// <summary>
            /// Every constructor except the copy constructor sets Scale2 to ScaleKind.Double. The
            /// copy constructor takes Scale2 from its source.
            /// </summary>
            public DoubleValue(double a)
            {
                Scale2 = ScaleKind.Double;
                Kind = ConstantTypeCode.Double;
                Number = a;
            }

            /// <summary>
            /// Copies all three fields, so a clone keeps the source's Scale2 and Kind unchanged.
            /// </summary>
            public DoubleValue(DoubleValue a)
            {
                Scale2 = a.Scale2;
                Kind = a.Kind;
                Number = a.Number;
            }

            public override ArithmeticBase Clone()
            {
                return new DoubleValue(this);
            }

            /// <summary>
            /// Kind is taken as given, so a caller can pair a double-precision number with any type
            /// code.
            /// </summary>
            public DoubleValue(double a, ConstantTypeCode b)
            {
                Scale2 = ScaleKind.Double;
                Number = a;
                Kind = b;
            }

            /// <summary>
            /// The float is widened exactly, so Number holds precisely the single-precision value
            /// and Kind is Single.
            /// </summary>
            public DoubleValue(float a)
            {
                Scale2 = ScaleKind.Double;
                Number = a;
                Kind = ConstantTypeCode.Single;
            }

            public DoubleValue(float a, ConstantTypeCode b)
            {
                Scale2 = ScaleKind.Double;
                Number = a;
                Kind = b;
            }

            /// <summary>
            /// Uses ordinary double equality. Negative zero counts as zero, and NaN is never zero,
            /// so IsNonZero and IsTrue return true for NaN.
            /// </summary>
            public override bool IsZero()
            {
                return Number == 0d;
            }

            public override bool IsNonZero()
            {
                return !IsZero();
            }

            public override string ToString()
            {
                return Number.ToString();
            }

            /// <summary>
            /// Dispatches on the target code to the matching unchecked To* conversion. Codes
            /// outside this list throw a plain Exception whose message is the name of
            /// TruncationNotSupported.
            /// </summary>
            public override ArithmeticOperand ConvertTo(ConstantTypeCode a)
            {
                switch (a)
                {
                    case ConstantTypeCode.Single:
                        return ToSingle();
                    case ConstantTypeCode.Double:
                        return ToDouble();
                    case ConstantTypeCode.Boolean:
                        return ToBool();
                    case ConstantTypeCode.SByte:
                        return ToSByte();
                    case ConstantTypeCode.Byte:
                        return ToByte();
                    case ConstantTypeCode.Int16:
                        return ToInt16();
                    case ConstantTypeCode.UInt16:
                        return ToUInt16();
                    case ConstantTypeCode.Int32:
                        return ToInt32();
                    case ConstantTypeCode.UInt32:
                        return ToUInt32();
                    case ConstantTypeCode.Int64:
                        return ToInt64();
                    case ConstantTypeCode.UInt64:
                        return ToUInt64();
                    default:
                        throw new Exception(ErrorCode.TruncationNotSupported.ToString());
                }
            }

            /// <summary>
            /// A by-ref type is unwrapped to its element type first. An explicit float request
            /// narrows to float, and an explicit double request returns the double. A null or
            /// object request returns a float only when Kind is Single. Any other requested type
            /// falls through and gets the boxed double without conversion.
            /// </summary>
            internal override object GetValueAs(Type a)
            {
                if (a != null && a.IsByRef)
                {
                    a = a.GetElementType();
                }
                if (a == typeof(float))
                {
                    return (float)Number;
                }
                if (a == typeof(double))
                {
                    return Number;
                }
                if (a == null || a == typeof(object))
                {
                    if (Kind == ConstantTypeCode.Single)
                    {
                        return (float)Number;
                    }
                }
                return Number;
            }

            /// <summary>
            /// Yields 0 for either zero and 1 for anything else, including NaN and the infinities.
            /// </summary>
            public override IntegerValue ToBool()
            {
                return new IntegerValue(IsZero() ? 0 : 1);
            }

            internal override bool IsTrue()
            {
                return IsNonZero();
            }

            /// <summary>
            /// The unchecked conversions below first truncate toward zero. In the C# unchecked
            /// context, a NaN or out-of-range value gives an unspecified result of the target type
            /// and throws nothing.
            /// </summary>
            public override IntegerValue ToSByte()
            {
                return new IntegerValue((int)(sbyte)Number, ConstantTypeCode.SByte);
            }

            public override IntegerValue ToByte()
            {
                return new IntegerValue((uint)(byte)Number, ConstantTypeCode.Byte);
            }

            public override IntegerValue ToInt16()
            {
                return new IntegerValue((int)(short)Number, ConstantTypeCode.Int16);
            }

            public override IntegerValue ToUInt16()
            {
                return new IntegerValue((uint)(ushort)Number, ConstantTypeCode.UInt16);
            }

            /// <summary>
            /// Truncation toward zero: 3.9 gives 3 and -3.9 gives -3.
            /// </summary>
            public override IntegerValue ToInt32()
            {
                return new IntegerValue((int)Number, ConstantTypeCode.Int32);
            }

            public override IntegerValue ToUInt32()
            {
                return new IntegerValue((uint)Number, ConstantTypeCode.UInt32);
            }

            public override LongValue ToInt64()
            {
                // The result is a LongValue because 64-bit targets need the wider holder.
                return new LongValue((long)Number, ConstantTypeCode.Int64);
            }

            public override LongValue ToUInt64()
            {
                return new LongValue((ulong)Number, ConstantTypeCode.UInt64);
            }

            /// <summary>
            /// The As* conversions forward to the matching To* methods, so for floating values both
            /// families behave the same.
            /// </summary>
            public override IntegerValue AsSByte()
            {
                return ToSByte();
            }

            public override IntegerValue AsInt16()
            {
                return ToInt16();
            }

            public override IntegerValue AsInt32()
            {
                return ToInt32();
            }

            public override LongValue AsInt64()
            {
                return ToInt64();
            }

            public override IntegerValue AsByte()
            {
                return ToByte();
            }

            public override IntegerValue AsUInt16()
            {
                return ToUInt16();
            }

            public override IntegerValue AsUInt32()
            {
                return ToUInt32();
            }

            public override LongValue AsUInt64()
            {
                return ToUInt64();
            }

            /// <summary>
            /// The checked conversions truncate toward zero, then throw OverflowException when the
            /// result or NaN falls outside the target range. For example, 127.9 becomes 127, while
            /// 128.0 throws. Each Alt variant performs the same conversion as its pair.
            /// </summary>
            public override IntegerValue ToSByteChecked()
            {
                return new IntegerValue((int)checked((sbyte)Number), ConstantTypeCode.SByte);
            }

            public override IntegerValue ToSByteCheckedAlt()
            {
                return new IntegerValue((int)checked((sbyte)Number), ConstantTypeCode.SByte);
            }

            public override IntegerValue ToInt16Checked()
            {
                return new IntegerValue((int)checked((short)Number), ConstantTypeCode.Int16);
            }

            public override IntegerValue ToInt16CheckedAlt()
            {
                return new IntegerValue((int)checked((short)Number), ConstantTypeCode.Int16);
            }

            public override IntegerValue ToInt32Checked()
            {
                return new IntegerValue(checked((int)Number), ConstantTypeCode.Int32);
            }

            public override IntegerValue ToInt32CheckedAlt()
            {
                return new IntegerValue(checked((int)Number), ConstantTypeCode.Int32);
            }

            public override LongValue ToInt64Checked()
            {
                return new LongValue(checked((long)Number), ConstantTypeCode.Int64);
            }

            public override LongValue ToInt64CheckedAlt()
            {
                return new LongValue(checked((long)Number), ConstantTypeCode.Int64);
            }

            public override IntegerValue ToByteChecked()
            {
                return new IntegerValue((int)checked((byte)Number), ConstantTypeCode.Byte);
            }

            public override IntegerValue ToByteCheckedAlt()
            {
                return new IntegerValue((int)checked((byte)Number), ConstantTypeCode.Byte);
            }

            /// <summary>
            /// The narrow unsigned results are stored as int, while ToUInt32Checked below passes a
            /// uint and the 64-bit forms pass a long or ulong.
            /// </summary>
            public override IntegerValue ToUInt16Checked()
            {
                return new IntegerValue((int)checked((ushort)Number), ConstantTypeCode.UInt16);
            }

            public override IntegerValue ToUInt16CheckedAlt()
            {
                return new IntegerValue((int)checked((ushort)Number), ConstantTypeCode.UInt16);
            }

            public override IntegerValue ToUInt32Checked()
            {
                return new IntegerValue(checked((uint)Number), ConstantTypeCode.UInt32);
            }

            public override IntegerValue ToUInt32CheckedAlt()
            {
                return new IntegerValue(checked((uint)Number), ConstantTypeCode.UInt32);
            }

            public override LongValue ToUInt64Checked()
            {
                return new LongValue(checked((ulong)Number), ConstantTypeCode.UInt64);
            }

            public override LongValue ToUInt64CheckedAlt()
            {
                return new LongValue(checked((ulong)Number), ConstantTypeCode.UInt64);
            }

            /// <summary>
            /// Rounds to single precision and widens it back: 0.1 becomes about 0.100000001490116
            /// with Kind Single.
            /// </summary>
            public override DoubleValue ToSingle()
            {
                return new DoubleValue((float)Number, ConstantTypeCode.Single);
            }

            /// <summary>
            /// Keeps the value but resets Kind to Double. A Single-kind value therefore becomes
            /// Double-kind without any change in its digits.
            /// </summary>
            public override DoubleValue ToDouble()
            {
                return new DoubleValue((double)Number, ConstantTypeCode.Double);
            }

            /// <summary>
            /// Uses the one-argument double constructor, so the copy's Kind is always Double,
            /// whatever this instance's Kind was.
            /// </summary>
            public override DoubleValue CloneAsDouble()
            {
                return new DoubleValue((double)Number);
            }

            /// <summary>
            /// A 64-bit process converts through AsInt64; otherwise it converts through AsInt32 and
            /// widens. For example, 3e9 converts exactly on 64-bit but gives an unspecified 32-bit
            /// value on 32-bit.
            /// </summary>
            public override LessThanComparer ToIntPtr()
            {
                if (IntPtr.Size == 8)
                {
                    return new LessThanComparer(AsInt64().Value.SignedValue);
                }
                return new LessThanComparer((long)AsInt32().Payload.SignedValue);
            }

            /// <summary>
            /// The unsigned counterpart of ToIntPtr. Negative or out-of-range inputs give
            /// unspecified results of the chosen width instead of throwing.
            /// </summary>
            public override LessThanComparer ToUIntPtr()
            {
                if (IntPtr.Size == 8)
                {
                    return new LessThanComparer(AsUInt64().Value.UnsignedValue);
                }
                return new LessThanComparer((ulong)AsUInt32().Payload.UnsignedValue);
            }

            /// <summary>
            /// Uses the checked conversions, so an out-of-range value throws OverflowException. The
            /// range that applies depends on IntPtr.Size.
            /// </summary>
            public override LessThanComparer ToIntPtrChecked()
            {
                if (IntPtr.Size == 8)
                {
                    return new LessThanComparer(ToInt64Checked().Value.SignedValue);
                }
                return new LessThanComparer((long)ToInt32Checked().Payload.SignedValue);
            }

            public override LessThanComparer ToUIntPtrChecked()
            {
                if (IntPtr.Size == 8)
                {
                    return new LessThanComparer(ToUInt64Checked().Value.UnsignedValue);
                }
                return new LessThanComparer((ulong)ToUInt32Checked().Payload.UnsignedValue);
            }

            public override LessThanComparer ToIntPtrCheckedAlt()
            {
                if (IntPtr.Size == 8)
                {
                    return new LessThanComparer(ToInt64CheckedAlt().Value.SignedValue);
                }
                return new LessThanComparer((long)ToInt32CheckedAlt().Payload.SignedValue);
            }

            public override LessThanComparer ToUIntPtrCheckedAlt()
            {
                if (IntPtr.Size == 8)
                {
                    return new LessThanComparer(ToUInt64CheckedAlt().Value.UnsignedValue);
                }
                return new LessThanComparer((ulong)ToUInt32CheckedAlt().Payload.UnsignedValue);
            }

            /// <summary>
            /// A Single-kind value is negated and rounded through the float constructor, so it
            /// stays Single. Every other kind comes back as Double.
            /// </summary>
            public override ArithmeticOperand Negate2()
            {
                if (Kind == ConstantTypeCode.Single)
                {
                    return new DoubleValue((float)(-Number));
                }
                return new DoubleValue((double)(-Number));
            }

            /// <summary>
            /// The result always has Kind Double, even when both inputs are Single: 1.5f plus 2.5f
            /// gives a Double-kind 4.0. Combine and Accumulate compute the same sum.
            /// </summary>
            public override ArithmeticOperand Add2(ArithmeticOperand a)
            {
                if (a.IsReference())
                {
                    a = a.Resolve();
                }
                // The cast below relies on this test. A non-double operand, an integer included,
                // throws rather than being converted.
                if (a.IsDouble())
                {
                    return new DoubleValue(Number + ((DoubleValue)a).Number);
                }
                throw new InvalidOperandException();
            }

            public override ArithmeticOperand Combine(ArithmeticOperand a)
            {
                if (a.IsReference())
                {
                    a = a.Resolve();
                }
                if (a.IsDouble())
                {
                    return new DoubleValue(Number + ((DoubleValue)a).Number);
                }
                throw new InvalidOperandException();
            }

            public override ArithmeticOperand Accumulate(ArithmeticOperand a)
            {
                if (a.IsReference())
                {
                    a = a.Resolve();
                }
                if (a.IsDouble())
                {
                    return new DoubleValue(Number + ((DoubleValue)a).Number);
                }
                throw new InvalidOperandException();
            }

            /// <summary>
            /// Subtracts a from this value: 5.0 minus 2.0 gives 3.0. Deduct and Difference compute
            /// the same result.
            /// </summary>
            public override ArithmeticOperand Subtract2(ArithmeticOperand a)
            {
                if (a.IsReference())
                {
                    a = a.Resolve();
                }
                if (a.IsDouble())
                {
                    return new DoubleValue(Number - ((DoubleValue)a).Number);
                }
                throw new InvalidOperandException();
            }

            public override ArithmeticOperand Deduct(ArithmeticOperand a)
            {
                if (a.IsReference())
                {
                    a = a.Resolve();
                }
                if (a.IsDouble())
                {
                    return new DoubleValue(Number - ((DoubleValue)a).Number);
                }
                throw new InvalidOperandException();
            }

            public override ArithmeticOperand Difference(ArithmeticOperand a)
            {
                if (a.IsReference())
                {
                    a = a.Resolve();
                }
                if (a.IsDouble())
                {
                    return new DoubleValue(Number - ((DoubleValue)a).Number);
                }
                throw new InvalidOperandException();
            }

            /// <summary>
            /// Follows IEEE rules with no overflow check: 1e308 times 10 gives positive infinity,
            /// and the result's Kind is Double.
            /// </summary>
            public override ArithmeticOperand Multiply2(ArithmeticOperand a)
            {
                if (a.IsReference())
                {
                    a = a.Resolve();
                }
                if (a.IsDouble() && a.IsDouble())
                {
                    return new DoubleValue(Number * ((DoubleValue)a).Number);
                }
                throw new InvalidOperandException();
            }
        }
    }
}
