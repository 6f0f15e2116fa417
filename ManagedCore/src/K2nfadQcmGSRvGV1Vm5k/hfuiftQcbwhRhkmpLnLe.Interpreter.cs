/*
 * Part of an interpreter that keeps values in an indexed slot array and calls real .NET methods on
 * their behalf. Every slot write goes through yUGQ8ZHFCAX, which converts the value to the kind
 * that YgMQPCEPqC0 declares for that slot. EweQXxdWmnX resolves a method from the metadata token
 * in SmcQPAB9nnn and takes its arguments, then its instance, from nTxQPlRCJO8 with U5xQPXfdixI. It
 * calls the method, writes by-ref results back into the argument values and hands any return value
 * to hbYQP8awcVx. Calls that pass field addresses by reference or return by reference go through
 * IL thunks built with DynamicMethod and cached in static dictionaries; other calls use
 * MethodBase.Invoke.
 */
namespace K2nfadQcmGSRvGV1Vm5k
{
    internal partial class hfuiftQcbwhRhkmpLnLe
    {
        internal partial class gyudc0Q8D7i6514BeD7Z
        {
            /// <summary>
            /// Converts a value to the given kind. Unless keepReference is set, a value for which
            /// hO3QfDXbSkW holds is first replaced by the result of Vt1QfA8bXaq, so the conversion
            /// acts on that result and not on the original object.
            /// </summary>
            private hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE yUGQ8ZHFCAX(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE value, hfuiftQcbwhRhkmpLnLe.WVqsDHQNl1XDwcKyonE1 kind, bool keepReference = false)
            {
                if (!keepReference && value.hO3QfDXbSkW())
                {
                    value = value.Vt1QfA8bXaq();
                }
                // The type tests run in a fixed order, and the first one that passes decides whose
                // VocQforju1a does the conversion.
                if (value.hd5Q7oQNl72())
                {
                    return ((hfuiftQcbwhRhkmpLnLe.ilGMaGQ7jfw0511mcNoq)(object)value).VocQforju1a(kind);
                }
                if (value.tPdQ7gcISbV())
                {
                    return ((hfuiftQcbwhRhkmpLnLe.SCZUKxQ7f7a9XlbNNHU6)(object)value).VocQforju1a(kind);
                }
                if (value.D31Q7dlCnnI())
                {
                    return ((hfuiftQcbwhRhkmpLnLe.JcAPwCQNCMjRbD2gP9ty)(object)value).VocQforju1a(kind);
                }
                if (value.v3PQ7vfyCG8())
                {
                    return ((hfuiftQcbwhRhkmpLnLe.GniE3yQ7bSdtjVNmZ5EZ)(object)value).VocQforju1a(kind);
                }
                // No test matched, so kind is ignored and the same object is returned unconverted.
                return value;
            }

            /// <summary>
            /// Reads slot index as stored. No conversion is needed here because JKnQXfZ87wa already
            /// converted the value when it was written.
            /// </summary>
            private hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE XN9QF59pJbJ(int index)
            {
                return obFQPDMW67c[index];
            }

            /// <summary>
            /// Takes the next value from nTxQPlRCJO8 and stores it in slot index, with the same
            /// per-slot conversion as any other slot write.
            /// </summary>
            private void KWfQFchJGsu(int index)
            {
                JKnQXfZ87wa(index, nTxQPlRCJO8.U5xQPXfdixI());
            }

            /// <summary>
            /// Returns the size in bytes that the IL sizeof opcode reports for a type, for example
            /// 4 for typeof(int) and the pointer size for a reference type. Results are cached per
            /// type in LLdQPoiwVEc, which is created on the first call. Any exception while
            /// building or invoking the probe gives 0, and that 0 is not cached, so the next call
            /// for the same type tries again.
            /// </summary>
            private static int q1BQXWFIBSY(System.Type type)
            {
                if (LLdQPoiwVEc == null)
                {
                    LLdQPoiwVEc = new System.Collections.Generic.Dictionary<System.Type, int>();
                }

                try
                {
                    int tmpSize = 0;
                    if (LLdQPoiwVEc.TryGetValue(type, out tmpSize))
                    {
                        return tmpSize;
                    }
                    // A parameterless DynamicMethod returning int whose body is only sizeof type
                    // followed by ret. C# sizeof needs a compile-time type, so for a runtime Type
                    // the opcode is emitted directly.
                    System.Reflection.Emit.DynamicMethod m = new System.Reflection.Emit.DynamicMethod(string.Empty, typeof(int), System.Type.EmptyTypes, true);
                    System.Reflection.Emit.ILGenerator ilGenerator = m.GetILGenerator();

                    ilGenerator.Emit(System.Reflection.Emit.OpCodes.Sizeof, type);
                    ilGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
                    // Invoke returns the int boxed, hence the unboxing cast.
                    tmpSize = (int)m.Invoke(null, null);

                    LLdQPoiwVEc[type] = tmpSize;

                    return tmpSize;
                }
                catch
                {
                    return 0;
                }
            }

