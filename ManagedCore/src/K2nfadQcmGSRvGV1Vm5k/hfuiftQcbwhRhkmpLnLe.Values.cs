/*
 * Two nested value classes of hfuiftQcbwhRhkmpLnLe live here. SCZUKxQ7f7a9XlbNNHU6 holds a 64-bit
 * integer that is read either through the signed view cQ1Q7Bhn5P6 or the unsigned view
 * RL0Q7ySVy9K. GniE3yQ7bSdtjVNmZ5EZ holds a pointer-sized integer: an SCZUKxQ7f7a9XlbNNHU6 on
 * 64-bit processes or an ilGMaGQ7jfw0511mcNoq on 32-bit ones, plus a kind tag. Binary operations
 * first resolve an operand through Vt1QfA8bXaq when hO3QfDXbSkW holds, then accept only operands
 * that pass the type tests and throw XI1ucQQNupKN9eroTKJX otherwise. The choice between the signed
 * and unsigned views decides the results of shifts, comparisons and text. GniE3yQ7bSdtjVNmZ5EZ can
 * also treat its number as an address: FK7QfZg9HWK writes a source value through it, and
 * oiEQfuxjXQ1 turns it into IntPtr or UIntPtr.
 */
using System;
using System.Runtime.CompilerServices;

#pragma warning disable 0618
namespace K2nfadQcmGSRvGV1Vm5k
{
    internal partial class hfuiftQcbwhRhkmpLnLe {
    
