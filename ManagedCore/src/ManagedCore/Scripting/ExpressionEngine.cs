/*
 * Folds constant integer operations in the expression engine, covering XOR, the three shifts,
 * equality and signed and unsigned ordering. Each IntConstant operation first resolves a reference
 * operand with Resolve. It computes directly when both sides are IntConstant, hands the work to
 * WideConstant when the other side is wide, and otherwise throws TypeMismatchException.
 * IntegralConstant keeps a 64-bit Int64Union plus a PrimitiveKind. It turns that pair into
 * narrower IntConstant values, into boxed CLR objects, or into enum instances, choosing the view
 * of Data by the kind or by the requested type.
 */
using System;

namespace ManagedCore.Scripting {
    internal partial class ExpressionEngine {

        #region IntConstant

        // Int32 constant.
        private partial class IntConstant : ExpressionEngine.Constant {

            /// <summary>
            /// XOR is commutative, so a wide operand can simply run its own Xor with this and the
            /// result is the same.
            /// </summary>
            public override Value Xor(Value a) {
                // The operand may be a ReferenceValue, so it is resolved before the type tests;
                // otherwise a referenced int would fall through to the mismatch exception.
                if (a.IsReference()) a = a.Resolve();

                if (a.IsIntConstant())
                    return new IntConstant(this.q4oQ7E8Ly6J.AsInt32 ^ ((IntConstant) a).q4oQ7E8Ly6J.AsInt32);

                else if (a.IsWideConstant())
                    return ((WideConstant) a).Xor(this);

                else
                    throw new TypeMismatchException();
            }

            /// <summary>
            /// C# masks an int shift count to its low five bits, so a count of 33 shifts by 1 (1
            /// &lt;&lt; 33 gives 2). With a wide operand the order of operands matters, so
            /// ReverseShiftLeft is called with this as the value being shifted.
            /// </summary>
            public override Value ShiftLeft(Value a) {
                if (a.IsReference()) a = a.Resolve();

                if (a.IsIntConstant())
                    return new IntConstant(this.q4oQ7E8Ly6J.AsInt32 << ((IntConstant) a).q4oQ7E8Ly6J.AsInt32);

                else if (a.IsWideConstant())
                    return ((WideConstant) a).ReverseShiftLeft(this);

                else
                    throw new TypeMismatchException();
            }

            /// <summary>
            /// This is an arithmetic shift on the AsInt32 view, so the sign is kept; -8 &gt;&gt; 1
            /// gives -4. A wide right-hand side goes through ReverseShiftRight so that this stays
            /// the left operand.
            /// </summary>
            public override Value ShiftRight(Value a) {
                if (a.IsReference()) a = a.Resolve();

                if (a.IsIntConstant())
                    return new IntConstant(this.q4oQ7E8Ly6J.AsInt32 >> ((IntConstant) a).q4oQ7E8Ly6J.AsInt32);

                else if (a.IsWideConstant())
                    return ((WideConstant) a).ReverseShiftRight(this);

                else
                    throw new TypeMismatchException();
            }

            /// <summary>
            /// Shifting the AsUInt32 view fills with zeros: a view of 4294967288 shifted by 1 gives
            /// 2147483644, where the signed form would give -4. The count is still read through the
            /// operand's AsInt32 view.
            /// </summary>
            public override Value UnsignedShiftRight(Value a) {
                if (a.IsReference()) a = a.Resolve();

                if (a.IsIntConstant())
                    return new IntConstant(this.q4oQ7E8Ly6J.AsUInt32 >> ((IntConstant) a).q4oQ7E8Ly6J.AsInt32);

                else if (a.IsWideConstant())
                    return ((WideConstant) a).ReverseUnsignedShiftRight(this);

                else
                    throw new TypeMismatchException();
            }

            /// <summary>
            /// SByte, Int16, Int32 and Boolean kinds print through the signed view. All other
            /// kinds, such as Byte, Char, UInt16 and UInt32, print through AsUInt32 and so never
            /// show a minus sign.
            /// </summary>
            public override string ToString() {
                switch (this.RNHQ75nItJj) {
                    case PrimitiveKind.SByte:
                    case PrimitiveKind.Int16:
                    case PrimitiveKind.Int32:
                    case PrimitiveKind.Boolean:

                        return this.q4oQ7E8Ly6J.AsInt32.ToString();

                    default:

                        return this.q4oQ7E8Ly6J.AsUInt32.ToString();
                }
            }