            /// <summary>
            /// Converts the value to the kind stored for this slot index in
            /// YgMQPCEPqC0.oQJQNx7bSWT, passing that entry's jEYQN73kUYR as keepReference so that
            /// flagged slots skip the Vt1QfA8bXaq replacement. The same index picks both the
            /// descriptor and the target slot, so the two arrays must line up.
            /// </summary>
            private void JKnQXfZ87wa(int index, hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE value)
            {
                obFQPDMW67c[index] = yUGQ8ZHFCAX(value, YgMQPCEPqC0.oQJQNx7bSWT[index].dZuQNciurHo, YgMQPCEPqC0.oQJQNx7bSWT[index].jEYQN73kUYR);
            }

            /// <summary>
            /// Returns value as qHg2U2Q7nAsjNdceB04m. If it is not one but hO3QfDXbSkW holds, it
            /// tries the result of Vt1QfA8bXaq instead; otherwise it returns null.
            /// </summary>
            private static hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m ponQX2NuNDM(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE value) { hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m result = (object)value as hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m; if (result == null && value.hO3QfDXbSkW()) result = (object)value.Vt1QfA8bXaq() as hfuiftQcbwhRhkmpLnLe.qHg2U2Q7nAsjNdceB04m; return result; }

            /// <summary>
            /// Calls the method whose metadata token is in SmcQPAB9nnn. nonVirtual chooses call
            /// (exact method) over callvirt (dispatch on the receiver) in the generated thunks and
            /// picks their cache; the MethodBase.Invoke path ignores it. Arguments are taken last
            /// parameter first, then the instance if the method is not static, so the instance must
            /// have been supplied before the arguments.
            /// </summary>
            private void EweQXxdWmnX(bool nonVirtual)
            {
                int token = (int)SmcQPAB9nnn;
                // The token is resolved in the module that defines hfuiftQcbwhRhkmpLnLe, so it
                // must come from that module's metadata.
                System.Reflection.MethodBase method = typeof(hfuiftQcbwhRhkmpLnLe).Module.ResolveMethod(token);
                System.Reflection.MethodInfo methodInfo = (object)method as System.Reflection.MethodInfo;
                System.Reflection.ParameterInfo[] parameters = method.GetParameters();
                object[] arguments = new object[parameters.Length];
                // argumentValues keeps the interpreter-side value for each parameter in
                // declaration order, so by-ref results can be written back into those values after
                // the call.
                hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE[] argumentValues = new hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE[parameters.Length];
                System.Collections.Generic.List<hfuiftQcbwhRhkmpLnLe.u2dxhkQNtXyXWc6vPJfE> fieldReferences = null; hfuiftQcbwhRhkmpLnLe.qDEWnvQNzlNEuhln2NjB signature = null;
                // i counts from the last parameter. With three parameters, i = 0 fills position 2,
                // i = 1 fills position 1 and i = 2 fills position 0, which matches values taken
                // last-first.
                for (int i = 0; i < parameters.Length; i++)
                {
                    hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE value = nTxQPlRCJO8.U5xQPXfdixI(); System.Reflection.ParameterInfo parameter = parameters[parameters.Length - 1 - i]; System.Type parameterType = parameter.ParameterType; object argument = null; bool isFieldReference = false;
                    // Only a by-ref parameter can turn a de0A7kQNgBUZrr34Ngxi into a field
                    // reference; for other parameters such a value is converted like any other
                    // below.
                    if (parameterType.IsByRef)
                    {
                        // A by-ref argument that wraps a reference records its declaration
                        // index (Length-1-i). The signature built from this list is matched
                        // with that numbering.
                        hfuiftQcbwhRhkmpLnLe.de0A7kQNgBUZrr34Ngxi reference = (object)value as hfuiftQcbwhRhkmpLnLe.de0A7kQNgBUZrr34Ngxi; if (reference != null)
                        {
                            if (fieldReferences == null)
                            {
                                fieldReferences = new System.Collections.Generic.List<hfuiftQcbwhRhkmpLnLe.u2dxhkQNtXyXWc6vPJfE>();
                            }

                            fieldReferences.Add(new hfuiftQcbwhRhkmpLnLe.u2dxhkQNtXyXWc6vPJfE(reference.E0hQNdx8PDu, parameters.Length - 1 - i));

                            // d5dQNMDrZkW is the owner behind the reference. If it is itself an
                            // interpreter value, it replaces value and is converted as an ordinary
                            // argument; otherwise the raw owner object becomes the argument
                            // unchanged.
                            argument = reference.d5dQNMDrZkW;

                            if (argument is hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE)
                                value = argument as hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE;
                            else isFieldReference = true;
                        }
                    }
                    if (!isFieldReference)
                    {
                        // oiEQfuxjXQ1 converts the value to the parameter type; a null result
                        // falls through to the default handling below.
                        if (value != null) argument = value.oiEQfuxjXQ1(parameterType);

                        if (argument == null)
                        {
                            if (parameterType.IsByRef) parameterType = parameterType.GetElementType();
                            // A value-type parameter cannot be passed as null, so a default
                            // instance is created, such as 0 for int. A WvKyCaQN1iJ1PwgoNob5
                            // source is also set to that default through L7SQ2WptAeC, so the
                            // source and the argument start out equal. Reference-type parameters
                            // stay null.
                            if (parameterType.IsValueType)
                            {
                                argument = System.Activator.CreateInstance(parameterType);
                                if ((object)value is hfuiftQcbwhRhkmpLnLe.WvKyCaQN1iJ1PwgoNob5)
                                    ((hfuiftQcbwhRhkmpLnLe.Tu6o33QNA737VVTwAlEN)(object)value).L7SQ2WptAeC(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE.beNQ7KMosBi(parameterType, argument));
                            }
                        }
                    }
                    // Both arrays are filled at the declaration position, not at i.
                    argumentValues[arguments.Length - 1 - i] = value; arguments[arguments.Length - 1 - i] = argument;
                }
                hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG invoker = null;
                // Picks the call path. Any recorded field reference needs a thunk that passes
                // field addresses and is keyed by signature, and a by-ref return needs a thunk
                // that dereferences the returned address. Everything else goes through
                // MethodBase.Invoke.
                if (fieldReferences != null)
                {
                    // The signature combines the method with its field-reference list, so the same
                    // method called with field references at different positions gets separate
                    // thunks.
                    signature = new hfuiftQcbwhRhkmpLnLe.qDEWnvQNzlNEuhln2NjB(method, fieldReferences);
                    invoker = cieQXtBtoNm(method, nonVirtual, signature);
                }
                else if ((object)methodInfo != null && methodInfo.ReturnType.IsByRef)
                {
                    invoker = xjeQXRyLEDV(method, nonVirtual);
                }
                object instance = null; hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE instanceValue = null;
                // The receiver is taken after all the arguments, so it must have been supplied
                // before them.
                if (!method.IsStatic)
                {
                    instanceValue = nTxQPlRCJO8.U5xQPXfdixI();
                    if (instanceValue != null) instance = instanceValue.oiEQfuxjXQ1(method.DeclaringType);
                    if (instance == null)
                    {
                        System.Type instanceType = method.DeclaringType;
                        if (instanceType.IsByRef) instanceType = instanceType.GetElementType();
                        // As with arguments, a missing value-type receiver becomes a default
                        // instance that is also written back to a WvKyCaQN1iJ1PwgoNob5 source. A
                        // missing reference-type receiver throws NullReferenceException, as a real
                        // call on null would.
                        if (instanceType.IsValueType)
                        {
                            instance = System.Activator.CreateInstance(instanceType);
                            if ((object)instanceValue is hfuiftQcbwhRhkmpLnLe.WvKyCaQN1iJ1PwgoNob5)
                                ((hfuiftQcbwhRhkmpLnLe.Tu6o33QNA737VVTwAlEN)(object)instanceValue).L7SQ2WptAeC(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE.beNQ7KMosBi(instanceType, instance));
                        }
                        else throw new System.NullReferenceException();
                    }
                }
                object result = null;
                if (invoker != null)
                {
                    // The thunk reads its arguments from the array and writes updated by-ref
                    // values back into it, as Invoke does, so the copy-back loop below handles
                    // both paths the same way.
                    result = invoker(instance, arguments);
                }
                else
                {
                    result = method.Invoke(instance, arguments);
                }
                // Copy-back walks parameters in declaration order and touches only by-ref ones,
                // wrapping each updated arguments[j] with beNQ7KMosBi before storing it into the
                // original value.
                for (int j = 0; j < parameters.Length; j++)
                {
                    if (parameters[j].ParameterType.IsByRef)
                    {
                        // When O6sQ8Q3jeSe(j) holds, position j was passed as a field address and
                        // the callee wrote straight into the field, so it is skipped. With no
                        // signature, every by-ref position is copied back.
                        if (signature == null || !signature.O6sQ8Q3jeSe(j))
                        {
                            // A value for which v3PQ7vfyCG8 holds is updated through t6LQ7mpIYGw,
                            // a WvKyCaQN1iJ1PwgoNob5 gets the wrapper typed with the element type,
                            // and any other value gets it typed with the by-ref type itself.
                            if (argumentValues[j].v3PQ7vfyCG8())
                                ((hfuiftQcbwhRhkmpLnLe.GniE3yQ7bSdtjVNmZ5EZ)(object)argumentValues[j]).t6LQ7mpIYGw(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE.beNQ7KMosBi(parameters[j].ParameterType, arguments[j]));
                            else if ((object)argumentValues[j] is hfuiftQcbwhRhkmpLnLe.WvKyCaQN1iJ1PwgoNob5)
                                argumentValues[j].FK7QfZg9HWK(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE.beNQ7KMosBi(parameters[j].ParameterType.GetElementType(), arguments[j]));
                            else argumentValues[j].FK7QfZg9HWK(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE.beNQ7KMosBi(parameters[j].ParameterType, arguments[j]));
                        }
                    }
                }
                // Only a non-void result is passed to hbYQP8awcVx. For a constructor methodInfo is
                // null, so like a void method it passes nothing.
                if ((object)methodInfo != null && (object)methodInfo.ReturnType != (object)typeof(void)) nTxQPlRCJO8.hbYQP8awcVx(hfuiftQcbwhRhkmpLnLe.xrEoQdQ7qcVrLDb1kLHE.beNQ7KMosBi(methodInfo.ReturnType, result));
            }

