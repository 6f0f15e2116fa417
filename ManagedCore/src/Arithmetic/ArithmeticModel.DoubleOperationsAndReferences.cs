/*
 * Implements multiplication, division, remainder and ordered comparison for a double-valued
 * operand, and defines the reference operands that name a storage location rather than hold a
 * value. Each DoubleValue operation first swaps a reference operand for the value it points at,
 * then requires a double and returns a new DoubleValue, throwing InvalidOperandException for any
 * other kind. The reference types cover a frame slot, a one-dimensional array element and a
 * reflected field. Each one reads through Resolve, writes through Store, and on AssignFrom either
 * rebinds to another reference of its own kind or stores the source. Equality between references
 * compares the location they name, not the value stored there.
 */
using System;
using System.Reflection;

namespace Arithmetic
{
    partial class ArithmeticModel
    {
        partial class DoubleValue : ArithmeticBase
        {
            /// <summary>
            /// A reference operand is first replaced by the value it points at, so a slot or field
            /// holding a double multiplies like a literal one. Any operand that is not a double
            /// after that throws InvalidOperandException. The result is always a new DoubleValue.
            /// Example: 2.5 times a reference to 4.0 resolves the reference to 4.0 and returns
            /// 10.0.
            /// </summary>
            public override ArithmeticOperand Multiply(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return new DoubleValue(
                      Number * ((DoubleValue)operand).Number
                    );
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Same steps and same result as Multiply: resolve a reference, require a double,
            /// return the product in a new DoubleValue, otherwise throw.
            /// </summary>
            public override ArithmeticOperand Scale(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return new DoubleValue(
                      Number * ((DoubleValue)operand).Number
                    );
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Division follows IEEE double rules, so a zero divisor does not throw: 1.0 / 0.0
            /// gives positive infinity and 0.0 / 0.0 gives NaN. The only exception here comes from
            /// an operand that is not a double after resolving.
            /// </summary>
            public override ArithmeticOperand Divide(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return new DoubleValue(
                      Number / ((DoubleValue)operand).Number
                    );
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Identical to Divide, with no truncation to a whole number, so 7.0 quotient 2.0 gives
            /// 3.5.
            /// </summary>
            public override ArithmeticOperand Quotient(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return new DoubleValue(
                      Number / ((DoubleValue)operand).Number
                    );
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Uses the C# % operator, whose result takes the sign of the left value: 7.5 % 2.0 is
            /// 1.5 and -7.5 % 2.0 is -1.5. A zero right value gives NaN rather than an exception.
            /// </summary>
            public override ArithmeticOperand Modulo(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return new DoubleValue(
                      Number % ((DoubleValue)operand).Number
                    );
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Same computation as Modulo, so it shares the sign rule and the NaN result for a zero
            /// right value.
            /// </summary>
            public override ArithmeticOperand Remainder(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return new DoubleValue(
                      Number % ((DoubleValue)operand).Number
                    );
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Addition, subtraction, negation, power and the bitwise and shift operations below
            /// are not supported for this value kind. Each throws InvalidOperandException without
            /// inspecting the operand, so even a null argument ends in that exception.
            /// </summary>
            public override ArithmeticOperand Add(ArithmeticOperand operand)
            {
                throw new InvalidOperandException();
            }
            public override ArithmeticOperand Subtract(ArithmeticOperand operand)
            {
                throw new InvalidOperandException();
            }
            public override ArithmeticOperand Negate()
            {
                throw new InvalidOperandException();
            }
            public override ArithmeticOperand Power(ArithmeticOperand operand)
            {
                throw new InvalidOperandException();
            }
            public override ArithmeticOperand BitwiseAnd(ArithmeticOperand operand)
            {
                throw new InvalidOperandException();
            }
            public override ArithmeticOperand BitwiseOr(ArithmeticOperand operand)
            {
                throw new InvalidOperandException();
            }
            public override ArithmeticOperand ShiftLeft(ArithmeticOperand operand)
            {
                throw new InvalidOperandException();
            }
            /// <summary>
            /// A double is already a value, so resolving returns the same instance. This lets
            /// IsEqualTo call Resolve on any non-reference operand without a special case.
            /// </summary>
            internal override ArithmeticOperand Resolve()
            {
                return this;
            }
            /// <summary>
            /// A null operand, as judged by IsNull, is never equal. A reference operand is handed
            /// to the reference's own IsEqualTo with this value as the argument, so that reference
            /// kind sets the rule. Any other operand must resolve to a double; other kinds give
            /// false rather than throwing. The comparison is exact, so 0.1 + 0.2 does not equal
            /// 0.3, and NaN equals nothing, not even NaN.
            /// </summary>
            internal override bool IsEqualTo(ArithmeticOperand operand)
            {
                if (operand.IsNull()) return false;
                if (operand.IsReference())
                {
                    return ((ReferenceValue)operand).IsEqualTo(this);
                }
                ArithmeticOperand resolved = operand.Resolve();
                if (!resolved.IsDouble()) return false;
                return Number == ((DoubleValue)resolved).Number;
            }
            /// <summary>
            /// Mirrors IsEqualTo, including false for a null operand and for a non-double operand,
            /// so for those inputs IsEqualTo and IsNotEqualTo both answer false. Between two
            /// doubles, NaN is not equal to anything, so this returns true.
            /// </summary>
            internal override bool IsNotEqualTo(ArithmeticOperand operand)
            {
                if (operand.IsNull()) return false;
                if (operand.IsReference())
                {
                    return ((ReferenceValue)operand).IsNotEqualTo(this);
                }
                ArithmeticOperand resolved = operand.Resolve();
                if (!resolved.IsDouble()) return false;
                return Number != ((DoubleValue)resolved).Number;
            }
            /// <summary>
            /// Ordered comparisons resolve a reference and then apply the C# operator, so any
            /// comparison involving NaN is false. Unlike equality, an operand that is not a double
            /// throws InvalidOperandException instead of returning false.
            /// </summary>
            public override bool GreaterOrEqual(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return Number >= ((DoubleValue)operand).Number;
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Same test as GreaterOrEqual: 3.0 is at least 3.0, so this returns true.
            /// </summary>
            public override bool AtLeast(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return Number >= ((DoubleValue)operand).Number;
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Strict comparison: 3.0 greater than 3.0 is false.
            /// </summary>
            public override bool GreaterThan(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return Number > ((DoubleValue)operand).Number;
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Same test as GreaterThan.
            /// </summary>
            public override bool IsAbove(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return Number > ((DoubleValue)operand).Number;
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Same test as AtLeast with the direction reversed: 3.0 less or equal 3.0 is true.
            /// </summary>
            public override bool LessOrEqual(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return Number <= ((DoubleValue)operand).Number;
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Same test as LessOrEqual.
            /// </summary>
            public override bool IsAtMost(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return Number <= ((DoubleValue)operand).Number;
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Strict comparison: 3.0 less than 3.0 is false.
            /// </summary>
            public override bool LessThan(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return Number < ((DoubleValue)operand).Number;
                }
                throw new InvalidOperandException();
            }
            /// <summary>
            /// Same test as LessThan.
            /// </summary>
            public override bool IsBelow(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    operand = operand.Resolve();
                }
                if (operand.IsDouble())
                {
                    return Number < ((DoubleValue)operand).Number;
                }
                throw new InvalidOperandException();
            }
        }
        /// <summary>
        /// Carries only a message and adds no state of its own.
        /// </summary>
        class ModelException : Exception
        {
            public ModelException(string message)
              : base(message)
            {
            }
        }
        /// <summary>
        /// Every unsupported or mismatched DoubleValue operation above throws this type with the
        /// parameterless constructor, so those throws carry the base Exception's default message.
        /// </summary>
        class InvalidOperandException : Exception
        {
            public InvalidOperandException()
            {
            }
            public InvalidOperandException(string message)
              : base(message)
            {
            }
        }
        /// <summary>
        /// Pairs a tag with an optional suffix for display.
        /// </summary>
        internal class TagLabel
        {
            internal ValueTag Tag;
            /// <summary>
            /// When null, the label prints as the tag alone.
            /// </summary>
            internal object Suffix;
            /// <summary>
            /// Builds the text from the tag's text, the letter H and the suffix's text. For a tag
            /// whose text is X and a suffix of 2, the result is XH2.
            /// </summary>
            public override string ToString()
            {
                object tag = Tag;
                if (Suffix != null)
                {
                    return tag.ToString() + 'H' + Suffix;
                }
                else
                {
                    return tag.ToString();
                }
            }
            /// <summary>
            /// A new label starts with ValueTag.Unknown and no suffix.
            /// </summary>
            public TagLabel() : base()
            {
                Tag = ValueTag.Unknown;
            }
        }
        /// <summary>
        /// Base for operands that name a storage location. Reading goes through Resolve and writing
        /// goes through Store, and each subclass implements both against its own storage. Every
        /// subclass reports itself as a reference and as assignable.
        /// </summary>
        internal abstract class ReferenceValue : ArithmeticOperand
        {
            /// <summary>
            /// Writes a value into the referenced location and never rebinds. Assign, and
            /// AssignFrom for a source of a different kind, both end here.
            /// </summary>
            internal abstract void Store(ArithmeticOperand value);
            internal override bool IsReference()
            {
                return true;
            }
            internal override bool IsAssignable()
            {
                return true;
            }
        }
        /// <summary>
        /// Names one entry of a Frame's Values array by index.
        /// </summary>
        internal class FrameSlotReference : ReferenceValue
        {
            /// <summary>
            /// Replaced together with SlotIndex when AssignFrom receives another slot reference.
            /// </summary>
            Frame frame;
            internal int SlotIndex;
            public FrameSlotReference(int slotIndex, Frame frame)
            {
                this.frame = frame;
                SlotIndex = slotIndex;
                Scale2 = ScaleKind.Reference;
            }
            /// <summary>
            /// Another slot reference rebinds this one to the same frame and slot, and nothing is
            /// written. Otherwise the slot's SlotInfo is consulted. If the source is a reference
            /// and the slot's Flags share any bit with the mask 226, the source is resolved and its
            /// current value is stored. In every other case the source object itself is stored in
            /// the slot, even when that object is a reference.
            /// </summary>
            internal override void AssignFrom(ArithmeticOperand source)
            {
                if (source is FrameSlotReference)
                {
                    frame = ((FrameSlotReference)source).frame;
                    SlotIndex = ((FrameSlotReference)source).SlotIndex;
                    return;
                }
                // Looked up by SlotIndex in the frame's method, so the index must be valid for
                // that method's slot list as well as for the frame's values.
                SlotInfo slot = frame.Method.Slots[SlotIndex];
                if (
                  source is ReferenceValue &&
                  ((byte)slot.Flags & 226) > 0)
                {
                    ReferenceValue reference = source as ReferenceValue;
                    ArithmeticOperand resolved = reference.Resolve();
                    Store(resolved);
                }
                else
                {
                    Store(source);
                }
            }
            /// <summary>
            /// Always writes and never rebinds, even when the value is another slot reference.
            /// </summary>
            internal override void Assign(ArithmeticOperand value)
            {
                Store(value);
            }
            /// <summary>
            /// Overwrites the slot in place, so every reference to the same frame and index sees
            /// the new value.
            /// </summary>
            internal override void Store(ArithmeticOperand value)
            {
                frame.Values[SlotIndex] = value;
            }
            /// <summary>
            /// An empty slot converts straight to null, before Resolve would turn it into a
            /// NullValue.
            /// </summary>
            internal override object ToObject(Type type)
            {
                if (frame.Values[SlotIndex] == null) return null;
                return Resolve().ToObject(type);
            }
            /// <summary>
            /// An empty slot reads as a fresh NullValue. A slot holding another operand is resolved
            /// in turn, so a chain of references is followed until a non-reference answers with
            /// itself.
            /// </summary>
            internal override ArithmeticOperand Resolve()
            {
                if (frame.Values[SlotIndex] == null)
                {
                    return new NullValue(null);
                }
                return frame.Values[SlotIndex].Resolve();
            }
            internal override bool IsEmpty()
            {
                return Resolve().IsEmpty();
            }
            /// <summary>
            /// Identity is decided by slot index alone, and the frame is not compared. A
            /// non-reference operand, or a reference of another kind, is not equal even if it holds
            /// the same value.
            /// </summary>
            internal override bool IsEqualTo(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    if (operand is FrameSlotReference)
                    {
                        FrameSlotReference other = (FrameSlotReference)operand;
                        if (other.SlotIndex == SlotIndex)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            /// <summary>
            /// Exact negation of IsEqualTo for every input: only another slot reference with the
            /// same index gives false.
            /// </summary>
            internal override bool IsNotEqualTo(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    if (operand is FrameSlotReference)
                    {
                        FrameSlotReference other = (FrameSlotReference)operand;
                        if (other.SlotIndex != SlotIndex)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// Asks the value currently in the slot, as IsEmpty does, so the answer changes when
            /// the slot is written.
            /// </summary>
            internal override bool IsUndefined()
            {
                return Resolve().IsUndefined();
            }
        }
        /// <summary>
        /// Names one element of an array by a single int index, which Array.GetValue and
        /// Array.SetValue accept only for one-dimensional arrays.
        /// </summary>
        internal class ArrayElementReference : ReferenceValue
        {
            Array array;
            internal int ElementIndex;
            public ArrayElementReference(int elementIndex, Array array)
            {
                this.array = array;
                ElementIndex = elementIndex;
                Scale2 = ScaleKind.Reference;
            }
            /// <summary>
            /// Another element reference rebinds this one to that array and index without writing.
            /// Any other source is written into the element through Store.
            /// </summary>
            internal override void AssignFrom(ArithmeticOperand source)
            {
                if (source is ArrayElementReference)
                {
                    array = ((ArrayElementReference)source).array;
                    ElementIndex = ((ArrayElementReference)source).ElementIndex;
                    return;
                }
                Store(source);
            }
            internal override void Assign(ArithmeticOperand value)
            {
                Store(value);
            }
            /// <summary>
            /// Converts the operand to a plain object with ToObject(null) and writes it with
            /// Array.SetValue. That call throws if the index is outside the array or the object
            /// does not fit the element type.
            /// </summary>
            internal override void Store(ArithmeticOperand value)
            {
                array.SetValue(value.ToObject(null), ElementIndex);
            }
            internal override object ToObject(Type type)
            {
                return Resolve().ToObject(type);
            }
            /// <summary>
            /// Reads the element on every call and wraps it with FromObject using the array's
            /// declared element type, so a later write to the array is seen by the next Resolve.
            /// </summary>
            internal override ArithmeticOperand Resolve()
            {
                var elementType = array.GetType().GetElementType();
                return ArithmeticOperand.FromObject(elementType, array.GetValue(ElementIndex));
            }
            internal override bool IsEmpty()
            {
                return Resolve().IsEmpty();
            }
            /// <summary>
            /// Equal only to another element reference with the same index into the very same array
            /// instance. A different array with equal contents does not match.
            /// </summary>
            internal override bool IsEqualTo(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    if (operand is ArrayElementReference)
                    {
                        ArrayElementReference other = (ArrayElementReference)operand;
                        if (other.ElementIndex != ElementIndex) return false;
                        if (!Object.ReferenceEquals(other.array, array)) return false;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            /// <summary>
            /// Exact negation of IsEqualTo: only the same index in the same array instance gives
            /// false.
            /// </summary>
            internal override bool IsNotEqualTo(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    if (operand is ArrayElementReference)
                    {
                        ArrayElementReference other = (ArrayElementReference)operand;
                        if (other.ElementIndex != ElementIndex) return true;
                        if (!Object.ReferenceEquals(other.array, array)) return true;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// Reflects the element's current content, since Resolve reads the array on each call.
            /// </summary>
            internal override bool IsUndefined()
            {
                return Resolve().IsUndefined();
            }
        }
        /// <summary>
        /// Names a field reached through reflection on a target.
        /// </summary>
        internal class FieldReference : ReferenceValue
        {
            internal FieldInfo Field;
            /// <summary>
            /// Either the object that owns the field or an operand wrapping it. A wrapped target is
            /// unwrapped with ToObject(null) on every read and write.
            /// </summary>
            internal object target;
            public FieldReference(FieldInfo field, object target)
            {
                Field = field;
                this.target = target;
                Scale2 = ScaleKind.Reference;
            }
            /// <summary>
            /// Unwraps an operand target first, then sets the field to the value converted with
            /// ToObject(null). FieldInfo.SetValue throws if the converted value does not fit the
            /// field's type.
            /// </summary>
            internal override void Store(ArithmeticOperand value)
            {
                if (target is ArithmeticOperand)
                {
                    Field.SetValue(((ArithmeticOperand)target).ToObject(null), value.ToObject(null));
                }
                else
                {
                    Field.SetValue(target, value.ToObject(null));
                }
            }
            /// <summary>
            /// Another field reference rebinds this one to that field and target without writing.
            /// Any other source is stored into the field.
            /// </summary>
            internal override void AssignFrom(ArithmeticOperand source)
            {
                if (source is FieldReference)
                {
                    Field = ((FieldReference)source).Field;
                    target = ((FieldReference)source).target;
                    return;
                }
                Store(source);
            }
            internal override void Assign(ArithmeticOperand value)
            {
                Store(value);
            }
            internal override object ToObject(Type type)
            {
                return Resolve().ToObject(type);
            }
            /// <summary>
            /// Reads the field with FieldInfo.GetValue and wraps the result with FromObject, using
            /// the field's declared type rather than the runtime type of the value.
            /// </summary>
            internal override ArithmeticOperand Resolve()
            {
                if (target is ArithmeticOperand)
                {
                    return ArithmeticOperand.FromObject(Field.FieldType, Field.GetValue(((ArithmeticOperand)target).ToObject(null)));
                }
                else
                {
                    return ArithmeticOperand.FromObject(Field.FieldType, Field.GetValue(target));
                }
            }
            internal override bool IsEmpty()
            {
                return Resolve().IsEmpty();
            }
            /// <summary>
            /// Matches only another field reference with the same FieldInfo instance and the same
            /// target. The target is compared with != on object, which tests reference identity, so
            /// two distinct target objects with equal contents do not match.
            /// </summary>
            internal override bool IsEqualTo(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    if (operand is FieldReference)
                    {
                        FieldReference other = (FieldReference)operand;
                        if (!Object.ReferenceEquals(other.Field, Field)) return false;
                        if (other.target != target) return false;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            /// <summary>
            /// Exact negation of IsEqualTo: only the same FieldInfo on the same target instance
            /// gives false.
            /// </summary>
            internal override bool IsNotEqualTo(ArithmeticOperand operand)
            {
                if (operand.IsReference())
                {
                    if (operand is FieldReference)
                    {
                        FieldReference other = (FieldReference)operand;
                        if (!Object.ReferenceEquals(other.Field, Field)) return true;
                        if (other.target != target) return true;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// Reads the field on each call, so the answer follows the field's current value.
            /// </summary>
            internal override bool IsUndefined()
            {
                return Resolve().IsUndefined();
            }
        }
        internal partial class IndexedReference : ReferenceValue
        {
            Frame frame;
            internal int Index;
        }
    }
}