            /// <summary>
            /// A constant is already its own final value, so resolving it returns the same
            /// instance.
            /// </summary>
            internal override Value Resolve() {
                return this;
            }

            internal override bool IsConstant() {
                return true;
            }

            /// <summary>
            /// Unknown and reference operands are handed to their own IsEqualTo with this, so that
            /// the rule for those categories stays in one place. A numeric constant that is not an
            /// IntConstant is cast to WideConstant, so any other constant type would throw at that
            /// cast.
            /// </summary>
            internal override bool IsEqualTo(Value a) {
                if (a.IsUnknown()) return ((UnknownValue) a).IsEqualTo(this);
                else if (a.IsReference()) return ((ReferenceValue) a).IsEqualTo(this);

                Value b = a.Resolve();

                if (!b.IsConstant()) return false;
                if (b.IsNonNumeric()) return false;

                if (b.IsIntConstant()) return (this.q4oQ7E8Ly6J.AsInt32 == ((IntConstant) b).q4oQ7E8Ly6J.AsInt32);
                else return ((WideConstant) b).IsEqualTo(this);
            }

            private static Constant AsConstant(Value a) {
                Constant b = a as Constant;

                if (b == null && a.IsReference())
                    b = a.Resolve() as Constant;

                return b;
            }

            /// <summary>
            /// This is not the negation of IsEqualTo. Against an unknown value both methods can
            /// return false, because inequality cannot be shown. The int comparison uses the
            /// AsUInt32 views, which differ exactly when the values differ.
            /// </summary>
            internal override bool IsNotEqualTo(Value a) {
                if (a.IsUnknown()) return false;
                else if (a.IsReference()) return ((ReferenceValue) a).IsNotEqualTo(this);

                Value b = a.Resolve();

                if (!b.IsConstant()) return false;
                if (b.IsNonNumeric()) return false;

                if (b.IsIntConstant()) return (this.q4oQ7E8Ly6J.AsUInt32 != ((IntConstant) b).q4oQ7E8Ly6J.AsUInt32);
                else return ((WideConstant) b).IsNotEqualTo(this);
            }

            /// <summary>
            /// A wide operand is handled by swapping sides: this &gt;= a is asked as
            /// a.LessOrEqual(this).
            /// </summary>
            public override bool GreaterOrEqual(Value a) {
                if (a.IsReference()) a = a.Resolve();

                if (a.IsIntConstant())
                    return this.q4oQ7E8Ly6J.AsInt32 >= ((IntConstant) a).q4oQ7E8Ly6J.AsInt32;

                else if (a.IsWideConstant())
                    return ((WideConstant) a).LessOrEqual(this);

                else
                    throw new TypeMismatchException();
            }

            /// <summary>
            /// The comparison runs on the AsUInt32 views, so a view of 4294967295 counts as greater
            /// than 1, where the signed comparison would rank the same bits as -1, which is less. A
            /// wide operand is asked LessOrEqualUnsigned(this).
            /// </summary>
            public override bool GreaterOrEqualUnsigned(Value a) {
                if (a.IsReference()) a = a.Resolve();

                if (a.IsIntConstant())
                    return this.q4oQ7E8Ly6J.AsUInt32 >= ((IntConstant) a).q4oQ7E8Ly6J.AsUInt32;

                else if (a.IsWideConstant())
                    return ((WideConstant) a).LessOrEqualUnsigned(this);

                else
                    throw new TypeMismatchException();
            }

            /// <summary>
            /// Signed; with a wide operand, this &gt; a becomes a.LessThan(this).
            /// </summary>
            public override bool GreaterThan(Value a) {
                if (a.IsReference()) a = a.Resolve();

                if (a.IsIntConstant())
                    return this.q4oQ7E8Ly6J.AsInt32 > ((IntConstant) a).q4oQ7E8Ly6J.AsInt32;

                else if (a.IsWideConstant())
                    return ((WideConstant) a).LessThan(this);

                else
                    throw new TypeMismatchException();
            }