            /// <summary>
            /// Builds, or takes from cache, a thunk of shape object(object instance, object[] args)
            /// used for by-ref returns. Thunks are cached per MethodBase, in OSEQPgALgdi for call
            /// and srXQPdakHPI for callvirt, so one method can have one of each.
            /// </summary>
            private static hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG xjeQXRyLEDV(System.Reflection.MethodBase method, bool nonVirtual)
            {
                hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG cached = null;
                if (nonVirtual)
                {
                    if (OSEQPgALgdi.TryGetValue(method, out cached))
                    {
                        return cached;
                    }
                }
                else if (srXQPdakHPI.TryGetValue(method, out cached))
                {
                    return cached;
                }
                System.Reflection.MethodInfo methodInfo = (object)method as System.Reflection.MethodInfo;
                // restrictedSkipVisibility is true so the thunk can reach non-public members of
                // the target.
                System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, typeof(object), new System.Type[] {
                    typeof(object), typeof(object[])
                }, true);
                System.Reflection.Emit.ILGenerator il = dynamicMethod.GetILGenerator();
                // For by-ref parameters, types holds the element type, so each local holds a plain
                // value whose address can be passed.
                System.Reflection.ParameterInfo[] parameters = method.GetParameters(); System.Type[] types = new System.Type[parameters.Length];
                for (int i = 0; i < types.Length; i++)
                {
                    if (parameters[i].ParameterType.IsByRef) types[i] = parameters[i].ParameterType.GetElementType(); else types[i] = parameters[i].ParameterType;
                }
                // For a value-type declaring type, one extra local of type ref DeclaringType is
                // declared last to hold the receiver's address.
                int localCount = types.Length; if (method.DeclaringType.IsValueType) localCount = localCount + 1; System.Reflection.Emit.LocalBuilder[] locals = new System.Reflection.Emit.LocalBuilder[localCount];
                for (int i = 0; i < types.Length; i++) locals[i] = il.DeclareLocal(types[i]);
                if (method.DeclaringType.IsValueType) locals[locals.Length - 1] = il.DeclareLocal(method.DeclaringType.MakeByRefType());
                // Each args[i] is unboxed if it is a value type or cast if it is a reference type,
                // then stored in local i. Parameters of type object need no cast.
                for (int i = 0; i < types.Length; i++)
                {
                    il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); DVhQXkNNn4x(il, i); il.Emit(System.Reflection.Emit.OpCodes.Ldelem_Ref);
                    if (types[i].IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Unbox_Any, types[i]); else if ((object)types[i] != (object)typeof(object)) il.Emit(System.Reflection.Emit.OpCodes.Castclass, types[i]);
                    il.Emit(System.Reflection.Emit.OpCodes.Stloc, locals[i]);
                }
                // A value-type receiver is unboxed in place, which yields a pointer into the boxed
                // instance the caller holds, so any change the method makes to its receiver stays
                // in that box. Reference-type receivers are cast to the declaring type.
                if (!method.IsStatic)
                {
                    il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                    if (method.DeclaringType.IsValueType)
                    {
                        il.Emit(System.Reflection.Emit.OpCodes.Unbox, method.DeclaringType); il.Emit(System.Reflection.Emit.OpCodes.Stloc, locals[locals.Length - 1]); il.Emit(System.Reflection.Emit.OpCodes.Ldloc_S, locals[locals.Length - 1]);
                    }
                    else il.Emit(System.Reflection.Emit.OpCodes.Castclass, method.DeclaringType);
                }
                // By-ref parameters receive the address of their local, so the callee writes into
                // that local; the others receive the local's value.
                for (int i = 0; i < types.Length; i++)
                {
                    if (parameters[i].ParameterType.IsByRef) il.Emit(System.Reflection.Emit.OpCodes.Ldloca_S, locals[i]); else il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]);
                }
                // call binds exactly to method, while callvirt dispatches on the runtime type of
                // the receiver.
                if (nonVirtual)
                {
                    if ((object)methodInfo != null) il.EmitCall(System.Reflection.Emit.OpCodes.Call, methodInfo, null); else il.Emit(System.Reflection.Emit.OpCodes.Call, (object)method as System.Reflection.ConstructorInfo);
                }
                else
                {
                    if ((object)methodInfo != null) il.EmitCall(System.Reflection.Emit.OpCodes.Callvirt, methodInfo, null); else il.Emit(System.Reflection.Emit.OpCodes.Callvirt, (object)method as System.Reflection.ConstructorInfo);
                }
                // Leaves exactly one object as the return value: null for void methods and
                // constructors, the dereferenced target for a by-ref return (boxed when it is a
                // value type), or the boxed or plain ordinary return value.
                if ((object)methodInfo == null || (object)methodInfo.ReturnType == (object)typeof(void)) il.Emit(System.Reflection.Emit.OpCodes.Ldnull);
                else if (methodInfo.ReturnType.IsByRef)
                {
                    System.Type elementType = methodInfo.ReturnType.GetElementType();
                    if (elementType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Ldobj, elementType);
                    else il.Emit(System.Reflection.Emit.OpCodes.Ldind_Ref, elementType);
                    if (elementType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Box, elementType);
                }
                else if (methodInfo.ReturnType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Box, methodInfo.ReturnType);
                // The return value stays on the evaluation stack beneath these stores, because
                // each stelem.ref consumes its own array, index and value. Each by-ref local is
                // boxed if needed and put back into args[i], which is how the caller sees ref and
                // out results.
                for (int i = 0; i < types.Length; i++)
                {
                    if (parameters[i].ParameterType.IsByRef)
                    {
                        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); DVhQXkNNn4x(il, i); il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]);
                        if (locals[i].LocalType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Box, locals[i].LocalType); il.Emit(System.Reflection.Emit.OpCodes.Stelem_Ref);
                    }
                }
                il.Emit(System.Reflection.Emit.OpCodes.Ret);
                hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG created = (hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG)(object)dynamicMethod.CreateDelegate(typeof(hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG));
                // The new thunk goes into the cache that matches nonVirtual.
                if (nonVirtual) OSEQPgALgdi.Add(method, created); else srXQPdakHPI.Add(method, created); return created;
            }

            /// <summary>
            /// Variant of xjeQXRyLEDV for calls in which some by-ref parameters are backed by
            /// fields, cached by signature in MbNQPMvkSmY for call and XvpQPO95gru for callvirt.
            /// Where O6sQ8Q3jeSe(i) holds, args[i] carries the field's owner instead of a value,
            /// and the callee receives the field's own address, so it reads and writes the field
            /// directly.
            /// </summary>
            private static hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG cieQXtBtoNm(System.Reflection.MethodBase method, bool nonVirtual, hfuiftQcbwhRhkmpLnLe.qDEWnvQNzlNEuhln2NjB signature)
            {
                hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG cached = null;
                if (nonVirtual)
                {
                    if (MbNQPMvkSmY.TryGetValue(signature, out cached))
                    {
                        return cached;
                    }
                }
                else
                {
                    if (XvpQPO95gru.TryGetValue(signature, out cached))
                    {
                        return cached;
                    }
                }
                System.Reflection.MethodInfo methodInfo = (object)method as System.Reflection.MethodInfo;
                // This DynamicMethod is attached to hfuiftQcbwhRhkmpLnLe with visibility checks
                // skipped, while xjeQXRyLEDV uses an anonymously hosted one.
                System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, typeof(object), new System.Type[] {
                    typeof(object), typeof(object[])
                }, typeof(hfuiftQcbwhRhkmpLnLe), true);
                System.Reflection.Emit.ILGenerator il = dynamicMethod.GetILGenerator();
                System.Reflection.ParameterInfo[] parameters = method.GetParameters(); System.Type[] types = new System.Type[parameters.Length];
                for (int i = 0; i < types.Length; i++)
                {
                    if (parameters[i].ParameterType.IsByRef) types[i] = parameters[i].ParameterType.GetElementType(); else types[i] = parameters[i].ParameterType;
                }
                int localCount = types.Length; if (method.DeclaringType.IsValueType) localCount = localCount + 1; System.Reflection.Emit.LocalBuilder[] locals = new System.Reflection.Emit.LocalBuilder[localCount];
                for (int i = 0; i < types.Length; i++)
                {
                    // A field-reference position keeps its owner in an object-typed local, which
                    // is why its load below skips unbox and cast.
                    if (signature.O6sQ8Q3jeSe(i)) locals[i] = il.DeclareLocal(typeof(object));
                    else locals[i] = il.DeclareLocal(types[i]);
                }
                if (method.DeclaringType.IsValueType) locals[locals.Length - 1] = il.DeclareLocal(method.DeclaringType.MakeByRefType());
                for (int i = 0; i < types.Length; i++)
                {
                    il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); DVhQXkNNn4x(il, i); il.Emit(System.Reflection.Emit.OpCodes.Ldelem_Ref);
                    if (!signature.O6sQ8Q3jeSe(i))
                    {
                        if (types[i].IsValueType)
                            il.Emit(System.Reflection.Emit.OpCodes.Unbox_Any, types[i]);
                        else if ((object)types[i] != (object)typeof(object))
                            il.Emit(System.Reflection.Emit.OpCodes.Castclass, types[i]);
                    }
                    il.Emit(System.Reflection.Emit.OpCodes.Stloc, locals[i]);
                }
                if (!method.IsStatic)
                {
                    il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                    if (method.DeclaringType.IsValueType)
                    {
                        il.Emit(System.Reflection.Emit.OpCodes.Unbox, method.DeclaringType); il.Emit(System.Reflection.Emit.OpCodes.Stloc, locals[locals.Length - 1]); il.Emit(System.Reflection.Emit.OpCodes.Ldloc_S, locals[locals.Length - 1]);
                    }
                    else il.Emit(System.Reflection.Emit.OpCodes.Castclass, method.DeclaringType);
                }
                // At a field-reference position the argument pushed is a field address. A static
                // field uses ldsflda and ignores the owner in args[i]. A field of a value type
                // unboxes the boxed owner, giving a pointer into that box, then uses ldflda. A
                // field of a class casts the owner to the declaring type, then uses ldflda.
                for (int i = 0; i < types.Length; i++)
                {
                    if (!signature.O6sQ8Q3jeSe(i))
                    {
                        if (parameters[i].ParameterType.IsByRef) il.Emit(System.Reflection.Emit.OpCodes.Ldloca_S, locals[i]); else il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]);
                    }
                    else
                    {
                        hfuiftQcbwhRhkmpLnLe.u2dxhkQNtXyXWc6vPJfE fieldReference = signature.VHhQ8U5IRJT(i);
                        if (fieldReference.BttQNskn6tt.IsStatic)
                            il.Emit(System.Reflection.Emit.OpCodes.Ldsflda, fieldReference.BttQNskn6tt);
                        else if (fieldReference.BttQNskn6tt.DeclaringType.IsValueType)
                        {
                            il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]); il.Emit(System.Reflection.Emit.OpCodes.Unbox, fieldReference.BttQNskn6tt.DeclaringType);
                            il.Emit(System.Reflection.Emit.OpCodes.Ldflda, fieldReference.BttQNskn6tt);
                        }
                        else
                        {
                            il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]); il.Emit(System.Reflection.Emit.OpCodes.Castclass, fieldReference.BttQNskn6tt.DeclaringType); il.Emit(System.Reflection.Emit.OpCodes.Ldflda, fieldReference.BttQNskn6tt);
                        }
                    }
                }
                if (nonVirtual)
                {
                    if ((object)methodInfo != null) il.EmitCall(System.Reflection.Emit.OpCodes.Call, methodInfo, null); else il.Emit(System.Reflection.Emit.OpCodes.Call, (object)method as System.Reflection.ConstructorInfo);
                }
                else
                {
                    if ((object)methodInfo != null) il.EmitCall(System.Reflection.Emit.OpCodes.Callvirt, methodInfo, null); else il.Emit(System.Reflection.Emit.OpCodes.Callvirt, (object)method as System.Reflection.ConstructorInfo);
                }
                if ((object)methodInfo == null || (object)methodInfo.ReturnType == (object)typeof(void)) il.Emit(System.Reflection.Emit.OpCodes.Ldnull);
                else if (methodInfo.ReturnType.IsByRef)
                {
                    System.Type elementType = methodInfo.ReturnType.GetElementType();
                    if (elementType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Ldobj, elementType);
                    else il.Emit(System.Reflection.Emit.OpCodes.Ldind_Ref, elementType);
                    if (elementType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Box, elementType);
                }
                else if (methodInfo.ReturnType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Box, methodInfo.ReturnType);
                // Copy-back: plain by-ref locals are boxed back into args[i] as in xjeQXRyLEDV. A
                // static field reference puts the field's current value into args[i]. An instance
                // field reference puts the owner object back, whose field already holds what the
                // callee wrote.
                for (int i = 0; i < types.Length; i++)
                {
                    if (parameters[i].ParameterType.IsByRef)
                    {
                        if (!signature.O6sQ8Q3jeSe(i))
                        {
                            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); DVhQXkNNn4x(il, i); il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]);
                            if (locals[i].LocalType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Box, locals[i].LocalType);
                            il.Emit(System.Reflection.Emit.OpCodes.Stelem_Ref);
                        }
                        else
                        {
                            hfuiftQcbwhRhkmpLnLe.u2dxhkQNtXyXWc6vPJfE fieldReference = signature.VHhQ8U5IRJT(i);
                            if (fieldReference.BttQNskn6tt.IsStatic)
                            {
                                il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); DVhQXkNNn4x(il, i);
                                il.Emit(System.Reflection.Emit.OpCodes.Ldsfld, fieldReference.BttQNskn6tt);
                                if (fieldReference.BttQNskn6tt.FieldType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Box, locals[i].LocalType);
                                il.Emit(System.Reflection.Emit.OpCodes.Stelem_Ref);
                            }
                            else
                            {
                                il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); DVhQXkNNn4x(il, i);
                                il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]);
                                if (locals[i].LocalType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Box, locals[i].LocalType);
                                il.Emit(System.Reflection.Emit.OpCodes.Stelem_Ref);
                            }
                        }
                    }
                }
                il.Emit(System.Reflection.Emit.OpCodes.Ret);
                hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG created = (hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG)(object)dynamicMethod.CreateDelegate(typeof(hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG));
                // Cached under the signature together with the nonVirtual choice.
                if (nonVirtual) MbNQPMvkSmY.Add(signature, created); else XvpQPO95gru.Add(signature, created); return created;
            }

            /// <summary>
            /// Constructor counterpart of cieQXtBtoNm: it creates a new object with newobj instead
            /// of calling on a receiver, so the instance argument is ignored. Thunks are cached by
            /// signature alone in n2dQPK59XKO, since a constructor has no virtual dispatch.
            /// </summary>
            private static hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG nbHQXs0rIyf(System.Reflection.MethodBase method, bool nonVirtual, hfuiftQcbwhRhkmpLnLe.qDEWnvQNzlNEuhln2NjB signature)
            {
                hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG cached = null;
                if (n2dQPK59XKO.TryGetValue(signature, out cached))
                {
                    return cached;
                }
                System.Reflection.ConstructorInfo constructor = (object)method as System.Reflection.ConstructorInfo;
                System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, typeof(object), new System.Type[] {
                    typeof(object), typeof(object[])
                }, typeof(hfuiftQcbwhRhkmpLnLe), true);
                System.Reflection.Emit.ILGenerator il = dynamicMethod.GetILGenerator();
                System.Reflection.ParameterInfo[] parameters = method.GetParameters(); System.Type[] types = new System.Type[parameters.Length];
                for (int i = 0; i < types.Length; i++)
                {
                    if (parameters[i].ParameterType.IsByRef) types[i] = parameters[i].ParameterType.GetElementType(); else types[i] = parameters[i].ParameterType;
                }
                int localCount = types.Length; if (method.DeclaringType.IsValueType) localCount = localCount + 1; System.Reflection.Emit.LocalBuilder[] locals = new System.Reflection.Emit.LocalBuilder[localCount];
                for (int i = 0; i < types.Length; i++)
                {
                    if (signature.O6sQ8Q3jeSe(i)) locals[i] = il.DeclareLocal(typeof(object));
                    else locals[i] = il.DeclareLocal(types[i]);
                }
                if (method.DeclaringType.IsValueType) locals[locals.Length - 1] = il.DeclareLocal(method.DeclaringType.MakeByRefType());
                // Arguments are loaded into locals as in cieQXtBtoNm, and field-reference
                // positions keep their owners untyped.
                for (int i = 0; i < types.Length; i++)
                {
                    il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); DVhQXkNNn4x(il, i); il.Emit(System.Reflection.Emit.OpCodes.Ldelem_Ref);
                    if (!signature.O6sQ8Q3jeSe(i))
                    {
                        if (types[i].IsValueType)
                            il.Emit(System.Reflection.Emit.OpCodes.Unbox_Any, types[i]);
                        else if ((object)types[i] != (object)typeof(object))
                            il.Emit(System.Reflection.Emit.OpCodes.Castclass, types[i]);
                    }
                    il.Emit(System.Reflection.Emit.OpCodes.Stloc, locals[i]);
                }
                // Field-reference positions receive field addresses by the same three cases as in
                // cieQXtBtoNm: static field, field of a value type and field of a class.
                for (int i = 0; i < types.Length; i++)
                {
                    if (!signature.O6sQ8Q3jeSe(i))
                    {
                        if (parameters[i].ParameterType.IsByRef) il.Emit(System.Reflection.Emit.OpCodes.Ldloca_S, locals[i]); else il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]);
                    }
                    else
                    {
                        hfuiftQcbwhRhkmpLnLe.u2dxhkQNtXyXWc6vPJfE fieldReference = signature.VHhQ8U5IRJT(i);
                        if (fieldReference.BttQNskn6tt.IsStatic)
                            il.Emit(System.Reflection.Emit.OpCodes.Ldsflda, fieldReference.BttQNskn6tt);
                        else if (fieldReference.BttQNskn6tt.DeclaringType.IsValueType)
                        {
                            il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]); il.Emit(System.Reflection.Emit.OpCodes.Unbox, fieldReference.BttQNskn6tt.DeclaringType);
                            il.Emit(System.Reflection.Emit.OpCodes.Ldflda, fieldReference.BttQNskn6tt);
                        }
                        else
                        {
                            il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]); il.Emit(System.Reflection.Emit.OpCodes.Castclass, fieldReference.BttQNskn6tt.DeclaringType); il.Emit(System.Reflection.Emit.OpCodes.Ldflda, fieldReference.BttQNskn6tt);
                        }
                    }
                }
                // newobj runs the constructor on a fresh object and leaves it on the stack. A
                // value-type result is boxed so it can be returned as object, and it stays beneath
                // the copy-back stores until ret returns it.
                il.Emit(System.Reflection.Emit.OpCodes.Newobj, (object)method as System.Reflection.ConstructorInfo);
                if (constructor.DeclaringType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Box, constructor.DeclaringType);
                // Copy-back mirrors cieQXtBtoNm: plain by-ref locals go back into args, static
                // fields give their current value, and instance-field positions get their owner
                // back.
                for (int i = 0; i < types.Length; i++)
                {
                    if (parameters[i].ParameterType.IsByRef)
                    {
                        if (!signature.O6sQ8Q3jeSe(i))
                        {
                            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); DVhQXkNNn4x(il, i); il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]);
                            if (locals[i].LocalType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Box, locals[i].LocalType);
                            il.Emit(System.Reflection.Emit.OpCodes.Stelem_Ref);
                        }
                        else
                        {
                            hfuiftQcbwhRhkmpLnLe.u2dxhkQNtXyXWc6vPJfE fieldReference = signature.VHhQ8U5IRJT(i);
                            if (fieldReference.BttQNskn6tt.IsStatic)
                            {
                                il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); DVhQXkNNn4x(il, i);
                                il.Emit(System.Reflection.Emit.OpCodes.Ldsfld, fieldReference.BttQNskn6tt);
                                if (fieldReference.BttQNskn6tt.FieldType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Box, locals[i].LocalType);
                                il.Emit(System.Reflection.Emit.OpCodes.Stelem_Ref);
                            }
                            else
                            {
                                il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); DVhQXkNNn4x(il, i);
                                il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]);
                                if (locals[i].LocalType.IsValueType) il.Emit(System.Reflection.Emit.OpCodes.Box, locals[i].LocalType);
                                il.Emit(System.Reflection.Emit.OpCodes.Stelem_Ref);
                            }
                        }
                    }
                }
                il.Emit(System.Reflection.Emit.OpCodes.Ret);
                hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG created = (hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG)(object)dynamicMethod.CreateDelegate(typeof(hfuiftQcbwhRhkmpLnLe.IR0l91Q86PO7icMtaEVG));
                n2dQPK59XKO.Add(signature, created); return created;
            }
        }
    }
}
