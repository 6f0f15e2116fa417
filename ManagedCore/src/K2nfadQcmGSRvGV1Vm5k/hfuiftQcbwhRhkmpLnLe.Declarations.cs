namespace K2nfadQcmGSRvGV1Vm5k
{
    // The declarations that the other hfuiftQcbwhRhkmpLnLe files use and that none of them
    // declares. This is the value model and call helper of an obfuscator's code-virtualisation
    // runtime; its loader, dispatch loop and bytecode are not part of this tree, and nothing here
    // runs any code. Names that no file gives are written out in plain words.
    internal partial class hfuiftQcbwhRhkmpLnLe
    {
        internal enum WVqsDHQNl1XDwcKyonE1
        {
            FLuyBfQcqA3rD4sM5ndC,
            GiasB2QNqXDuI3UZz0vl,
            to550iQc4EXUZvlpWCLg,
            UiMfRWQcu91SAscDgr76,
            MuAvOYQceSNnWzDZVvuP,
            L4nDijQcexhkkob4QngG,
            SVHBE1QcmNmJteih46Kj,
            uAz6fsQ7m9VuP0YsseLh,
            WOJIl1Qc0cd7GKu5GJT7,
            BiXieCQOWXfwhxk3uMao,
            NBNiSXQVpqwLidNWOhF3,
            VwXCCHiO2iG5x2KTDFg9,
            ZkC7OfCmkkFNHpuF5QCA,
            g1vVY02k341xPZmtsYsr,
            ubWwVjRShKEbPGTAPOAk,
            R5gEBhTGB7c7dCADw2Rk,
            xMTCvl8WA9VTWw8rQinT,
            xP21KB1PE9N2sQzo3Y4L,
            nUZvUy8IuueM5PK63Sn9,
            sAuIQ4CBbyK78u1PpoCG,
            BvF7e9PZMreT890StxCJ,
            Boolean
        }

        internal enum CD7THYQNJfMt05cn2CNv
        {
            Null,
            Boolean,
            Char,
            SByte,
            Byte,
            Int16,
            UInt16,
            Int32,
            UInt32,
            Int64,
            UInt64,
            Single,
            Double,
            IntPtr,
            UIntPtr,
            String,
            Enum,
            ValueType,
            Object
        }

        internal enum iIblKCQP4tAoasJNStqD
        {
        }

        internal enum PTOt7kQPyjcskmygZtjK
        {
            TruncationNotSupported
        }

        /// <summary>
        /// Thrown when an operation does not support the operand's kind.
        /// </summary>
        internal class XI1ucQQNupKN9eroTKJX : System.Exception
        {
        }

        internal delegate object IR0l91Q86PO7icMtaEVG(object instance, object[] arguments);

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
        internal struct Int32Union
        {
            [System.Runtime.InteropServices.FieldOffset(0)] public int xqpQ7Zc9TNG;
            [System.Runtime.InteropServices.FieldOffset(0)] public uint mr4Q71CTLwa;
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
        internal struct Int64Union
        {
            [System.Runtime.InteropServices.FieldOffset(0)] public long cQ1Q7Bhn5P6;
            [System.Runtime.InteropServices.FieldOffset(0)] public ulong RL0Q7ySVy9K;
            [System.Runtime.InteropServices.FieldOffset(0)] public int WMhQ7PuhOCm;
        }

        internal abstract partial class xrEoQdQ7qcVrLDb1kLHE
        {
            internal hfuiftQcbwhRhkmpLnLe.iIblKCQP4tAoasJNStqD K2DQ7rd2ZhF;

            internal virtual bool hO3QfDXbSkW()
            {
                return false;
            }

            internal virtual bool tPdQ7gcISbV()
            {
                return false;
            }

            internal virtual bool DXRQfhmtHl9()
            {
                return false;
            }

            internal virtual bool E0QQ7YJ4BCD()
            {
                return false;
            }

            internal virtual bool hd5Q7oQNl72()
            {
                return false;
            }

            internal virtual bool D31Q7dlCnnI()
            {
                return false;
            }

            internal virtual bool v3PQ7vfyCG8()
            {
                return false;
            }

            private static hfuiftQcbwhRhkmpLnLe.CD7THYQNJfMt05cn2CNv a1BQ7OKkdZo(System.Type type)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            internal virtual void FK7QfZg9HWK(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE source)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            internal virtual void qxhQfJd8tg6(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE source)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            internal virtual object oiEQfuxjXQ1(System.Type type)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            internal virtual bool lJrQfalMX25()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            internal virtual bool gKtQfli1FgG()
            {
                return false;
            }

            internal virtual hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE Vt1QfA8bXaq()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            internal virtual bool mkOQf1A7Yu8()
            {
                return false;
            }

            internal virtual bool tOvQfS0DhUv(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            internal virtual bool zbwQfLxRDTs(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
        }

        internal abstract class qHg2U2Q7nAsjNdceB04m : hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE
        {
            public virtual bool DoGQ2OOAalX(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual bool PAqQ2K1k6hG(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual bool rbfQ2379wog(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual bool NZFQ2iOWkEZ(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual bool o7XQ2rh4x2T(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual bool OYTQ2na38I7(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE iqDQ2vAS24S(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m kVvQ2YuBpgg()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE E0VQ2gTduU9(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE VocQforju1a(hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 kind)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq lP6QfK1JaEF()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq c5LQfvNovrj()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq B2ZQfgs15wL()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq m9jQfdDpLhr()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq a5sQfMAgpbr()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq OR1QfOsvsL8()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual bool a5DQfYCem1a()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual bool IktQfqtc8dW()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual bool fOSQ2d3iWvp(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual bool UuIQ2MFohR5(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE other)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m egaQf359Sth()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m cItQfiP8Kc4()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            public virtual hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m u3GQfrM8N4b()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
        }

        internal class ilGMaGQ7jfw0511mcNoq : hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m
        {
            public hfuiftQcbwhRhkmpLnLe.Int32Union q4oQ7E8Ly6J;
            public hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 Kind;

            public ilGMaGQ7jfw0511mcNoq(int value)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                q4oQ7E8Ly6J.xqpQ7Zc9TNG = value;
                Kind = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.SVHBE1QcmNmJteih46Kj;
            }

            public ilGMaGQ7jfw0511mcNoq(uint value)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                q4oQ7E8Ly6J.mr4Q71CTLwa = value;
                Kind = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.L4nDijQcexhkkob4QngG;
            }

            public ilGMaGQ7jfw0511mcNoq(bool value)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                q4oQ7E8Ly6J.xqpQ7Zc9TNG = value ? 1 : 0;
                Kind = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.Boolean;
            }

            public ilGMaGQ7jfw0511mcNoq(int value, hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 kind)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                q4oQ7E8Ly6J.xqpQ7Zc9TNG = value;
                Kind = kind;
            }

            public ilGMaGQ7jfw0511mcNoq(uint value, hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 kind)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                q4oQ7E8Ly6J.mr4Q71CTLwa = value;
                Kind = kind;
            }
        }

        private partial class SCZUKxQ7f7a9XlbNNHU6 : hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m
        {
            public hfuiftQcbwhRhkmpLnLe.Int64Union ReJQ7evjhIJ;
            public hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 SRSQ7HDBnuO;

            public SCZUKxQ7f7a9XlbNNHU6(long value)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                ReJQ7evjhIJ.cQ1Q7Bhn5P6 = value;
                SRSQ7HDBnuO = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.WOJIl1Qc0cd7GKu5GJT7;
            }

            public SCZUKxQ7f7a9XlbNNHU6(ulong value)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                ReJQ7evjhIJ.RL0Q7ySVy9K = value;
                SRSQ7HDBnuO = hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1.uAz6fsQ7m9VuP0YsseLh;
            }

            public SCZUKxQ7f7a9XlbNNHU6(long value, hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 kind)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                ReJQ7evjhIJ.cQ1Q7Bhn5P6 = value;
                SRSQ7HDBnuO = kind;
            }

            public SCZUKxQ7f7a9XlbNNHU6(ulong value, hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 kind)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                ReJQ7evjhIJ.RL0Q7ySVy9K = value;
                SRSQ7HDBnuO = kind;
            }
        }

        internal class JcAPwCQNCMjRbD2gP9ty : hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m
        {
            internal double Value;

            public JcAPwCQNCMjRbD2gP9ty(float value)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                Value = value;
            }

            public JcAPwCQNCMjRbD2gP9ty(double value)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                Value = value;
            }
        }

        internal class eRUdlrQP5doCV0VWZ85l : hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE
        {
            internal string Value;

            public eRUdlrQP5doCV0VWZ85l(string value)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                Value = value;
            }
        }

        internal class gDcPGLQPW9cquCG4bX7s : hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE
        {
            internal object Value;

            public gDcPGLQPW9cquCG4bX7s(object value)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                Value = value;
            }
        }

        internal abstract class Tu6o33QNA737VVTwAlEN : hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE
        {
            internal void L7SQ2WptAeC(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE value)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
        }

        internal class WvKyCaQN1iJ1PwgoNob5 : hfuiftQcbwhRhkmpLnLe.Tu6o33QNA737VVTwAlEN
        {
        }

        internal class de0A7kQNgBUZrr34Ngxi : hfuiftQcbwhRhkmpLnLe.Tu6o33QNA737VVTwAlEN
        {
            internal System.Reflection.FieldInfo E0hQNdx8PDu;
            internal object d5dQNMDrZkW;
        }

        internal class eP1WqfQNixFjr7ZNCaWm : hfuiftQcbwhRhkmpLnLe.Tu6o33QNA737VVTwAlEN
        {
            internal hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE Target;
            internal System.Type ElementType;

            public eP1WqfQNixFjr7ZNCaWm(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE target, System.Type elementType)
            {
                OUHc0lQBFpgvWfPJEAKg.qqNAuCQB8tZpPwAyCoP1.K0qQ2k5K0DJ();
                Target = target;
                ElementType = elementType;
            }
        }

        internal class u2dxhkQNtXyXWc6vPJfE
        {
            internal System.Reflection.FieldInfo BttQNskn6tt;
            internal int Position;

            public u2dxhkQNtXyXWc6vPJfE(System.Reflection.FieldInfo field, int position)
            {
                BttQNskn6tt = field;
                Position = position;
            }
        }

        internal class qDEWnvQNzlNEuhln2NjB
        {
            internal System.Reflection.MethodBase Method;
            internal System.Collections.Generic.List<hfuiftQcbwhRhkmpLnLe.u2dxhkQNtXyXWc6vPJfE> FieldReferences;

            public qDEWnvQNzlNEuhln2NjB(System.Reflection.MethodBase method, System.Collections.Generic.List<hfuiftQcbwhRhkmpLnLe.u2dxhkQNtXyXWc6vPJfE> fieldReferences)
            {
                Method = method;
                FieldReferences = fieldReferences;
            }

            internal bool O6sQ8Q3jeSe(int position)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            internal hfuiftQcbwhRhkmpLnLe.u2dxhkQNtXyXWc6vPJfE VHhQ8U5IRJT(int position)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
        }

        internal class ValueStack
        {
            internal hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE U5xQPXfdixI()
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }

            internal void hbYQP8awcVx(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE value)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
        }

        internal class SlotDescriptor
        {
            internal hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 dZuQNciurHo;
            internal bool jEYQN73kUYR;
        }

        internal class MethodDescriptor
        {
            internal hfuiftQcbwhRhkmpLnLe.SlotDescriptor[] oQJQNx7bSWT;
        }

        internal partial class gyudc0Q8D7i6514BeD7Z
        {
            private hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE[] obFQPDMW67c;
            private hfuiftQcbwhRhkmpLnLe.ValueStack nTxQPlRCJO8;
            private hfuiftQcbwhRhkmpLnLe.MethodDescriptor YgMQPCEPqC0;
            private object SmcQPAB9nnn;
            private static System.Collections.Generic.Dictionary<System.Type, int> LLdQPoiwVEc;
            private static System.Collections.Generic.Dictionary<System.Reflection.MethodBase, hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG> OSEQPgALgdi = new System.Collections.Generic.Dictionary<System.Reflection.MethodBase, hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG>();
            private static System.Collections.Generic.Dictionary<System.Reflection.MethodBase, hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG> srXQPdakHPI = new System.Collections.Generic.Dictionary<System.Reflection.MethodBase, hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG>();
            private static System.Collections.Generic.Dictionary<hfuiftQcbwhRhkmpLnLe.qDEWnvQNzlNEuhln2NjB, hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG> MbNQPMvkSmY = new System.Collections.Generic.Dictionary<hfuiftQcbwhRhkmpLnLe.qDEWnvQNzlNEuhln2NjB, hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG>();
            private static System.Collections.Generic.Dictionary<hfuiftQcbwhRhkmpLnLe.qDEWnvQNzlNEuhln2NjB, hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG> XvpQPO95gru = new System.Collections.Generic.Dictionary<hfuiftQcbwhRhkmpLnLe.qDEWnvQNzlNEuhln2NjB, hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG>();
            private static System.Collections.Generic.Dictionary<hfuiftQcbwhRhkmpLnLe.qDEWnvQNzlNEuhln2NjB, hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG> n2dQPK59XKO = new System.Collections.Generic.Dictionary<hfuiftQcbwhRhkmpLnLe.qDEWnvQNzlNEuhln2NjB, hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG>();

            private static void DVhQXkNNn4x(System.Reflection.Emit.ILGenerator il, int value)
            {
                throw new hfuiftQcbwhRhkmpLnLe.XI1ucQQNupKN9eroTKJX();
            }
        }
    }
}

namespace OUHc0lQBFpgvWfPJEAKg
{
    internal class qqNAuCQB8tZpPwAyCoP1
    {
        /// <summary>
        /// The initialisation hook that every value constructor calls. The loader it belongs to
        /// is not part of this tree, so here it does nothing.
        /// </summary>
        internal static void K0qQ2k5K0DJ()
        {
        }
    }
}