            /// <summary>
            /// Unsigned counterpart of GreaterThan; with a wide operand it becomes
            /// a.LessThanUnsigned(this).
            /// </summary>
            public override bool GreaterThanUnsigned(Value a) {
                if (a.IsReference()) a = a.Resolve();

                if (a.IsIntConstant())
                    return this.q4oQ7E8Ly6J.AsUInt32 > ((IntConstant) a).q4oQ7E8Ly6J.AsUInt32;

                else if (a.IsWideConstant())
                    return ((WideConstant) a).LessThanUnsigned(this);

                else
                    throw new TypeMismatchException();
            }

            /// <summary>
            /// Signed; with a wide operand, this &lt;= a becomes a.GreaterOrEqual(this).
            /// </summary>
            public override bool LessOrEqual(Value a) {
                if (a.IsReference()) a = a.Resolve();

                if (a.IsIntConstant())
                    return this.q4oQ7E8Ly6J.AsInt32 <= ((IntConstant) a).q4oQ7E8Ly6J.AsInt32;

                else if (a.IsWideConstant())
                    return ((WideConstant) a).GreaterOrEqual(this);

                else
                    throw new TypeMismatchException();
            }

            /// <summary>
            /// Unsigned; with a wide operand it becomes a.GreaterOrEqualUnsigned(this).
            /// </summary>
            public override bool LessOrEqualUnsigned(Value a) {
                if (a.IsReference()) a = a.Resolve();

                if (a.IsIntConstant())
                    return this.q4oQ7E8Ly6J.AsUInt32 <= ((IntConstant) a).q4oQ7E8Ly6J.AsUInt32;

                else if (a.IsWideConstant())
                    return ((WideConstant) a).GreaterOrEqualUnsigned(this);

                else
                    throw new TypeMismatchException();
            }

            /// <summary>
            /// Signed; with a wide operand, this &lt; a becomes a.GreaterThan(this).
            /// </summary>
            public override bool LessThan(Value a) {
                if (a.IsReference()) a = a.Resolve();

                if (a.IsIntConstant())
                    return this.q4oQ7E8Ly6J.AsInt32 < ((IntConstant) a).q4oQ7E8Ly6J.AsInt32;

                else if (a.IsWideConstant())
                    return ((WideConstant) a).GreaterThan(this);

                else
                    throw new TypeMismatchException();
            }

            /// <summary>
            /// Unsigned; with a wide operand it becomes a.GreaterThanUnsigned(this).
            /// </summary>
            public override bool LessThanUnsigned(Value a) {
                if (a.IsReference()) a = a.Resolve();

                if (a.IsIntConstant())
                    return this.q4oQ7E8Ly6J.AsUInt32 < ((IntConstant) a).q4oQ7E8Ly6J.AsUInt32;

                else if (a.IsWideConstant())
                    return ((WideConstant) a).GreaterThanUnsigned(this);

                else
                    throw new TypeMismatchException();
            }
        }

        #endregion

        #region IntegralConstant

        // Any integral constant.
        private partial class IntegralConstant : Constant {

            /// <summary>
            /// Data holds the value, read through different typed views; Kind decides which view
            /// ToObject, IsZero and ConvertTo use.
            /// </summary>
            public Int64Union Data;
            public PrimitiveKind Kind;

            /// <summary>
            /// The argument must be an IntegralConstant or the cast throws. Only Data and Kind are
            /// copied, and Category is left as it was.
            /// </summary>
            internal override void CopyFrom(Value a) {
                this.Data = ((IntegralConstant) a).Data;
                this.Kind = ((IntegralConstant) a).Kind;
            }

            internal override void Assign(Value a) {
                this.CopyFrom(a);
            }

            /// <summary>
            /// A signed 64-bit source gets the Int64 kind, while the UInt64 constructor uses
            /// Natural; IsZero reads the signed view only for Int64.
            /// </summary>
            public IntegralConstant(Int64 a) {
                this.Category = ValueCategory.Integral;
                this.Data.AsInt64 = a;
                this.Kind = PrimitiveKind.Int64;
            }

