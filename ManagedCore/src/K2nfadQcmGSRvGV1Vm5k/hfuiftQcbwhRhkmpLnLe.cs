/*
 * Turns a boxed .NET value and a target Type into one of several operand wrappers that all derive
 * from xrEoQdQ7qcVrLDb1kLHE. beNQ7KMosBi runs both the target type and the value's runtime type
 * through a1BQ7OKkdZo to get CD7THYQNJfMt05cn2CNv kinds, then picks a conversion for that pair.
 * Integers up to 32 bits become ilGMaGQ7jfw0511mcNoq tagged with a WVqsDHQNl1XDwcKyonE1 member for
 * the target, and 64-bit integers become SCZUKxQ7f7a9XlbNNHU6. Native-sized integers, floats and
 * strings get their own wrappers, and unsupported pairs throw InvalidCastException. Object, enum
 * and value-type targets go through WrapObjectOrEnum, which reduces an enum to its underlying
 * integer, re-enters beNQ7KMosBi and keeps only a qHg2U2Q7nAsjNdceB04m result via
 * AsNumericOperand. A by-ref target type gets one more wrapper around whatever was built.
 */
namespace K2nfadQcmGSRvGV1Vm5k
{
    internal partial class hfuiftQcbwhRhkmpLnLe
    {
        internal abstract partial class xrEoQdQ7qcVrLDb1kLHE
        {
            /// <summary>
            /// Returns a wrapper for value converted to the kind of type, or throws
            /// InvalidCastException when the target kind is Null or the target and source pair has
            /// no case. The outer switch picks the target kind and each inner switch accepts only
            /// the source kinds it lists. Example: type Int16 with a boxed true reaches the Int16
            /// and Boolean case and yields ilGMaGQ7jfw0511mcNoq(1, MuAvOYQceSNnWzDZVvuP). A target
            /// kind matching no case leaves result null, and that null is returned, or wrapped if
            /// type is by-ref.
            /// </summary>
            internal static hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE beNQ7KMosBi(global::System.Type type, global::System.Object value)
            {
                // The target kind comes from type itself, so for a by-ref type it is whatever
                // a1BQ7OKkdZo reports for that by-ref type; the element type is used only in the
                // final wrap.
                hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv targetKind = a1BQ7OKkdZo(type);
                // A null value has no runtime type, so its source kind stays Null. The Boolean
                // target turns that into false, and the other typed targets throw in their default
                // branches. String, Object, Enum and ValueType targets pass the null on to their
                // wrappers.
                hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv sourceKind = hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Null;
                if (value != null)
                {
                    sourceKind = a1BQ7OKkdZo(value.GetType());
                }
                // Filled by the matching case below; a branch that cannot convert throws instead
                // of leaving this unset.
                hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE result = null;
                hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv kind = targetKind;
                switch (kind)
                {
                    // Null as a target kind cannot hold any value, so it is rejected before the
                    // source is examined.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Null:
                        throw new global::System.InvalidCastException();
                    // A Char target accepts Char and every integer source up to 32 bits, widening
                    // each to int under the FLuyBfQcqA3rD4sM5ndC tag; a Boolean source is not
                    // accepted here.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Char:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv charSource = sourceKind;
                        switch (charSource)
                        {
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Char:
                                // A Char source is stored as its UTF-16 code unit, so 'A' becomes
                                // 65.
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.Char)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.FLuyBfQcqA3rD4sM5ndC);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Byte:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.Byte)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.FLuyBfQcqA3rD4sM5ndC);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.SByte:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.SByte)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.FLuyBfQcqA3rD4sM5ndC);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UInt16:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.UInt16)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.FLuyBfQcqA3rD4sM5ndC);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Int16:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.Int16)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.FLuyBfQcqA3rD4sM5ndC);
                                break;
                            // Unboxes as uint and then casts to int, so in an unchecked context a
                            // value above int.MaxValue turns negative; for example, 4294967295
                            // gives -1.
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UInt32:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.UInt32)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.FLuyBfQcqA3rD4sM5ndC);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Int32:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.Int32)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.FLuyBfQcqA3rD4sM5ndC);
                                break;
                            default:
                                throw new global::System.InvalidCastException();
                        }
                        break;
                    // No source check is made here. value as string yields null for any non-string
                    // value and for null, and that null goes to the eRUdlrQP5doCV0VWZ85l
                    // constructor.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.String:
                        result = new hfuiftQcbwhRhkmpLnLe.eRUdlrQP5doCV0VWZ85l(value as global::System.String);
                        break;
                    // Byte target: Char and SByte sources are narrowed through a byte cast before
                    // widening to int, so the stored value lies in 0..255.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Byte:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv byteSource = sourceKind;
                        switch (byteSource)
                        {
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Byte:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.Byte)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.GiasB2QNqXDuI3UZz0vl);
                                break;
                            // Example in an unchecked context: char 0x141 (321) keeps only its low
                            // 8 bits, 0x41, and is stored as 65.
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Char:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.Byte)(global::System.Char)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.GiasB2QNqXDuI3UZz0vl);
                                break;
                            // Boolean sources become 1 or 0, here and in every other integer
                            // target below.
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Boolean:
                                if ((global::System.Boolean)value)
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(1, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.GiasB2QNqXDuI3UZz0vl);
                                }
                                else
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(0, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.GiasB2QNqXDuI3UZz0vl);
                                }
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.SByte:
                                // A negative sbyte reinterprets as its unsigned byte in an
                                // unchecked context, so -1 is stored as 255, not -1.
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.Byte)(global::System.SByte)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.GiasB2QNqXDuI3UZz0vl);
                                break;
                            default:
                                throw new global::System.InvalidCastException();
                        }
                        break;
                    // SByte target: sources pass through an sbyte cast, so the stored int lies in
                    // -128..127.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.SByte:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv sbyteSource = sourceKind;
                        switch (sbyteSource)
                        {
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.SByte:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.SByte)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.to550iQc4EXUZvlpWCLg);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Char:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.SByte)(global::System.Char)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.to550iQc4EXUZvlpWCLg);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Boolean:
                                if ((global::System.Boolean)value)
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(1, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.to550iQc4EXUZvlpWCLg);
                                }
                                else
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(0, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.to550iQc4EXUZvlpWCLg);
                                }
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Byte:
                                // Example under unchecked narrowing: byte 200 becomes sbyte -56
                                // and is stored as -56.
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.SByte)(global::System.Byte)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.to550iQc4EXUZvlpWCLg);
                                break;
                            default:
                                throw new global::System.InvalidCastException();
                        }
                        break;
                    // A UInt16 target accepts only UInt16, Char and Boolean sources; a char's code
                    // unit is kept whole, since both types are 16 bits wide.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UInt16:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv ushortSource = sourceKind;
                        switch (ushortSource)
                        {
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UInt16:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.UInt16)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.UiMfRWQcu91SAscDgr76);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Char:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.UInt16)(global::System.Char)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.UiMfRWQcu91SAscDgr76);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Boolean:
                                if ((global::System.Boolean)value)
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(1, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.UiMfRWQcu91SAscDgr76);
                                }
                                else
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(0, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.UiMfRWQcu91SAscDgr76);
                                }
                                break;
                            default:
                                throw new global::System.InvalidCastException();
                        }
                        break;
                    // An Int16 target accepts the same three sources as UInt16, under the
                    // MuAvOYQceSNnWzDZVvuP tag. In an unchecked context, a char above 32767 turns
                    // negative through the short cast.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Int16:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv shortSource = sourceKind;
                        switch (shortSource)
                        {
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Int16:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.Int16)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.MuAvOYQceSNnWzDZVvuP);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Char:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.Int16)(global::System.Char)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.MuAvOYQceSNnWzDZVvuP);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Boolean:
                                if ((global::System.Boolean)value)
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(1, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.MuAvOYQceSNnWzDZVvuP);
                                }
                                else
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(0, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.MuAvOYQceSNnWzDZVvuP);
                                }
                                break;
                            default:
                                throw new global::System.InvalidCastException();
                        }
                        break;
                    // The UInt32 target passes uint values to the wrapper constructor, not the int
                    // values the narrower targets above use.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UInt32:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv uintSource = sourceKind;
                        switch (uintSource)
                        {
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UInt32:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((global::System.UInt32)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.L4nDijQcexhkkob4QngG);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Char:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((global::System.UInt32)(global::System.Char)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.L4nDijQcexhkkob4QngG);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Boolean:
                                if ((global::System.Boolean)value)
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(1u, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.L4nDijQcexhkkob4QngG);
                                }
                                else
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(0u, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.L4nDijQcexhkkob4QngG);
                                }
                                break;
                            default:
                                throw new global::System.InvalidCastException();
                        }
                        break;
                    // Int32 target: a char widens to int without loss, so 'A' is stored as 65.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Int32:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv intSource = sourceKind;
                        switch (intSource)
                        {
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Int32:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.Int32)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.SVHBE1QcmNmJteih46Kj);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Char:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((int)(global::System.Int32)(global::System.Char)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.SVHBE1QcmNmJteih46Kj);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Boolean:
                                if ((global::System.Boolean)value)
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(1, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.SVHBE1QcmNmJteih46Kj);
                                }
                                else
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(0, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.SVHBE1QcmNmJteih46Kj);
                                }
                                break;
                            default:
                                throw new global::System.InvalidCastException();
                        }
                        break;
                    // 64-bit targets switch to the SCZUKxQ7f7a9XlbNNHU6 wrapper; UInt64 passes
                    // ulong values and Int64 below passes long values.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UInt64:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv ulongSource = sourceKind;
                        switch (ulongSource)
                        {
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UInt64:
                                // A char widens to ulong, so its code unit is kept unchanged.
                                result = new hfuiftQcbwhRhkmpLnLe.SCZUKxQ7f7a9XlbNNHU6((global::System.UInt64)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.uAz6fsQ7m9VuP0YsseLh);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Char:
                                result = new hfuiftQcbwhRhkmpLnLe.SCZUKxQ7f7a9XlbNNHU6((global::System.UInt64)(global::System.Char)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.uAz6fsQ7m9VuP0YsseLh);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Boolean:
                                if ((global::System.Boolean)value)
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.SCZUKxQ7f7a9XlbNNHU6(1ul, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.uAz6fsQ7m9VuP0YsseLh);
                                }
                                else
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.SCZUKxQ7f7a9XlbNNHU6(0ul, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.uAz6fsQ7m9VuP0YsseLh);
                                }
                                break;
                            default:
                                throw new global::System.InvalidCastException();
                        }
                        break;
                    // Int64 target, under the WOJIl1Qc0cd7GKu5GJT7 tag; Char and Boolean sources
                    // widen to long.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Int64:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv longSource = sourceKind;
                        switch (longSource)
                        {
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Int64:
                                result = new hfuiftQcbwhRhkmpLnLe.SCZUKxQ7f7a9XlbNNHU6((global::System.Int64)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.WOJIl1Qc0cd7GKu5GJT7);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Char:
                                result = new hfuiftQcbwhRhkmpLnLe.SCZUKxQ7f7a9XlbNNHU6((global::System.Int64)(global::System.Char)value, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.WOJIl1Qc0cd7GKu5GJT7);
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Boolean:
                                if ((global::System.Boolean)value)
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.SCZUKxQ7f7a9XlbNNHU6(1L, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.WOJIl1Qc0cd7GKu5GJT7);
                                }
                                else
                                {
                                    result = new hfuiftQcbwhRhkmpLnLe.SCZUKxQ7f7a9XlbNNHU6(0L, global::K2nfadQcmGSRvGV1Vm5k.hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.WOJIl1Qc0cd7GKu5GJT7);
                                }
                                break;
                            default:
                                throw new global::System.InvalidCastException();
                        }
                        break;
                    // A Boolean target follows a truthiness rule. Null gives false and each
                    // integer source gives true when non-zero. Floating, native-sized, string,
                    // char and value-type sources throw.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Boolean:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv boolSource = sourceKind;
                        switch (boolSource)
                        {
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Boolean:
                                // A Boolean source uses the single-argument bool constructor
                                // rather than an int value with a tag.
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq((global::System.Boolean)value);
                                break;
                            // Reached only when value is null, so a null converts to false instead
                            // of throwing.
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Null:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(false);
                                break;
                            // Example: byte 0 gives false and byte 7 gives true.
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Byte:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(!((global::System.Byte)value == (global::System.Byte)0));
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.SByte:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(!((global::System.SByte)value == (global::System.SByte)0));
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UInt16:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(!((global::System.UInt16)value == (global::System.UInt16)0));
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Int16:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(!((global::System.Int16)value == (global::System.Int16)0));
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UInt32:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(!((global::System.UInt32)value == (global::System.UInt32)0u));
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Int32:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(!((global::System.Int32)value == (global::System.Int32)0));
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UInt64:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(!((global::System.UInt64)value == (global::System.UInt64)0ul));
                                break;
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Int64:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(!((global::System.Int64)value == (global::System.Int64)0L));
                                break;
                            // These source kinds have no truth rule here and are rejected.
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Single:
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Double:
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.IntPtr:
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UIntPtr:
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.String:
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Char:
                            case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.ValueType:
                                throw new global::System.InvalidCastException();
                            // Source kinds not listed above end here, Object and Enum among them.
                            // Since a null value always takes the Null case, value is non-null at
                            // this point and the result is true.
                            default:
                                result = new hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq(!(value == null));
                                break;
                        }
                        break;
                    // IntPtr and UIntPtr targets accept only a source of the same kind, and both
                    // feed GniE3yQ7bSdtjVNmZ5EZ through its separate constructor overloads.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.IntPtr:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv intPtrSource = sourceKind;
                        if (intPtrSource == hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.IntPtr)
                        {
                            result = new hfuiftQcbwhRhkmpLnLe.GniE3yQ7bSdtjVNmZ5EZ((global::System.IntPtr)value);
                        }
                        else
                        {
                            throw new global::System.InvalidCastException();
                        }
                        break;
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UIntPtr:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv uintPtrSource = sourceKind;
                        if (uintPtrSource == hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.UIntPtr)
                        {
                            result = new hfuiftQcbwhRhkmpLnLe.GniE3yQ7bSdtjVNmZ5EZ((global::System.UIntPtr)value);
                        }
                        else
                        {
                            throw new global::System.InvalidCastException();
                        }
                        break;
                    // Single and Double need an exact kind match, and no integer source is widened
                    // to floating point, so int 1 into a Single target throws.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Single:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv singleSource = sourceKind;
                        if (singleSource == hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Single)
                        {
                            result = new hfuiftQcbwhRhkmpLnLe.JcAPwCQNCMjRbD2gP9ty((global::System.Single)value);
                        }
                        else
                        {
                            throw new global::System.InvalidCastException();
                        }
                        break;
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Double:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv doubleSource = sourceKind;
                        if (doubleSource == hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Double)
                        {
                            result = new hfuiftQcbwhRhkmpLnLe.JcAPwCQNCMjRbD2gP9ty((global::System.Double)value);
                        }
                        else
                        {
                            throw new global::System.InvalidCastException();
                        }
                        break;
                    // An Object target keeps a Char source boxed in a plain gDcPGLQPW9cquCG4bX7s
                    // instead of turning it into a number. Every other source, null included, goes
                    // through WrapObjectOrEnum, where enum values become numeric operands.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Object:
                        hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv objectSource = sourceKind;
                        if (objectSource == hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Char)
                        {
                            result = new hfuiftQcbwhRhkmpLnLe.gDcPGLQPW9cquCG4bX7s(value);
                        }
                        else
                        {
                            result = WrapObjectOrEnum(value);
                        }
                        break;
                    // Enum and ValueType targets depend on the value's own runtime type inside
                    // WrapObjectOrEnum, not on type.
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.Enum:
                        result = WrapObjectOrEnum(value);
                        break;
                    case hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv.ValueType:
                        result = WrapObjectOrEnum(value);
                        break;
                }
                // The by-ref wrap comes after the conversion, so eP1WqfQNixFjr7ZNCaWm receives the
                // converted operand together with the element type of type.
                if (type.IsByRef)
                {
                    result = new hfuiftQcbwhRhkmpLnLe.eP1WqfQNixFjr7ZNCaWm(result, type.GetElementType());
                }
                return result;
            }
            /// <summary>
            /// Gives an enum value a numeric operand built from its underlying integer, and
            /// anything else a gDcPGLQPW9cquCG4bX7s holding the value unchanged.
            /// </summary>
            private static hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE WrapObjectOrEnum(global::System.Object value)
            {
                if (value != null && value.GetType().IsEnum)
                {
                    global::System.Type underlyingType = global::System.Enum.GetUnderlyingType(value.GetType());
                    // Convert.ChangeType yields the boxed underlying integer. For example, an enum
                    // member with value 3 over Int32 becomes a boxed int 3, which re-enters
                    // beNQ7KMosBi with the Int32 target and comes back as ilGMaGQ7jfw0511mcNoq(3,
                    // SVHBE1QcmNmJteih46Kj).
                    global::System.Object underlyingValue = global::System.Convert.ChangeType(value, underlyingType);
                    hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE wrapped = AsNumericOperand(beNQ7KMosBi(underlyingType, underlyingValue));
                    // When AsNumericOperand rejects the recursive result, control falls through
                    // and the original enum value is wrapped as an object.
                    if (wrapped != null)
                    {
                        return wrapped as hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m;
                    }
                }
                // Null and non-enum values are stored as they are, with no conversion.
                return new hfuiftQcbwhRhkmpLnLe.gDcPGLQPW9cquCG4bX7s(value);
            }
            /// <summary>
            /// Returns operand as a qHg2U2Q7nAsjNdceB04m, either directly or, when hO3QfDXbSkW()
            /// reports true, by casting what Vt1QfA8bXaq() returns; otherwise returns null.
            /// </summary>
            private static hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m AsNumericOperand(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE operand)
            {
                hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m result = operand as hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m;
                // This second check runs only after the direct cast fails, so an operand that
                // already is a qHg2U2Q7nAsjNdceB04m is returned without calling hO3QfDXbSkW or
                // Vt1QfA8bXaq.
                if (result == null && operand.hO3QfDXbSkW())
                {
                    result = operand.Vt1QfA8bXaq() as hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m;
                }
                // A null here makes WrapObjectOrEnum fall back to the object wrapper.
                return result;
            }
        }
    }
}
