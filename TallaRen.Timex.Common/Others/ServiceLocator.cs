using System;
using System.Collections.Generic;

namespace TallaRen.Timex.Common.Others
{
    /// <summary>
    /// The services of the program by type: one that was registered, else one made on first use
    /// and kept.
    /// </summary>
    public static class ServiceLocator
    {
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();

        public static void Register<T>(T service)
        {
            lock (Services)
            {
                Services[typeof(T)] = service;
            }
        }

        public static T GetService<T>()
        {
            lock (Services)
            {
                object service;
                if (!Services.TryGetValue(typeof(T), out service))
                {
                    Services[typeof(T)] = service = Activator.CreateInstance<T>();
                }

                return (T)service;
            }
        }
    }
}
