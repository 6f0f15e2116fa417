/*
 * Publishes messages by name. Register stores a callback's target, held only weakly, and its
 * method under a message string. NotifyColleagues looks up those registrations, rebuilds a
 * delegate for each target that is still alive and invokes it with zero or one argument.
 * Registrations whose target has been collected are pruned during that lookup, and a message key
 * is dropped once its list is empty. The dictionary is accessed under a lock, but the callbacks
 * run after the lock is released.
 */
namespace MvvmFoundation.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    public class Messenger
    {
        /// <summary>
        /// The one registration store shared by Register and both NotifyColleagues overloads.
        /// </summary>
        readonly MessageRegistrationService _registrationService;
        public Messenger()
        {
            _registrationService = new MessageRegistrationService();
        }

        public void Register(string message, Delegate callback)
        {
            if (string.IsNullOrEmpty(message))
            {
                throw new ArgumentException(
                    "'message' must be a non-null/empty string.");
            }

            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            // Callbacks with more than one parameter are rejected here, so each registration maps
            // to either Action or Action<T>.
            ParameterInfo[] parameters = callback.Method.GetParameters();

            if (parameters != null && parameters.Length > 1)
            {
                throw new InvalidOperationException(
                    "callback must take 0 or 1 parameters");
            }

            // For example, a callback taking a string gives typeof(string), and the registration
            // later builds an Action<string>; a parameterless callback gives null and a plain
            // Action.
            Type parameterType = (parameters == null || parameters.Length == 0)
                ? null
                : parameters[0].ParameterType;

            // The target and MethodInfo are passed instead of the delegate, so the subscriber is
            // held only through a WeakReference. A static method has a null Target and is stored
            // without one.
            _registrationService.Register(
                message,
                callback.Target,
                callback.Method,
                parameterType);
        }

        /// <summary>
        /// Each callback is run through DynamicInvoke with one argument, so callers must use this
        /// overload only for messages whose callbacks take one parameter; a count or type mismatch
        /// throws. An exception from one callback stops the remaining ones.
        /// </summary>
        public void NotifyColleagues(string message, object parameter) 
        {
            if (string.IsNullOrEmpty(message))
            {
                throw new ArgumentException(
                    "'message' must be a non-null/empty string.");
            }

            List<Delegate> actionDeligates = _registrationService.GetActionDeligatesForMessage(message);

            // Null means no registrations exist for this message, and nothing is invoked. An empty
            // list is also possible when every target had already been collected.
            if (actionDeligates != null)
            {
                actionDeligates.ForEach(action => action.DynamicInvoke(parameter));
            }
        }

        public void NotifyColleagues(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                throw new ArgumentException(
                    "'message' must be a non-null/empty string.");
            }

            List<Delegate> actionDeligates = _registrationService.GetActionDeligatesForMessage(message);

            if (actionDeligates != null)
            {
                // Invokes with no arguments, which matches only the callbacks registered without a
                // parameter.
                actionDeligates.ForEach(action=>action.DynamicInvoke());
            }
        }
        

        private class MessageRegistrationService
        {
            /// <summary>
            /// Maps each message to its registrations in the order they were added. It also serves
            /// as the lock object for both Register and the lookup.
            /// </summary>
            private readonly Dictionary<string, List<MessageRegistration>> _keyMessageRegistrationsMapping;
            public MessageRegistrationService()
            {
                _keyMessageRegistrationsMapping = new Dictionary<string, List<MessageRegistration>>();
            }

            /// <summary>
            /// Registrations are appended without a duplicate check, so registering the same
            /// callback twice makes it run twice.
            /// </summary>
            public void Register(string message, object instance, MethodInfo method, Type parameterType)
            {
                if (message == null)
                {
                    throw new ArgumentNullException("message");
                }
                if (method == null)
                {
                    throw new ArgumentNullException("method");
                }

                lock (_keyMessageRegistrationsMapping)
                {
                    if (!_keyMessageRegistrationsMapping.ContainsKey(message))
                    {
                        _keyMessageRegistrationsMapping[message] = new List<MessageRegistration>();
                    }

                    _keyMessageRegistrationsMapping[message].Add(
                        new MessageRegistration(
                            instance,
                            method,
                            parameterType));
                }
            }

            public List<Delegate> GetActionDeligatesForMessage(string message)
            {
                if (message == null)
                {
                    throw new ArgumentNullException("message");
                }

                lock (_keyMessageRegistrationsMapping)
                {
                    if (!_keyMessageRegistrationsMapping.ContainsKey(message))
                    {
                        return null;
                    }

                    List<MessageRegistration> messageRegistrations = _keyMessageRegistrationsMapping[message];
                    List<Delegate> actionDeligates = new List<Delegate>(messageRegistrations.Count);

                    // The loop runs backward so that removals do not shift entries not yet
                    // visited. As a result, delegates come back in reverse registration order:
                    // registering A, B, C yields C, B, A.
                    for (int index = messageRegistrations.Count - 1; index > -1; index--)
                    {
                        var targetInstance = messageRegistrations[index];
                        if (targetInstance != null)
                        {
                            var deligate = targetInstance.GetDelegate();
                            if (deligate != null)
                            {
                                actionDeligates.Add(deligate);
                            }
                            else
                            {
                                // A null delegate means the target was collected or could not be
                                // bound, so the registration is pruned for good.
                                messageRegistrations.Remove(targetInstance);
                            }
                        }
                    }

                    // With the key removed, the next lookup for this message returns null until
                    // something registers again.
                    if(messageRegistrations.Count == 0)
                        _keyMessageRegistrationsMapping.Remove(message);

                    return actionDeligates;
                }
            }

            

            private class MessageRegistration
            {
                private readonly Type _delegateType;
                private readonly MethodInfo _method;
                /// <summary>
                /// Null for static methods, which GetDelegate then binds without a target.
                /// </summary>
                private readonly WeakReference _weakInstance;

                public MessageRegistration(object instance, MethodInfo method, Type parameterType)
                {
                    if (instance == null)
                    {
                        _weakInstance = null;
                    }
                    else
                    {
                            _weakInstance = new WeakReference(instance);
                    }

                    _method = method;

                    // The delegate type is fixed here, once per registration, from the parameter
                    // type found by Messenger.Register.
                    if (parameterType == null)
                    {
                        _delegateType = typeof(Action);
                    }
                    else
                    {
                        _delegateType =
                            typeof(Action<>).MakeGenericType(parameterType);
                    }
                }

                /// <summary>
                /// Rebuilds a delegate on each call. A static method is bound directly. An instance
                /// method is bound only if its target is still alive; otherwise, or if binding
                /// throws, null is returned and the caller prunes the registration.
                /// </summary>
                public Delegate GetDelegate()
                {
                    if (_weakInstance == null)
                    {
                        return Delegate.CreateDelegate(_delegateType, _method);
                    }
                    else
                    {
                        try
                        {
                            var target = _weakInstance.Target;
                            if (target != null)
                            {
                                return Delegate.CreateDelegate(_delegateType, target, _method);
                            }
                        }
                            // ReSharper disable EmptyGeneralCatchClause
                        catch
                            // ReSharper restore EmptyGeneralCatchClause
                        {
                        }
                    }

                    return null;
                }
            }
        }
    }
}
