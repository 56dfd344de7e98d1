using System;
using System.Collections.Generic;
using System.Reflection;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// Provides generic methods to create instances of an interface type without needing to create an instance
    /// of a specific type that implements that interface.
    /// </summary>
    internal abstract class AggregateFactoryBase
    {
        /// <summary>
        /// Shared by all derived factories and keyed by interface type. Item2 holds the
        /// parameterless constructor, which stays null until the first GetNewItem for that
        /// interface.
        /// </summary>
        private static readonly Dictionary<Type, Tuple<Type, ConstructorInfo>> _container = new Dictionary<Type, Tuple<Type, ConstructorInfo>>();
        private static readonly object _containerLock = new object();

        /// <summary>
        /// Registers an interface type with a class type.  It wont register is the interface type is already registered.
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <param name="classType"></param>
        public static void RegisterType(Type interfaceType, Type classType)
        {
            // The dictionary is static and written from several static constructors and from
            // GetNewItem, so every read and write takes this lock.
            lock (_containerLock)
            {
                // A second registration of the same interface is silently ignored, not replaced
                // and not reported.
                if (!_container.ContainsKey(interfaceType))    // Don't allow replacing an already registered type.
                {
                    // The constructor is looked up on first use.
                    _container.Add(interfaceType, new Tuple<Type, ConstructorInfo>(classType, null));
                }
            }
        }

        public Type GetItemType(Type interfaceType)
        {
            return GetItemType(interfaceType, true);
        }
        /// <summary>
        /// When throwException is false, an unregistered interface gives null instead of an
        /// exception.
        /// </summary>
        public Type GetItemType(Type interfaceType, bool throwException)
        {
            // Using TryGet to avoid having to catch an exception in cases were we may not need to.
            lock (_containerLock)
            {
                // Check to see if the container already already has the type we are requesting.
                // Try-Catch and the throw of an exception is expensive - so Try-Get.
                if (_container.TryGetValue(interfaceType, out var existingItem))
                {
                    return existingItem.Item1;
                }
            }

            if (throwException)
            {
                throw new HuxleyApplicationException(ExceptionCodes.HuxleyInternalError, "AggregateFactoryBase cannot instantiate type. ", interfaceType);
            }

            return null;
        }

        /// <summary>
        /// Creates the registered concrete type for TBusObj through its parameterless constructor.
        /// An unregistered interface throws HuxleyApplicationException.
        /// </summary>
        public TBusObj GetNewItem<TBusObj>() where TBusObj : class, IDomainObject
        {
            var interfaceType = typeof(TBusObj);

            // Check to see if the container already already has the type we are requesting.
            // Try-Catch and the throw of an exception is expensive - so Try-Get.
            lock (_containerLock)
            {
                if (_container.TryGetValue(interfaceType, out var existingItem))
                {
                    if (existingItem.Item2 == null) // Get the constructor and store it so we don't need to on the next get.
                    {
                        // GetConstructor returns null if the class has no public parameterless
                        // constructor. The null is stored, so the lookup is retried on the next
                        // call and Invoke fails.
                        var constr = existingItem.Item1.GetConstructor(new Type[] { });
                        // update to tuple
                        existingItem = new Tuple<Type, ConstructorInfo>(existingItem.Item1, constr);
                        // The tuple is immutable, so a new one replaces the entry. The lock is
                        // held, so concurrent callers do not race on it.
                        _container[interfaceType] = existingItem;
                    }

                    object[] parameters = { };
                    return (TBusObj)existingItem.Item2.Invoke(parameters);
                }
            }


            throw new HuxleyApplicationException(ExceptionCodes.HuxleyInternalError, "AggregateFactoryBase cannot instantiate type. ", interfaceType);
        }
    }
}
