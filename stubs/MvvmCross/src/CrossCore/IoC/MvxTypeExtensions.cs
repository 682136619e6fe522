// Stand-in for MvvmCross 3 (Cirrious.CrossCore.IoC type-scan registration): own code written from the callers in 005.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Cirrious.CrossCore.IoC
{
    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; private set; }

        public Type ImplementationType { get; private set; }
    }

    public static class MvxTypeExtensions
    {
        /// <summary>Non-abstract classes of the assembly that have a public constructor.</summary>
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
        {
            return assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructors().Length > 0);
        }

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
        {
            return types.Where(t => t.Name.EndsWith(endingWith, StringComparison.Ordinal));
        }

        /// <summary>
        /// Pairs each class with its interfaces, leaving out the framework's own ones
        /// (INotifyPropertyChanged and the like that every MvxNavigatingObject carries).
        /// </summary>
        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
        {
            var frameworkAssembly = typeof(MvxTypeExtensions).Assembly;
            return types.Select(t => new ServiceTypeAndImplementationTypePair(
                t.GetInterfaces()
                    .Where(i => i.Assembly != frameworkAssembly && !(i.Namespace ?? string.Empty).StartsWith("System", StringComparison.Ordinal))
                    .ToList(),
                t));
        }

        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (var pair in pairs)
            {
                Mvx.RegisterLazySingleton(pair.ServiceTypes, pair.ImplementationType);
            }
        }
    }
}