            /// <summary>
            /// The copy constructor also takes the source's Category, which the other constructors
            /// always set to Integral.
            /// </summary>
            public IntegralConstant(IntegralConstant a) {
                this.Category = a.Category;
                this.Data.AsInt64 = a.Data.AsInt64;
                this.Kind = a.Kind;
            }

            public override Constant Clone() {
                return new IntegralConstant(this);
            }

            public IntegralConstant(Int64 a, PrimitiveKind b) {
                this.Category = ValueCategory.Integral;
                this.Data.AsInt64 = a;
                this.Kind = b;
            }

            public IntegralConstant(UInt64 a) {
                this.Category = ValueCategory.Integral;
                this.Data.AsUInt64 = a;
                this.Kind = PrimitiveKind.Natural;
            }

            public IntegralConstant(UInt64 a, PrimitiveKind b) {
                this.Category = ValueCategory.Integral;
                this.Data.AsUInt64 = a;
                this.Kind = b;
            }

            /// <summary>
            /// Only the Int64 kind is tested through AsInt64; every other kind is tested through
            /// AsUInt64. Both tests check that the value is zero.
            /// </summary>
            public override bool IsZero() {
                if (this.Kind == PrimitiveKind.Int64)
                    return (this.Data.AsInt64 == (long) 0);

                else
                    return (this.Data.AsUInt64 == (ulong) 0);
            }

            public override bool IsNonZero() {
                return !IsZero();
            }

            /// <summary>
            /// The Enum target returns a clone that keeps the current Kind and performs no
            /// conversion. Any target not listed, such as a floating kind, throws an Exception
            /// whose message is the TruncationNotSupported code.
            /// </summary>
            public override Value ConvertTo(PrimitiveKind a) {
                switch (a) {
                    case PrimitiveKind.Int64: return this.ToInt64();
                    case PrimitiveKind.Natural: return this.ToUInt64();
                    case PrimitiveKind.Boolean: return this.ToBoolean();
                    case PrimitiveKind.Char: return this.ToChar();
                    case PrimitiveKind.SByte: return this.ToSByte();
                    case PrimitiveKind.Byte: return this.ToByte();
                    case PrimitiveKind.Int16: return this.ToInt16();
                    case PrimitiveKind.UInt16: return this.ToUInt16();
                    case PrimitiveKind.Int32: return this.ToInt32();
                    case PrimitiveKind.UInt32: return this.ToUInt32();
                    case PrimitiveKind.Enum: return this.Clone();
                    default: throw new System.Exception(ErrorCode.TruncationNotSupported.ToString());
                }
            }

            /// <summary>
            /// Converts the value to an object of the requested type; byref types are unwrapped first.
            /// </summary>
            internal override object ToObject(System.Type a) {
                // A by-ref parameter type such as int& is replaced by its element type int, so the
                // branches below match it.
                if (a != null && a.IsByRef) a = a.GetElementType();

                // With no target, or a target of object, the boxed type follows Kind: Boolean
                // becomes bool and Char becomes char. Enum and any other kind fall back to Int64.
                if (a == null || a == typeof(object)) {
                    switch (this.Kind) {
                        case PrimitiveKind.Int64: return this.Data.AsInt64;
                        case PrimitiveKind.Natural: return this.Data.AsUInt64;
                        case PrimitiveKind.Boolean: return this.IsNonZero();
                        case PrimitiveKind.SByte: return this.Data.AsSByte;
                        case PrimitiveKind.Int16: return this.Data.AsInt16;
                        case PrimitiveKind.Int32: return this.Data.AsInt32;
                        case PrimitiveKind.Byte: return this.Data.AsByte;
                        case PrimitiveKind.UInt32: return this.Data.AsUInt32;
                        case PrimitiveKind.UInt16: return this.Data.AsUInt16;
                        case PrimitiveKind.Char: return (char) this.Data.AsInt32;

                        default: return this.Data.AsInt64;
                    }
                } else if (a == typeof(int)) {
                    return this.Data.AsInt32;
                } else if (a == typeof(uint)) {
                    return this.Data.AsUInt32;
                } else if (a == typeof(Int16)) {
                    return this.Data.AsInt16;
                } else if (a == typeof(UInt16)) {
                    return this.Data.AsUInt16;
                } else if (a == typeof(byte)) {
                    return this.Data.AsByte;
                } else if (a == typeof(sbyte)) {
                    return this.Data.AsSByte;
                } else if (a == typeof(bool)) {
                    return !this.IsZero();
                } else if (a == typeof(Int64)) {
                    return this.Data.AsInt64;
                } else if (a == typeof(UInt64)) {
                    return this.Data.AsUInt64;
                } else if (a == typeof(char)) {
                    return (Char) this.Data.AsInt64;
                } else if (a.IsEnum) {
                    return this.ToEnum(a);
                } else {
                    // Types other than integral types, bool, char and enums cannot be produced
                    // from an integral constant.
                    throw new TypeMismatchException();
                }
            }

