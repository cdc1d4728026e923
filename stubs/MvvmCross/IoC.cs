// Stands in for MvvmCross: the IoC container (Mvx.IoCProvider, MvxIoCProvider, CreatableTypes extensions).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        public static IMvxIoCProvider IoCProvider { get; internal set; }
    }
}

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;
        void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class;
        void RegisterType(Type type, Func<object> constructor);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool CanResolve<T>() where T : class;
        bool CanResolve(Type type);
        object IoCConstruct(Type type);
    }

    public class MvxIoCResolveException : Exception
    {
        public MvxIoCResolveException(string message) : base(message) { }
    }

    /// <summary>Type -> factory; a later registration of a type replaces the earlier one.</summary>
    public class MvxIoCProvider : IMvxIoCProvider
    {
        private readonly Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();

        public static IMvxIoCProvider Initialize()
        {
            if (Mvx.IoCProvider == null)
                Mvx.IoCProvider = new MvxIoCProvider();
            return Mvx.IoCProvider;
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
            => RegisterType(typeof(TInterface), () => theObject);

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        {
            var lazy = new Lazy<TInterface>(theConstructor);
            RegisterType(typeof(TInterface), () => lazy.Value);
        }

        public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
            => RegisterType(typeof(TInterface), () => constructor());

        public void RegisterType(Type type, Func<object> constructor)
        {
            lock (factories) factories[type] = constructor;
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            Func<object> factory;
            lock (factories)
                if (!factories.TryGetValue(type, out factory))
                    throw new MvxIoCResolveException("Failed to resolve type " + type.FullName);
            return factory();
        }

        public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        public bool CanResolve(Type type)
        {
            lock (factories) return factories.ContainsKey(type);
        }

        /// <summary>Creates a type through the public constructor with the most parameters that all resolve.</summary>
        public object IoCConstruct(Type type)
        {
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = ctor.GetParameters();
                if (parameters.All(p => CanResolve(p.ParameterType)))
                    return ctor.Invoke(parameters.Select(p => Resolve(p.ParameterType)).ToArray());
            }
            throw new MvxIoCResolveException("No constructor of " + type.FullName + " can be resolved");
        }
    }

    /// <summary>A concrete type with the interfaces it is registered under.</summary>
    public class MvxTypeServices
    {
        public Type ImplementationType;
        public Type[] ServiceTypes;
    }

    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
            => assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters
                                              && t.GetConstructors().Length > 0);

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string suffix)
            => types.Where(t => t.Name.EndsWith(suffix, StringComparison.Ordinal));

        public static IEnumerable<MvxTypeServices> AsInterfaces(this IEnumerable<Type> types)
            => types.Select(t => new MvxTypeServices { ImplementationType = t, ServiceTypes = t.GetInterfaces() });

        /// <summary>One instance per type, built on first resolve and shared by all its interfaces.</summary>
        public static void RegisterAsLazySingleton(this IEnumerable<MvxTypeServices> services)
        {
            var ioc = MvxIoCProvider.Initialize();
            foreach (var service in services)
            {
                var type = service.ImplementationType;
                var lazy = new Lazy<object>(() => ioc.IoCConstruct(type));
                foreach (var serviceType in service.ServiceTypes)
                    ioc.RegisterType(serviceType, () => lazy.Value);
            }
        }
    }
}
