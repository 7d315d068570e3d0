using System;
using System.Collections.Concurrent;

namespace CDSystem.Core
{
    /// <summary>
    /// A plain service locator: the host registers one instance per service type before it creates a chart.
    /// </summary>
    public static class IoC
    {
        private static readonly ConcurrentDictionary<Type, object> services = new ConcurrentDictionary<Type, object>();

        public static void Register<T>(T instance)
        {
            services[typeof(T)] = instance;
        }

        public static T Get<T>()
        {
            if (!services.TryGetValue(typeof(T), out object instance))
            {
                throw new InvalidOperationException(typeof(T).FullName + " is not registered with IoC.");
            }
            return (T)instance;
        }
    }
}