            /// <summary>
            /// Enum.ToObject receives a value of the same type as the enum's underlying type; for
            /// example, an enum backed by byte is built from the AsByte view. A char underlying
            /// type is passed as ushort, and an unmatched type falls back to the Int64 view.
            /// </summary>
            internal System.Object ToEnum(System.Type a) {
                System.Type b = System.Enum.GetUnderlyingType(a);

                if (b == typeof(int)) {
                    return System.Enum.ToObject(a, this.Data.AsInt32);
                } else if (b == typeof(uint)) {
                    return System.Enum.ToObject(a, this.Data.AsUInt32);
                } else if (b == typeof(Int16)) {
                    return System.Enum.ToObject(a, this.Data.AsInt16);
                } else if (b == typeof(UInt16)) {
                    return System.Enum.ToObject(a, this.Data.AsUInt16);
                } else if (b == typeof(byte)) {
                    return System.Enum.ToObject(a, this.Data.AsByte);
                } else if (b == typeof(sbyte)) {
                    return System.Enum.ToObject(a, this.Data.AsSByte);
                } else if (b == typeof(Int64)) {
                    return System.Enum.ToObject(a, this.Data.AsInt64);
                } else if (b == typeof(UInt64)) {
                    return System.Enum.ToObject(a, this.Data.AsUInt64);
                } else if (b == typeof(char)) {
                    return System.Enum.ToObject(a, (ushort) this.Data.AsInt32);
                } else {
                    return System.Enum.ToObject(a, this.Data.AsInt64);
                }
            }

            /// <summary>
            /// The result is 0 for zero and 1 for any other value, so 5 and -3 both become 1.
            /// </summary>
            public override IntConstant ToBoolean() {
                return new IntConstant(this.IsZero() == true ? 0 : 1);
            }

            internal override bool IsTrue() {
                return this.IsNonZero();
            }

            /// <summary>
            /// The result keeps the UInt16 view, widened without a sign, under the Char kind.
            /// </summary>
            public IntConstant ToChar() {
                return new IntConstant((UInt32) this.Data.AsUInt16, PrimitiveKind.Char);
            }

            /// <summary>
            /// The sign is kept: an AsSByte of -1 becomes Int32 -1 with the SByte kind, which
            /// ToString then prints signed.
            /// </summary>
            public override IntConstant ToSByte() {
                return new IntConstant((Int32) this.Data.AsSByte, PrimitiveKind.SByte);
            }

            /// <summary>
            /// The result is zero-extended: an AsByte of 255 stays 255 with the Byte kind.
            /// </summary>
            public override IntConstant ToByte() {
                return new IntConstant((UInt32) this.Data.AsByte, PrimitiveKind.Byte);
            }

            /// <summary>
            /// The AsInt16 view is widened with its sign kept and tagged Int16.
            /// </summary>
            public override IntConstant ToInt16() {
                return new IntConstant((Int32) this.Data.AsInt16, PrimitiveKind.Int16);
            }

            /// <summary>
            /// The AsUInt16 view is widened without a sign and tagged UInt16.
            /// </summary>
            public override IntConstant ToUInt16() {
                return new IntConstant((UInt32) this.Data.AsUInt16, PrimitiveKind.UInt16);
            }

            /// <summary>
            /// The result reads the AsInt32 view directly, with no widening, under the Int32 kind.
            /// </summary>
            public override IntConstant ToInt32() {
                return new IntConstant(this.Data.AsInt32, PrimitiveKind.Int32);
            }
        }
        #endregion
    }
}
