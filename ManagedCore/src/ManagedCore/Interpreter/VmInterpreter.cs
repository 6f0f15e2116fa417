/*
 * Represents interpreter numeric values as objects that carry their own conversion, arithmetic,
 * bitwise, shift and comparison operations, all declared on NumericValue and implemented per
 * storage width. Int32Value holds values of 32 bits or fewer: the bits sit in Value and TypeCode
 * says how to read them, so every operation must pick the view of Value that matches TypeCode.
 * Conversions never change the receiver; they return a new Int32Value or Int64Value whose TypeCode
 * names the target type. ToObject is how a value leaves the interpreter as a boxed CLR object,
 * either for a requested System.Type or, with no useful type, guided by TypeCode.
 */
namespace ManagedCore.Interpreter { 
	internal partial class VmInterpreter { 
		/// <summary>
		/// Base contract for every numeric VM value; any new numeric width must implement each
		/// abstract member here, since callers work through this type.
		/// </summary>
		private abstract class NumericValue : VmInterpreter.VmValue { 
			public abstract bool IsZero();
			public abstract bool IsNonZero();
			/// <summary>
			/// Dispatches on the target type code to one of the typed conversions below;
			/// implementations may reject codes they cannot represent.
			/// </summary>
			public abstract VmInterpreter.VmValue ConvertTo(VmInterpreter.VmTypeCode p0);
			public abstract VmInterpreter.Int32Value ToBooleanValue();
			public abstract VmInterpreter.Int32Value ToSByte();
			public abstract VmInterpreter.Int32Value ToByte();
			public abstract VmInterpreter.Int32Value ToInt16();
			public abstract VmInterpreter.Int32Value ToUInt16();
			public abstract VmInterpreter.Int32Value ToInt32();
			public abstract VmInterpreter.Int32Value ToUInt32();
			public abstract VmInterpreter.Int64Value ToInt64();
			public abstract VmInterpreter.Int64Value ToUInt64();
			public abstract VmInterpreter.Int32Value ToSByteUnsigned();
			public abstract VmInterpreter.Int32Value ToInt16Unsigned();
			public abstract VmInterpreter.Int32Value ToInt32Unsigned();
			public abstract VmInterpreter.Int64Value ToInt64Unsigned();
			public abstract VmInterpreter.Int32Value ToByteUnsigned();
			public abstract VmInterpreter.Int32Value ToUInt16Unsigned();
			public abstract VmInterpreter.Int32Value ToUInt32Unsigned();
			public abstract VmInterpreter.Int64Value ToUInt64Unsigned();
			public abstract VmInterpreter.Int32Value ToSByteChecked();
			public abstract VmInterpreter.Int32Value ToByteChecked();
			public abstract VmInterpreter.Int32Value ToInt16Checked();
			public abstract VmInterpreter.Int32Value ToUInt16Checked();
			public abstract VmInterpreter.Int32Value ToInt32Checked();
			public abstract VmInterpreter.Int32Value ToUInt32Checked();
			public abstract VmInterpreter.Int64Value ToInt64Checked();
			public abstract VmInterpreter.Int64Value ToUInt64Checked();
			public abstract VmInterpreter.Int32Value ToSByteCheckedUnsigned();
			public abstract VmInterpreter.Int32Value ToByteCheckedUnsigned();
			public abstract VmInterpreter.Int32Value ToInt16CheckedUnsigned();
			public abstract VmInterpreter.Int32Value ToUInt16CheckedUnsigned();
			public abstract VmInterpreter.Int32Value ToInt32CheckedUnsigned();
			public abstract VmInterpreter.Int32Value ToUInt32CheckedUnsigned();
			public abstract VmInterpreter.Int64Value ToInt64CheckedUnsigned();
			public abstract VmInterpreter.Int64Value ToUInt64CheckedUnsigned();
			public abstract VmInterpreter.FloatValue ToSingle();
			public abstract VmInterpreter.FloatValue ToDouble();
			public abstract VmInterpreter.FloatValue ToDoubleUnsigned();
			public abstract VmInterpreter.NativeIntValue ToNativeInt();
			public abstract VmInterpreter.NativeIntValue ToNativeUInt();
			public abstract VmInterpreter.NativeIntValue ToNativeIntChecked();
			public abstract VmInterpreter.NativeIntValue ToNativeUIntChecked();
			public abstract VmInterpreter.NativeIntValue ToNativeIntCheckedUnsigned();
			public abstract VmInterpreter.NativeIntValue ToNativeUIntCheckedUnsigned();
			public abstract VmInterpreter.VmValue Negate();
			public abstract VmInterpreter.VmValue Add(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue AddChecked(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue AddCheckedUnsigned(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue Subtract(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue SubtractChecked(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue SubtractCheckedUnsigned(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue Multiply(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue MultiplyChecked(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue MultiplyCheckedUnsigned(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue Divide(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue DivideUnsigned(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue Remainder(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue RemainderUnsigned(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue And(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue Or(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue Not();
			public abstract VmInterpreter.VmValue Xor(VmInterpreter.VmValue p0);
			/// <summary>
			/// Returns a new independent value, so callers can change the copy without touching the
			/// receiver.
			/// </summary>
			public abstract VmInterpreter.NumericValue Clone();
			public abstract VmInterpreter.VmValue ShiftLeft(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue ShiftRight(VmInterpreter.VmValue p0);
			public abstract VmInterpreter.VmValue ShiftRightUnsigned(VmInterpreter.VmValue p0);
			public abstract bool IsEqualTo(VmInterpreter.VmValue p0);
			public abstract bool IsNotEqualTo(VmInterpreter.VmValue p0);
			public abstract bool IsGreaterThan(VmInterpreter.VmValue p0);
			public abstract bool IsGreaterThanUnsigned(VmInterpreter.VmValue p0);
			public abstract bool IsLessThan(VmInterpreter.VmValue p0);
			public abstract bool IsLessThanUnsigned(VmInterpreter.VmValue p0);
			public abstract bool IsGreaterOrEqual(VmInterpreter.VmValue p0);
			public abstract bool IsLessOrEqual(VmInterpreter.VmValue p0);

			/// <summary>
			/// Lets code holding a plain VmValue detect numeric values without a type test; every
			/// subclass inherits true.
			/// </summary>
			internal override bool IsNumeric() { 
				return true;
			}

			/// <summary>
			/// Runs before any subclass constructor body, so RuntimeSupport.Loader.Initialize has
			/// already been called once even when the subclass constructor calls it again.
			/// </summary>
			protected NumericValue() { 
				RuntimeSupport.Loader.Initialize();
			}
		}
		private partial class Int32Value : VmInterpreter.NumericValue { 
			/// <summary>
			/// Raw bits of the value, read through views such as Int32, UInt32, Int16, UInt16, Byte
			/// or SByte; which view is meaningful depends on TypeCode.
			/// </summary>
			public VmInterpreter.Int32Union Value;
			/// <summary>
			/// Logical CLR type of the value; it can differ from the storage width, for example
			/// Int64 or UInt64 held in this 32-bit class.
			/// </summary>
			public VmInterpreter.VmTypeCode TypeCode;

			/// <summary>
			/// Casts the argument to Int32Value, so passing any other VmValue kind throws
			/// InvalidCastException; only Value and TypeCode are copied, Kind is left as it is.
			/// </summary>
			internal override void CopyFrom(VmInterpreter.VmValue a) { 
				Value = ((VmInterpreter.Int32Value)a).Value;
				TypeCode = ((VmInterpreter.Int32Value)a).TypeCode;
			}

			internal override void Assign(VmInterpreter.VmValue a) { 
				CopyFrom(a);
			}

			/// <summary>
			/// Booleans are stored as the integers 1 or 0 with TypeCode Boolean, so IsZero and
			/// AsBoolean treat them like any integer.
			/// </summary>
			public Int32Value(bool a) { 
				RuntimeSupport.Loader.Initialize();
				Kind = VmInterpreter.VmValueKind.Numeric;
				if (a) { 
					Value.Int32 = 1;
				} else { 
					Value.Int32 = 0;
				}
				TypeCode = VmInterpreter.VmTypeCode.Boolean;
			}

			/// <summary>
			/// Copies Kind as well as Value and TypeCode, unlike CopyFrom; Clone relies on this to
			/// give a fully separate instance.
			/// </summary>
			public Int32Value(VmInterpreter.Int32Value a) { 
				RuntimeSupport.Loader.Initialize();
				Kind = a.Kind;
				Value.Int32 = a.Value.Int32;
				TypeCode = a.TypeCode;
			}

			public override VmInterpreter.NumericValue Clone() { 
				return new VmInterpreter.Int32Value(this);
			}

			/// <summary>
			/// Sets TypeCode from the argument's CLR type: int gives Int32 here, uint gives UInt32
			/// in the next constructor.
			/// </summary>
			public Int32Value(int a) { 
				RuntimeSupport.Loader.Initialize();
				Kind = VmInterpreter.VmValueKind.Numeric;
				Value.Int32 = a;
				TypeCode = VmInterpreter.VmTypeCode.Int32;
			}

			public Int32Value(uint a) { 
				RuntimeSupport.Loader.Initialize();
				Kind = VmInterpreter.VmValueKind.Numeric;
				Value.UInt32 = a;
				TypeCode = VmInterpreter.VmTypeCode.UInt32;
			}

			/// <summary>
			/// Lets a narrower or widened type such as SByte, Char or Int64 be stored while keeping
			/// the given TypeCode; the caller must pass bits that fit the view that TypeCode
			/// implies.
			/// </summary>
			public Int32Value(int a, VmInterpreter.VmTypeCode b) { 
				RuntimeSupport.Loader.Initialize();
				Kind = VmInterpreter.VmValueKind.Numeric;
				Value.Int32 = a;
				TypeCode = b;
			}

			public Int32Value(uint a, VmInterpreter.VmTypeCode b) { 
				RuntimeSupport.Loader.Initialize();
				Kind = VmInterpreter.VmValueKind.Numeric;
				Value.UInt32 = a;
				TypeCode = b;
			}

			/// <summary>
			/// Signed codes, Boolean and Char are tested through the Int32 view; every other code,
			/// including Byte, UInt16 and UInt32, goes through the UInt32 view.
			/// </summary>
			public override bool IsZero() { 
				switch (TypeCode) { 
				case VmInterpreter.VmTypeCode.SByte:
				case VmInterpreter.VmTypeCode.Int16:
				case VmInterpreter.VmTypeCode.Int32:
				case VmInterpreter.VmTypeCode.Int64:
				case VmInterpreter.VmTypeCode.Boolean:
				case VmInterpreter.VmTypeCode.Char:
					return Value.Int32 == 0;
				default:
					return Value.UInt32 == 0u;
				}
			}

			public override bool IsNonZero() { 
				return !IsZero();
			}

			/// <summary>
			/// Only 32-bit-or-narrower targets are handled here; Object returns a clone, and any
			/// other code such as Int64, UInt64 or a floating type throws an Exception whose
			/// message is the TruncationNotSupported name.
			/// </summary>
			public override VmInterpreter.VmValue ConvertTo(VmInterpreter.VmTypeCode a) { 
				VmInterpreter.VmTypeCode b = a;
				switch (b) { 
				case VmInterpreter.VmTypeCode.Int32:
					return ToInt32();
				case VmInterpreter.VmTypeCode.UInt32:
					return ToUInt32();
				case VmInterpreter.VmTypeCode.Boolean:
					return ToBooleanValue();
				case VmInterpreter.VmTypeCode.SByte:
					return ToSByte();
				case VmInterpreter.VmTypeCode.Byte:
					return ToByte();
				case VmInterpreter.VmTypeCode.Int16:
					return ToInt16();
				case VmInterpreter.VmTypeCode.UInt16:
					return ToUInt16();
				case VmInterpreter.VmTypeCode.Char:
					return ToChar();
				case VmInterpreter.VmTypeCode.Object:
					return Clone();
				default:
					throw new System.Exception(VmInterpreter.VmError.TruncationNotSupported.ToString());
				}
			}

			/// <summary>
			/// By-ref parameter types are unwrapped to their element type first, so a ref int is
			/// boxed as a plain int.
			/// </summary>
			internal override object ToObject(System.Type a) { 
				if (a != null && a.IsByRef) { 
					a = a.GetElementType();
				}
				// With no type or just object requested, the boxed type follows TypeCode: Char
				// value 65 gives 'A', Boolean gives true for any non-zero bits, and an unlisted
				// code falls back to an int.
				if (a == null || a == typeof(object)) { 
					switch (TypeCode) { 
					case VmInterpreter.VmTypeCode.Int32:
						return Value.Int32;
					case VmInterpreter.VmTypeCode.UInt32:
						return Value.UInt32;
					case VmInterpreter.VmTypeCode.Boolean:
						return IsNonZero();
					case VmInterpreter.VmTypeCode.SByte:
						return Value.SByte;
					case VmInterpreter.VmTypeCode.Int16:
						return Value.Int16;
					case VmInterpreter.VmTypeCode.Byte:
						return Value.Byte;
					case VmInterpreter.VmTypeCode.UInt16:
						return Value.UInt16;
					case VmInterpreter.VmTypeCode.Char:
						return (char)Value.Int32;
					// Int64 sign-extends the Int32 view and UInt64 zero-extends the UInt32 view,
					// so Int32 -1 tagged Int64 boxes as long -1.
					case VmInterpreter.VmTypeCode.Int64:
						return (long)Value.Int32;
					case VmInterpreter.VmTypeCode.UInt64:
						return (ulong)Value.UInt32;
					default:
						return Value.Int32;
					}
				}
				// For an explicit CLR type the matching view is read irrespective of TypeCode, so
				// the target type alone decides which bits and sign apply.
				if (a == typeof(int)) { 
					return Value.Int32;
				}
				if (a == typeof(uint)) { 
					return Value.UInt32;
				}
				if (a == typeof(short)) { 
					return Value.Int16;
				}
				if (a == typeof(ushort)) { 
					return Value.UInt16;
				}
				if (a == typeof(byte)) { 
					return Value.Byte;
				}
				if (a == typeof(sbyte)) { 
					return Value.SByte;
				}
				if (a == typeof(bool)) { 
					return !IsZero();
				}
				if (a == typeof(long)) { 
					return (long)Value.Int32;
				}
				if (a == typeof(ulong)) { 
					return (ulong)Value.UInt32;
				}
				if (a == typeof(char)) { 
					return (char)Value.Int32;
				}
				if (a == typeof(System.IntPtr)) { 
					return new System.IntPtr(Value.Int32);
				}
				if (a == typeof(System.UIntPtr)) { 
					return new System.UIntPtr(Value.UInt32);
				}
				// Enums are built from the underlying integral type; any other target, such as
				// float or string, throws VmConversionException.
				if (a.IsEnum) { 
					return ToEnum(a);
				}
				throw new VmInterpreter.VmConversionException();
			}

			/// <summary>
			/// Chooses the view that matches the enum's underlying type so Enum.ToObject gets a
			/// value of that width; a char underlying type is passed as ushort and any unmatched
			/// type falls back to the Int32 view.
			/// </summary>
			internal object ToEnum(System.Type a) { 
				System.Type b = System.Enum.GetUnderlyingType(a);
				if (b == typeof(int)) { 
					return System.Enum.ToObject(a, Value.Int32);
				}
				if (b == typeof(uint)) { 
					return System.Enum.ToObject(a, Value.UInt32);
				}
				if (b == typeof(short)) { 
					return System.Enum.ToObject(a, Value.Int16);
				}
				if (b == typeof(ushort)) { 
					return System.Enum.ToObject(a, Value.UInt16);
				}
				if (b == typeof(byte)) { 
					return System.Enum.ToObject(a, Value.Byte);
				}
				if (b == typeof(sbyte)) { 
					return System.Enum.ToObject(a, Value.SByte);
				}
				if (b == typeof(long)) { 
					return System.Enum.ToObject(a, (long)Value.Int32);
				}
				if (b == typeof(ulong)) { 
					return System.Enum.ToObject(a, (ulong)Value.UInt32);
				}
				if (b == typeof(char)) { 
					return System.Enum.ToObject(a, (ushort)Value.Int32);
				}
				return System.Enum.ToObject(a, Value.Int32);
			}

			/// <summary>
			/// Normalises to 0 or 1, e.g. 42 becomes 1, through the int constructor, so the result
			/// carries TypeCode Int32 rather than Boolean.
			/// </summary>
			public override VmInterpreter.Int32Value ToBooleanValue() { 
				return new VmInterpreter.Int32Value(IsZero() ? 0 : 1);
			}

			/// <summary>
			/// Any non-zero bits count as true, matching IsZero's per-type view selection.
			/// </summary>
			internal override bool AsBoolean() { 
				return IsNonZero();
			}

			/// <summary>
			/// Reads the SByte view and sign-extends it into the Int32 view, so an SByte view of
			/// -56 is stored as Int32 -56.
			/// </summary>
			public override VmInterpreter.Int32Value ToSByte() { 
				return new VmInterpreter.Int32Value((int)Value.SByte, VmInterpreter.VmTypeCode.SByte);
			}

			/// <summary>
			/// Keeps only the UInt16 view, zero-extended, and sets TypeCode to Char.
			/// </summary>
			public VmInterpreter.Int32Value ToChar() { 
				return new VmInterpreter.Int32Value((int)Value.UInt16, VmInterpreter.VmTypeCode.Char);
			}

			/// <summary>
			/// Uses the uint constructor so the Byte view is zero-extended; a Byte view of 200
			/// stays 200.
			/// </summary>
			public override VmInterpreter.Int32Value ToByte() { 
				return new VmInterpreter.Int32Value((uint)Value.Byte, VmInterpreter.VmTypeCode.Byte);
			}

			/// <summary>
			/// Int16 is sign-extended through the int constructor, while UInt16 below is
			/// zero-extended through the uint constructor.
			/// </summary>
			public override VmInterpreter.Int32Value ToInt16() { 
				return new VmInterpreter.Int32Value((int)Value.Int16, VmInterpreter.VmTypeCode.Int16);
			}

			public override VmInterpreter.Int32Value ToUInt16() { 
				return new VmInterpreter.Int32Value((uint)Value.UInt16, VmInterpreter.VmTypeCode.UInt16);
			}

			public override VmInterpreter.Int32Value ToInt32() { 
				return new VmInterpreter.Int32Value(Value.Int32, VmInterpreter.VmTypeCode.Int32);
			}

			public override VmInterpreter.Int32Value ToUInt32() { 
				return new VmInterpreter.Int32Value(Value.UInt32, VmInterpreter.VmTypeCode.UInt32);
			}

			/// <summary>
			/// Widens into an Int64Value: ToInt64 sign-extends the Int32 view, ToUInt64
			/// zero-extends the UInt32 view, so Int32 -1 becomes -1 here but 4294967295 there.
			/// </summary>
			public override VmInterpreter.Int64Value ToInt64() { 
				return new VmInterpreter.Int64Value((long)Value.Int32, VmInterpreter.VmTypeCode.Int64);
			}

			public override VmInterpreter.Int64Value ToUInt64() { 
				return new VmInterpreter.Int64Value((ulong)Value.UInt32, VmInterpreter.VmTypeCode.UInt64);
			}

			/// <summary>
			/// Gives the same result as ToSByte, reading the SByte view with sign extension.
			/// </summary>
			public override VmInterpreter.Int32Value ToSByteUnsigned() { 
				return ToSByte();
			}
		}
	}
}
