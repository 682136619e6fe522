// Stand-in for MvvmCross 3 (Cirrious.CrossCore.Mvx, the IoC container): own code written from the callers in 005 and 001.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Cirrious.CrossCore
{
    /// <summary>
    /// The service locator: singletons (given or built lazily by constructor injection) keyed by
    /// the type they are registered under; the last registration wins.
    /// </summary>
    public static class Mvx
    {
        static readonly object Sync = new object();
        static Dictionary<Type, Lazy<object>> _singletons = new Dictionary<Type, Lazy<object>>();

        /// <summary>Empties the container; the platform's setup calls it before registering anything.</summary>
        public static void Reset()
        {
            lock (Sync)
            {
                _singletons = new Dictionary<Type, Lazy<object>>();
            }
        }

        public static void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            Register(typeof(TInterface), new Lazy<object>(() => theObject));
        }

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>()
            where TInterface : class
            where TType : class, TInterface
        {
            Register(typeof(TInterface), new Lazy<object>(() => IocConstruct(typeof(TType))));
        }

        public static void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class
        {
            Register(typeof(TInterface), new Lazy<object>(() => constructor()));
        }

        /// <summary>One lazily built instance shared by every service type given.</summary>
        internal static void RegisterLazySingleton(IEnumerable<Type> serviceTypes, Type implementationType)
        {
            var instance = new Lazy<object>(() => IocConstruct(implementationType));
            foreach (var serviceType in serviceTypes)
            {
                Register(serviceType, instance);
            }
        }

        static void Register(Type serviceType, Lazy<object> instance)
        {
            lock (Sync)
            {
                _singletons[serviceType] = instance;
            }
        }

        public static bool CanResolve<T>() where T : class
        {
            return CanResolve(typeof(T));
        }

        public static bool CanResolve(Type serviceType)
        {
            lock (Sync)
            {
                return _singletons.ContainsKey(serviceType);
            }
        }

        public static T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        public static object Resolve(Type serviceType)
        {
            Lazy<object> instance;
            lock (Sync)
            {
                if (!_singletons.TryGetValue(serviceType, out instance))
                {
                    throw new InvalidOperationException("Nothing is registered for " + serviceType.FullName);
                }
            }
            // Built outside the lock: a lazy singleton's constructor resolves its own parameters.
            return instance.Value;
        }

        public static bool TryResolve<T>(out T resolved) where T : class
        {
            resolved = CanResolve<T>() ? Resolve<T>() : null;
            return resolved != null;
        }

        public static T IocConstruct<T>() where T : class
        {
            return (T)IocConstruct(typeof(T));
        }

        /// <summary>
        /// Builds the type with the longest public constructor whose parameters can all be
        /// resolved from the container.
        /// </summary>
        public static object IocConstruct(Type type)
        {
            var constructor = type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType)));
            if (constructor == null)
            {
                throw new InvalidOperationException("No public constructor of " + type.FullName + " has only registered parameter types");
            }

            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