        private partial class SCZUKxQ7f7a9XlbNNHU6 : hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m {
            /// <summary>
            /// Shifts the signed view right, so the sign bit is copied in: -16 shifted by 2 gives
            /// -4. The count comes from WMhQ7PuhOCm of an SCZUKxQ7f7a9XlbNNHU6 operand, or from the
            /// 32-bit value returned by lP6QfK1JaEF() for an operand passing DXRQfhmtHl9. C# uses
            /// only the low 6 bits of a count for a 64-bit shift, so a count of 65 shifts by 1.
            /// </summary>
            public override hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE iqDQ2vAS24S( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other ) {
                // An operand for which hO3QfDXbSkW() is true is replaced by its Vt1QfA8bXaq()
                // result before any type test, so the tests below see the resolved value.
                if( other.hO3QfDXbSkW() ) other = other.Vt1QfA8bXaq();
                // The cast to SCZUKxQ7f7a9XlbNNHU6 on the next line relies on this tPdQ7gcISbV()
                // test having passed.
                if( other.tPdQ7gcISbV() )
                    return new SCZUKxQ7f7a9XlbNNHU6( ReJQ7evjhIJ.cQ1Q7Bhn5P6 >> ( ( SCZUKxQ7f7a9XlbNNHU6 ) other ).ReJQ7evjhIJ.WMhQ7PuhOCm );
                if( other.DXRQfhmtHl9() ) return new SCZUKxQ7f7a9XlbNNHU6( ReJQ7evjhIJ.cQ1Q7Bhn5P6 >> ( ( hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m ) other ).lP6QfK1JaEF().q4oQ7E8Ly6J.xqpQ7Zc9TNG );
                // Operands that pass neither test throw instead of yielding a value.
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
            /// <summary>
            /// Same steps as iqDQ2vAS24S, but the unsigned view is shifted, so zeros fill in from
            /// the left: all bits set (18446744073709551615) shifted by 60 gives 15, where the
            /// signed view would give -1.
            /// </summary>
            public override hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE E0VQ2gTduU9( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other ) {
                if( other.hO3QfDXbSkW() ) other = other.Vt1QfA8bXaq();
                if( other.tPdQ7gcISbV() )
                    return new SCZUKxQ7f7a9XlbNNHU6( ReJQ7evjhIJ.RL0Q7ySVy9K >> ( ( SCZUKxQ7f7a9XlbNNHU6 ) other ).ReJQ7evjhIJ.WMhQ7PuhOCm );
                if( other.DXRQfhmtHl9() ) return new SCZUKxQ7f7a9XlbNNHU6( ReJQ7evjhIJ.RL0Q7ySVy9K >> ( ( hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m ) other ).lP6QfK1JaEF().q4oQ7E8Ly6J.xqpQ7Zc9TNG );
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
            /// <summary>
            /// Prints the signed view only when SRSQ7HDBnuO equals VwXCCHiO2iG5x2KTDFg9; every
            /// other kind prints the unsigned view. So all bits set prints as -1 in the first case
            /// and as 18446744073709551615 otherwise.
            /// </summary>
            public override string ToString() {
                if( SRSQ7HDBnuO == hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.VwXCCHiO2iG5x2KTDFg9 )
                    return ReJQ7evjhIJ.cQ1Q7Bhn5P6.ToString();
                return ReJQ7evjhIJ.RL0Q7ySVy9K.ToString();
            }
            internal override hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE Vt1QfA8bXaq() {
                return this;
            }
            internal override bool mkOQf1A7Yu8() {
                return true;
            }
            /// <summary>
            /// Equality on the signed view. An operand passing E0QQ7YJ4BCD or hO3QfDXbSkW decides
            /// the result itself, called with this as the argument. Otherwise the operand is
            /// resolved, and anything failing tPdQ7gcISbV compares false instead of throwing,
            /// unlike the ordering methods below.
            /// </summary>
            internal override bool tOvQfS0DhUv( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other ) {
                if( other.E0QQ7YJ4BCD() ) return ( ( hfuiftQcbwhRhkmpLnLe.gDcPGLQPW9cquCG4bX7s ) other ).tOvQfS0DhUv( this );
                if( other.hO3QfDXbSkW() ) return ( ( Tu6o33QNA737VVTwAlEN ) other ).tOvQfS0DhUv( this );
                hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE resolved = other.Vt1QfA8bXaq();
                if( !resolved.tPdQ7gcISbV() ) return false;
                return ReJQ7evjhIJ.cQ1Q7Bhn5P6 == ( ( SCZUKxQ7f7a9XlbNNHU6 ) resolved ).ReJQ7evjhIJ.cQ1Q7Bhn5P6;
            }
            /// <summary>
            /// Returns value as a qHg2U2Q7nAsjNdceB04m. It tries Vt1QfA8bXaq() only when the direct
            /// cast fails and hO3QfDXbSkW() holds; every other case yields null.
            /// </summary>
            private static hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m BGoQ7p4E57d( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE value ) {
                hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m result = value as hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m;
                if( result == null && value.hO3QfDXbSkW() )
                    result = value.Vt1QfA8bXaq() as hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m;
                return result;
            }
            /// <summary>
            /// Returns true when the unsigned views differ. An E0QQ7YJ4BCD operand gives false at
            /// once, an hO3QfDXbSkW operand answers itself, and a resolved operand failing
            /// tPdQ7gcISbV also gives false.
            /// </summary>
            internal override bool zbwQfLxRDTs( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other ) {
                if( other.E0QQ7YJ4BCD() ) return false;
                if( other.hO3QfDXbSkW() ) return ( ( Tu6o33QNA737VVTwAlEN ) other ).zbwQfLxRDTs( this );
                hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE resolved = other.Vt1QfA8bXaq();
                if( !resolved.tPdQ7gcISbV() ) return false;
                return ReJQ7evjhIJ.RL0Q7ySVy9K != ( ( SCZUKxQ7f7a9XlbNNHU6 ) resolved ).ReJQ7evjhIJ.RL0Q7ySVy9K;
            }
            /// <summary>
            /// Signed &gt;=. The eight ordering methods from here on share one shape: resolve
            /// through Vt1QfA8bXaq, require tPdQ7gcISbV or throw XI1ucQQNupKN9eroTKJX, then compare
            /// either cQ1Q7Bhn5P6 or RL0Q7ySVy9K.
            /// </summary>
            public override bool fOSQ2d3iWvp( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other ) {
                if( other.hO3QfDXbSkW() ) other = other.Vt1QfA8bXaq();
                if( other.tPdQ7gcISbV() )
                    return ReJQ7evjhIJ.cQ1Q7Bhn5P6 >= ( ( SCZUKxQ7f7a9XlbNNHU6 ) other ).ReJQ7evjhIJ.cQ1Q7Bhn5P6;
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
            /// <summary>
            /// Unsigned &gt;=. When this has all bits set and other is 1, this returns true, while
            /// fOSQ2d3iWvp returns false because -1 &lt; 1 as signed values.
            /// </summary>
            public override bool UuIQ2MFohR5( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other ) {
                if( other.hO3QfDXbSkW() ) other = other.Vt1QfA8bXaq();
                if( other.tPdQ7gcISbV() )
                    return ReJQ7evjhIJ.RL0Q7ySVy9K >= ( ( SCZUKxQ7f7a9XlbNNHU6 ) other ).ReJQ7evjhIJ.RL0Q7ySVy9K;
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
            /// <summary>
            /// Signed &gt;.
            /// </summary>
            public override bool DoGQ2OOAalX( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other ) {
                if( other.hO3QfDXbSkW() ) other = other.Vt1QfA8bXaq();
                if( other.tPdQ7gcISbV() )
                    return ReJQ7evjhIJ.cQ1Q7Bhn5P6 > ( ( SCZUKxQ7f7a9XlbNNHU6 ) other ).ReJQ7evjhIJ.cQ1Q7Bhn5P6;
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
            /// <summary>
            /// Unsigned &gt;, so a value with the top bit set is greater than any value without it.
            /// </summary>
            public override bool PAqQ2K1k6hG( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other ) {
                if( other.hO3QfDXbSkW() ) other = other.Vt1QfA8bXaq();
                if( other.tPdQ7gcISbV() )
                    return ReJQ7evjhIJ.RL0Q7ySVy9K > ( ( SCZUKxQ7f7a9XlbNNHU6 ) other ).ReJQ7evjhIJ.RL0Q7ySVy9K;
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
            /// <summary>
            /// Signed &lt;=.
            /// </summary>
            public override bool rbfQ2379wog( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other ) {
                if( other.hO3QfDXbSkW() ) other = other.Vt1QfA8bXaq();
                if( other.tPdQ7gcISbV() )
                    return ReJQ7evjhIJ.cQ1Q7Bhn5P6 <= ( ( SCZUKxQ7f7a9XlbNNHU6 ) other ).ReJQ7evjhIJ.cQ1Q7Bhn5P6;
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
            /// <summary>
            /// Unsigned &lt;=.
            /// </summary>
            public override bool NZFQ2iOWkEZ( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other ) {
                if( other.hO3QfDXbSkW() ) other = other.Vt1QfA8bXaq();
                if( other.tPdQ7gcISbV() )
                    return ReJQ7evjhIJ.RL0Q7ySVy9K <= ( ( SCZUKxQ7f7a9XlbNNHU6 ) other ).ReJQ7evjhIJ.RL0Q7ySVy9K;
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
            /// <summary>
            /// Signed &lt;: for all bits set against 1 this gives true, while OYTQ2na38I7 gives
            /// false for the same bits.
            /// </summary>
            public override bool o7XQ2rh4x2T( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other ) {
                if( other.hO3QfDXbSkW() ) other = other.Vt1QfA8bXaq();
                if( other.tPdQ7gcISbV() )
                    return ReJQ7evjhIJ.cQ1Q7Bhn5P6 < ( ( SCZUKxQ7f7a9XlbNNHU6 ) other ).ReJQ7evjhIJ.cQ1Q7Bhn5P6;
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
            /// <summary>
            /// Unsigned &lt;.
            /// </summary>
            public override bool OYTQ2na38I7( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other ) {
                if( other.hO3QfDXbSkW() ) other = other.Vt1QfA8bXaq();
                if( other.tPdQ7gcISbV() )
                    return ReJQ7evjhIJ.RL0Q7ySVy9K < ( ( SCZUKxQ7f7a9XlbNNHU6 ) other ).ReJQ7evjhIJ.RL0Q7ySVy9K;
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
        }
        private partial class GniE3yQ7bSdtjVNmZ5EZ : hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m {
            /// <summary>
            /// The stored number is an SCZUKxQ7f7a9XlbNNHU6 when IntPtr.Size is 8 and an
            /// ilGMaGQ7jfw0511mcNoq otherwise. The casts in FK7QfZg9HWK, HlGQ7TJvK1S and
            /// oiEQfuxjXQ1 rely on that pairing, so storing the other type makes them throw
            /// InvalidCastException.
            /// </summary>
            public hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m nNuQN6tolC0;
            /// <summary>
            /// Kind tag: BiXieCQOWXfwhxk3uMao from the signed constructors, NBNiSXQVpqwLidNWOhF3
            /// from the unsigned ones, or whatever a caller passes. oiEQfuxjXQ1(null) returns an
            /// IntPtr only for BiXieCQOWXfwhxk3uMao and a UIntPtr for any other kind.
            /// </summary>
            public hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 RXiQNwo2Wau;
            /// <summary>
            /// Every constructor first calls
            /// OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ(). It then sets K2DQ7rd2ZhF to
            /// 3 for signed input types or 4 for unsigned ones, and picks the storage type from
            /// IntPtr.Size. ToInt32 cannot overflow here because IntPtr is 32 bits on a 32-bit
            /// process.
            /// </summary>
            public GniE3yQ7bSdtjVNmZ5EZ( System.IntPtr value ) {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ(); K2DQ7rd2ZhF = (hfuiftQcbwhRhkmpLnLe.iIblKCQP4tAoasJNStqD)3;
                if (System.IntPtr.Size == 8) {
                    nNuQN6tolC0 = new SCZUKxQ7f7a9XlbNNHU6( value.ToInt64() );
                    RXiQNwo2Wau = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.BiXieCQOWXfwhxk3uMao;
                } else {
                    nNuQN6tolC0 = new ilGMaGQ7jfw0511mcNoq( value.ToInt32() );
                    RXiQNwo2Wau = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.BiXieCQOWXfwhxk3uMao;
                }
            }
            /// <summary>
            /// Unsigned counterpart: the value is stored from ToUInt64 on a 64-bit process or
            /// ToUInt32 on a 32-bit one, and the kind is NBNiSXQVpqwLidNWOhF3.
            /// </summary>
            public GniE3yQ7bSdtjVNmZ5EZ(System.UIntPtr value) {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ(); K2DQ7rd2ZhF = (hfuiftQcbwhRhkmpLnLe.iIblKCQP4tAoasJNStqD)4;
                if (System.IntPtr.Size == 8) {
                    nNuQN6tolC0 = new SCZUKxQ7f7a9XlbNNHU6( value.ToUInt64() );
                    RXiQNwo2Wau = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.NBNiSXQVpqwLidNWOhF3;
                }else{
                    nNuQN6tolC0 = new ilGMaGQ7jfw0511mcNoq( value.ToUInt32() );
                    RXiQNwo2Wau = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.NBNiSXQVpqwLidNWOhF3;
                }
            }
            /// <summary>
            /// Builds a zero value with the signed kind. kVvQ2YuBpgg uses this constructor and then
            /// overwrites both fields.
            /// </summary>
            public GniE3yQ7bSdtjVNmZ5EZ() {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ(); K2DQ7rd2ZhF = (hfuiftQcbwhRhkmpLnLe.iIblKCQP4tAoasJNStqD)3;
                if (System.IntPtr.Size == 8) {
                    nNuQN6tolC0 = new SCZUKxQ7f7a9XlbNNHU6( 0L );
                    RXiQNwo2Wau = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.BiXieCQOWXfwhxk3uMao;
                } else {
                    nNuQN6tolC0 = new ilGMaGQ7jfw0511mcNoq( 0 );
                    RXiQNwo2Wau = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.BiXieCQOWXfwhxk3uMao;
                }
            }
            /// <summary>
            /// Copies by calling kVvQ2YuBpgg on the stored number and keeping the kind. The copy's
            /// K2DQ7rd2ZhF is the 3 set by the parameterless constructor, even when the source was
            /// built from an unsigned type.
            /// </summary>
            public override hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m kVvQ2YuBpgg() {
                return new GniE3yQ7bSdtjVNmZ5EZ { nNuQN6tolC0 = nNuQN6tolC0.kVvQ2YuBpgg(), RXiQNwo2Wau = RXiQNwo2Wau };
            }
            /// <summary>
            /// On a 32-bit process the cast to int keeps only the low 32 bits unless overflow
            /// checking is on, so 0x100000005 becomes 5.
            /// </summary>
            public GniE3yQ7bSdtjVNmZ5EZ( System.Int64 value ) {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ(); K2DQ7rd2ZhF = (hfuiftQcbwhRhkmpLnLe.iIblKCQP4tAoasJNStqD)3;
                if (System.IntPtr.Size == 8) {
                    nNuQN6tolC0 = new SCZUKxQ7f7a9XlbNNHU6( value );
                    RXiQNwo2Wau = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.BiXieCQOWXfwhxk3uMao;
                } else {
                    nNuQN6tolC0 = new ilGMaGQ7jfw0511mcNoq( (int)value );
                    RXiQNwo2Wau = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.BiXieCQOWXfwhxk3uMao;
                }
            }
            /// <summary>
            /// Like the Int64 constructor, but the caller's kind replaces BiXieCQOWXfwhxk3uMao;
            /// K2DQ7rd2ZhF stays 3 whatever kind is passed.
            /// </summary>
            public GniE3yQ7bSdtjVNmZ5EZ(System.Int64 value, hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 kind) {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ(); K2DQ7rd2ZhF = (hfuiftQcbwhRhkmpLnLe.iIblKCQP4tAoasJNStqD)3;
                if (System.IntPtr.Size == 8) {
                    nNuQN6tolC0 = new SCZUKxQ7f7a9XlbNNHU6( value );
                    RXiQNwo2Wau = kind;
                } else {
                    nNuQN6tolC0 = new ilGMaGQ7jfw0511mcNoq( (int)value );
                    RXiQNwo2Wau = kind;
                }
            }
            /// <summary>
            /// On a 32-bit process the cast to uint drops the high 32 bits, so 0x1FFFFFFFF becomes
            /// 0xFFFFFFFF.
            /// </summary>
            public GniE3yQ7bSdtjVNmZ5EZ(System.UInt64 value) {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ(); K2DQ7rd2ZhF = (hfuiftQcbwhRhkmpLnLe.iIblKCQP4tAoasJNStqD)4;
                if (System.IntPtr.Size == 8) {
                    nNuQN6tolC0 = new SCZUKxQ7f7a9XlbNNHU6( value );
                    RXiQNwo2Wau = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.NBNiSXQVpqwLidNWOhF3;
                } else {
                    nNuQN6tolC0 = new ilGMaGQ7jfw0511mcNoq( (uint)value );
                    RXiQNwo2Wau = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.NBNiSXQVpqwLidNWOhF3;
                }
            }
            /// <summary>
            /// Unsigned input with a caller-chosen kind; K2DQ7rd2ZhF stays 4 whatever kind is
            /// passed.
            /// </summary>
            public GniE3yQ7bSdtjVNmZ5EZ(System.UInt64 value, hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 kind) {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ(); K2DQ7rd2ZhF = (hfuiftQcbwhRhkmpLnLe.iIblKCQP4tAoasJNStqD)4;
                if (System.IntPtr.Size == 8) {
                    nNuQN6tolC0 = new SCZUKxQ7f7a9XlbNNHU6( value );
                    RXiQNwo2Wau = kind;
                } else {
                    nNuQN6tolC0 = new ilGMaGQ7jfw0511mcNoq( (uint)value );
                    RXiQNwo2Wau = kind;
                }
            }
            /// <summary>
            /// A source passing v3PQ7vfyCG8 is treated as a GniE3yQ7bSdtjVNmZ5EZ, and its
            /// stored-number reference and kind are taken over. Both instances then share one
            /// nNuQN6tolC0 object. Any other source is written to memory by FK7QfZg9HWK, using this
            /// value as the address.
            /// </summary>
            internal void t6LQ7mpIYGw( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE source ) {
                if( source.v3PQ7vfyCG8() ) {
                    nNuQN6tolC0 = ( ( hfuiftQcbwhRhkmpLnLe.GniE3yQ7bSdtjVNmZ5EZ ) source ).nNuQN6tolC0;
                    RXiQNwo2Wau = ( ( hfuiftQcbwhRhkmpLnLe.GniE3yQ7bSdtjVNmZ5EZ ) source ).RXiQNwo2Wau;
                } else {
                    FK7QfZg9HWK( source );
                }
            }
            /// <summary>
            /// Uses the stored number as a memory address and writes source there. The address is
            /// used as is, so it must point to writable memory at least as wide as the write.
            /// </summary>
            internal override unsafe void FK7QfZg9HWK( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE source ) {
                if( source.v3PQ7vfyCG8() ) {
                    // A source passing v3PQ7vfyCG8 is copied as one machine word: 8 bytes through
                    // long* on 64-bit processes, 4 bytes through int* otherwise.
                    if( System.IntPtr.Size == 8 ) {
                        System.IntPtr destination = new System.IntPtr( ( ( SCZUKxQ7f7a9XlbNNHU6 ) nNuQN6tolC0 ).ReJQ7evjhIJ.cQ1Q7Bhn5P6 );
                        *( long* ) destination.ToPointer() = ( ( SCZUKxQ7f7a9XlbNNHU6 ) ( ( GniE3yQ7bSdtjVNmZ5EZ ) source ).nNuQN6tolC0 ).ReJQ7evjhIJ.cQ1Q7Bhn5P6;
                        return;
                    }
                    System.IntPtr narrowDestination = new System.IntPtr( ( ( ilGMaGQ7jfw0511mcNoq ) nNuQN6tolC0 ).q4oQ7E8Ly6J.xqpQ7Zc9TNG );
                    *( int* ) narrowDestination.ToPointer() = ( ( ilGMaGQ7jfw0511mcNoq ) ( ( GniE3yQ7bSdtjVNmZ5EZ ) source ).nNuQN6tolC0 ).q4oQ7E8Ly6J.xqpQ7Zc9TNG;
                    return;
                }
                // Other sources are boxed by oiEQfuxjXQ1(null); a null result or a string writes
                // nothing.
                object value = source.oiEQfuxjXQ1( null );
                if( value == null ) return;
                System.IntPtr target;
                if( System.IntPtr.Size == 8 )
                    target = new System.IntPtr( ( ( SCZUKxQ7f7a9XlbNNHU6 ) nNuQN6tolC0 ).ReJQ7evjhIJ.cQ1Q7Bhn5P6 );
                else
                    target = new System.IntPtr( ( ( ilGMaGQ7jfw0511mcNoq ) nNuQN6tolC0 ).q4oQ7E8Ly6J.xqpQ7Zc9TNG );
                // The write width follows the exact runtime type of the boxed value: 1 byte for
                // byte, sbyte and bool, 2 for short, ushort and char, 4 for int, uint and float,
                // and 8 for long, ulong and double. The unboxing casts need that exact type, which
                // the equality tests ensure.
                System.Type valueType = value.GetType();
                if (valueType == typeof(string)) { return; }
                if (valueType == typeof(byte)                ) { *(byte*          ) target.ToPointer() = ( byte           ) value; return; }
                if (valueType == typeof(sbyte)               ) { *(sbyte*         ) target.ToPointer() = ( sbyte          ) value; return; }
                if (valueType == typeof(short)               ) { *(short*         ) target.ToPointer() = ( short          ) value; return; }
                if (valueType == typeof(ushort)              ) { *(ushort*        ) target.ToPointer() = ( ushort         ) value; return; }
                if (valueType == typeof(int)                 ) { *(int*           ) target.ToPointer() = ( int            ) value; return; }
                if (valueType == typeof(uint)                ) { *(uint*          ) target.ToPointer() = ( uint           ) value; return; }
                if (valueType == typeof(long)                ) { *(long*          ) target.ToPointer() = ( long           ) value; return; }
                if (valueType == typeof(ulong)               ) { *(ulong*         ) target.ToPointer() = ( ulong          ) value; return; }
                if (valueType == typeof(float)               ) { *(float*         ) target.ToPointer() = ( float          ) value; return; }
                if (valueType == typeof(double)              ) { *(double*        ) target.ToPointer() = ( double         ) value; return; }
                if (valueType == typeof(bool)                ) { *(bool*          ) target.ToPointer() = ( bool           ) value; return; }
                if (valueType == typeof(System.IntPtr )      ) { *(System.IntPtr* ) target.ToPointer() = ( System.IntPtr  ) value; return; }
                if (valueType == typeof(System.UIntPtr)      ) { *(System.UIntPtr*) target.ToPointer() = ( System.UIntPtr ) value; return; }
                if (valueType == typeof(char)                ) { *(char*          ) target.ToPointer() = ( char           ) value; return; }
                // Any boxed type not listed, such as decimal or an enum, throws
                // XI1ucQQNupKN9eroTKJX before anything is written.
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
            /// <summary>
            /// Delegates to FK7QfZg9HWK, so both entry points write through the stored address in
            /// the same way.
            /// </summary>
            internal override void qxhQfJd8tg6( hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE source ) {
                FK7QfZg9HWK( source );
            }
            /// <summary>
            /// Converts to the requested kind. Both pointer kinds return this instance unchanged
            /// rather than a copy, and BvF7e9PZMreT890StxCJ returns a copy. Every other listed kind
            /// goes to its matching conversion method; those overridden below forward to the stored
            /// number.
            /// </summary>
            public override hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE VocQforju1a( hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 kind ) {
                switch( kind ) {
                    case hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.BiXieCQOWXfwhxk3uMao: return this;
                    case hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.NBNiSXQVpqwLidNWOhF3: return this;
                    case hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.ZkC7OfCmkkFNHpuF5QCA: return c5LQfvNovrj();
                    case hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.g1vVY02k341xPZmtsYsr: return B2ZQfgs15wL();
                    case hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.ubWwVjRShKEbPGTAPOAk: return m9jQfdDpLhr();
                    case hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.R5gEBhTGB7c7dCADw2Rk: return a5sQfMAgpbr();
                    case hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.xMTCvl8WA9VTWw8rQinT: return OR1QfOsvsL8();
                    case hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.xP21KB1PE9N2sQzo3Y4L: return lP6QfK1JaEF();
                    case hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.nUZvUy8IuueM5PK63Sn9: return egaQf359Sth();
                    case hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.VwXCCHiO2iG5x2KTDFg9: return cItQfiP8Kc4();
                    case hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.sAuIQ4CBbyK78u1PpoCG: return u3GQfrM8N4b();
                    case hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.BvF7e9PZMreT890StxCJ: return kVvQ2YuBpgg();
                    #pragma warning disable 0618
                    // An unlisted kind throws System.Exception whose message is the member name
                    // TruncationNotSupported, as produced by enum ToString.
                    default: throw new System.Exception( hfuiftQcbwhRhkmpLnLe.PTOt7kQPyjcskmygZtjK.TruncationNotSupported.ToString() );
                    #pragma warning restore 0618
                }
            }
            /// <summary>
            /// Returns the stored number as a signed IntPtr regardless of the kind tag. So with an
            /// unsigned kind on a 64-bit process the bits are kept, but values above long.MaxValue
            /// read as negative.
            /// </summary>
            internal System.IntPtr HlGQ7TJvK1S() {
                if( System.IntPtr.Size == 8 )
                    return new System.IntPtr( ( ( SCZUKxQ7f7a9XlbNNHU6 ) nNuQN6tolC0 ).ReJQ7evjhIJ.cQ1Q7Bhn5P6 );
                return new System.IntPtr( ( ( ilGMaGQ7jfw0511mcNoq ) nNuQN6tolC0 ).q4oQ7E8Ly6J.xqpQ7Zc9TNG );
            }
            /// <summary>
            /// A by-ref type is replaced by its element type first, so IntPtr&amp; is treated as
            /// IntPtr.
            /// </summary>
            internal override object oiEQfuxjXQ1( System.Type type ) {
                if( type != null && type.IsByRef ) type = type.GetElementType();
                // An IntPtr request reads the signed view and a UIntPtr request the unsigned view,
                // whatever RXiQNwo2Wau holds.
                if( type == typeof(System.IntPtr) )
                    if( System.IntPtr.Size == 8 )
                        return new System.IntPtr( ( (SCZUKxQ7f7a9XlbNNHU6) nNuQN6tolC0).ReJQ7evjhIJ.cQ1Q7Bhn5P6 );
                    else
                        return new System.IntPtr( ( (ilGMaGQ7jfw0511mcNoq) nNuQN6tolC0).q4oQ7E8Ly6J.xqpQ7Zc9TNG );
                if( type == typeof(System.UIntPtr) )
                    if( System.IntPtr.Size == 8 )
                        return new System.UIntPtr( ( (SCZUKxQ7f7a9XlbNNHU6) nNuQN6tolC0).ReJQ7evjhIJ.RL0Q7ySVy9K );
                    else
                        return new System.UIntPtr( ( (ilGMaGQ7jfw0511mcNoq) nNuQN6tolC0).q4oQ7E8Ly6J.mr4Q71CTLwa );
                // With no type, or with object, the kind tag chooses: BiXieCQOWXfwhxk3uMao gives
                // an IntPtr and every other kind a UIntPtr.
                if( type == null || type == typeof(System.Object) ) {
                    if( System.IntPtr.Size == 8 ) {
                        if( RXiQNwo2Wau == hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.BiXieCQOWXfwhxk3uMao ) return new System.IntPtr( ( (SCZUKxQ7f7a9XlbNNHU6) nNuQN6tolC0).ReJQ7evjhIJ.cQ1Q7Bhn5P6 );
                        return new System.UIntPtr( ( (SCZUKxQ7f7a9XlbNNHU6) nNuQN6tolC0).ReJQ7evjhIJ.RL0Q7ySVy9K );
                    } else {
                        if( RXiQNwo2Wau == hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.BiXieCQOWXfwhxk3uMao ) return new System.IntPtr( ( (ilGMaGQ7jfw0511mcNoq) nNuQN6tolC0).q4oQ7E8Ly6J.xqpQ7Zc9TNG );
                        return new System.UIntPtr( ( (ilGMaGQ7jfw0511mcNoq) nNuQN6tolC0).q4oQ7E8Ly6J.mr4Q71CTLwa );
                    }
                }
                // Any other requested type, such as long, throws XI1ucQQNupKN9eroTKJX.
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
            /// <summary>
            /// These conversions forward to the stored number, so their result depends on whether
            /// it is the 64-bit or the 32-bit type, not on the kind tag.
            /// </summary>
            public override hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq lP6QfK1JaEF() {
                return nNuQN6tolC0.lP6QfK1JaEF();
            }
            public override hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq c5LQfvNovrj() {
                return nNuQN6tolC0.c5LQfvNovrj();
            }
            public override hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq B2ZQfgs15wL() {
                return nNuQN6tolC0.B2ZQfgs15wL();
            }
            public override hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq m9jQfdDpLhr() {
                return nNuQN6tolC0.m9jQfdDpLhr();
            }
            public override hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq a5sQfMAgpbr() {
                return nNuQN6tolC0.a5sQfMAgpbr();
            }
            public override hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq OR1QfOsvsL8() {
                return nNuQN6tolC0.OR1QfOsvsL8();
            }
            /// <summary>
            /// Defined as the negation of IktQfqtc8dW, which is itself delegated to the stored
            /// number; lJrQfalMX25 returns the same result.
            /// </summary>
            public override bool a5DQfYCem1a() {
                return !IktQfqtc8dW();
            }
            public override bool IktQfqtc8dW() {
                return nNuQN6tolC0.IktQfqtc8dW();
            }
            internal override bool lJrQfalMX25() {
                return a5DQfYCem1a();
            }
            internal override bool gKtQfli1FgG() {
                return true;
            }
        }
    }
}
#pragma warning restore 0618
