using System;
using System.Runtime.InteropServices;

namespace ManagedCore.Scripting {
    // The declarations that ExpressionEngine.cs uses and that it does not declare itself. This is
    // the value model of an obfuscator's code-virtualisation runtime; its loader and dispatch loop
    // are not part of this tree, and nothing here runs any code.
    internal partial class ExpressionEngine {

        internal enum PrimitiveKind {
            Boolean,
            Char,
            SByte,
            Byte,
            Int16,
            UInt16,
            Int32,
            UInt32,
            Int64,
            Natural,
            Enum
        }

        internal enum ValueCategory {
            Integral
        }

        internal enum ErrorCode {
            TruncationNotSupported
        }

        [StructLayout(LayoutKind.Explicit)]
        internal struct Int32Union {
            [FieldOffset(0)] public Int32 AsInt32;
            [FieldOffset(0)] public UInt32 AsUInt32;
        }

        [StructLayout(LayoutKind.Explicit)]
        internal struct Int64Union {
            [FieldOffset(0)] public Int64 AsInt64;
            [FieldOffset(0)] public UInt64 AsUInt64;
            [FieldOffset(0)] public Int32 AsInt32;
            [FieldOffset(0)] public UInt32 AsUInt32;
            [FieldOffset(0)] public Int16 AsInt16;
            [FieldOffset(0)] public UInt16 AsUInt16;
            [FieldOffset(0)] public SByte AsSByte;
            [FieldOffset(0)] public Byte AsByte;
        }

        // Thrown when an operation does not support the operand's kind.
        internal class TypeMismatchException : Exception {
        }

        internal abstract class Value {
            public ValueCategory Category;

            internal virtual bool IsReference() {
                return false;
            }

            internal virtual bool IsIntConstant() {
                return false;
            }

            internal virtual bool IsWideConstant() {
                return false;
            }

            internal virtual bool IsNonNumeric() {
                return false;
            }

            internal virtual bool IsUnknown() {
                return false;
            }

            internal virtual Value Resolve() {
                throw new TypeMismatchException();
            }

            internal virtual bool IsConstant() {
                return false;
            }

            internal virtual bool IsEqualTo(Value a) {
                throw new TypeMismatchException();
            }

            internal virtual bool IsNotEqualTo(Value a) {
                throw new TypeMismatchException();
            }

            internal virtual void CopyFrom(Value a) {
                throw new TypeMismatchException();
            }

            internal virtual void Assign(Value a) {
                throw new TypeMismatchException();
            }

            internal virtual object ToObject(System.Type a) {
                throw new TypeMismatchException();
            }

            internal virtual bool IsTrue() {
                throw new TypeMismatchException();
            }
        }

        private abstract class Constant : Value {
            public virtual Value Xor(Value a) {
                throw new TypeMismatchException();
            }

            public virtual bool GreaterOrEqual(Value a) {
                throw new TypeMismatchException();
            }

            public virtual bool GreaterOrEqualUnsigned(Value a) {
                throw new TypeMismatchException();
            }

            public virtual bool GreaterThan(Value a) {
                throw new TypeMismatchException();
            }

            public virtual bool GreaterThanUnsigned(Value a) {
                throw new TypeMismatchException();
            }

            public virtual bool LessOrEqual(Value a) {
                throw new TypeMismatchException();
            }

            public virtual bool LessOrEqualUnsigned(Value a) {
                throw new TypeMismatchException();
            }

            public virtual bool LessThan(Value a) {
                throw new TypeMismatchException();
            }

            public virtual bool LessThanUnsigned(Value a) {
                throw new TypeMismatchException();
            }

            public virtual Constant Clone() {
                throw new TypeMismatchException();
            }

            public virtual Value ShiftLeft(Value a) {
                throw new TypeMismatchException();
            }

            public virtual bool IsZero() {
                throw new TypeMismatchException();
            }

            public virtual bool IsNonZero() {
                throw new TypeMismatchException();
            }

            public virtual Value ConvertTo(PrimitiveKind a) {
                throw new TypeMismatchException();
            }

            public virtual IntConstant ToBoolean() {
                throw new TypeMismatchException();
            }

            public virtual IntConstant ToSByte() {
                throw new TypeMismatchException();
            }

            public virtual IntConstant ToByte() {
                throw new TypeMismatchException();
            }

            public virtual IntConstant ToInt16() {
                throw new TypeMismatchException();
            }

            public virtual IntConstant ToUInt16() {
                throw new TypeMismatchException();
            }

            public virtual IntConstant ToInt32() {
                throw new TypeMismatchException();
            }

            public virtual Value ShiftRight(Value a) {
                throw new TypeMismatchException();
            }

            public virtual Value UnsignedShiftRight(Value a) {
                throw new TypeMismatchException();
            }

            public virtual IntegralConstant ToInt64() {
                throw new TypeMismatchException();
            }

            public virtual IntegralConstant ToUInt64() {
                throw new TypeMismatchException();
            }

            public virtual IntConstant ToUInt32() {
                throw new TypeMismatchException();
            }
        }

        private partial class IntConstant : Constant {
            public Int32Union q4oQ7E8Ly6J;
            public PrimitiveKind RNHQ75nItJj;

            public IntConstant(Int32 a) {
                this.q4oQ7E8Ly6J.AsInt32 = a;
                this.RNHQ75nItJj = PrimitiveKind.Int32;
            }

            public IntConstant(UInt32 a) {
                this.q4oQ7E8Ly6J.AsUInt32 = a;
                this.RNHQ75nItJj = PrimitiveKind.UInt32;
            }

            public IntConstant(Int32 a, PrimitiveKind b) {
                this.q4oQ7E8Ly6J.AsInt32 = a;
                this.RNHQ75nItJj = b;
            }

            public IntConstant(UInt32 a, PrimitiveKind b) {
                this.q4oQ7E8Ly6J.AsUInt32 = a;
                this.RNHQ75nItJj = b;
            }
        }

        private partial class WideConstant : Constant {
            public Value ReverseShiftLeft(IntConstant a) {
                throw new TypeMismatchException();
            }

            public Value ReverseShiftRight(IntConstant a) {
                throw new TypeMismatchException();
            }

            public Value ReverseUnsignedShiftRight(IntConstant a) {
                throw new TypeMismatchException();
            }
        }

        internal abstract class ReferenceValue : Value {
        }

        internal abstract class UnknownValue : Value {
        }
    }
}
