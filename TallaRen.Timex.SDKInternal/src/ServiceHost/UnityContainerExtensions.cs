namespace TallaRen.Timex.SDKInternal.ServiceHost
{
    using System;
    using System.Linq;

    using Unity;
    using Unity.Lifetime;

    /// <summary>
    ///     The container call of the Unity version the host was written for that the served Unity lacks.
    /// </summary>
    internal static class UnityContainerExtensions
    {
        /// <summary>
        ///     Tears down an object the container built: one it resolved anew for the call (no registration, or a
        ///     transient one) is disposed; one whose lifetime the container manages stays for the container.
        /// </summary>
        public static void Teardown(this IUnityContainer container, object instance)
        {
            var type = instance?.GetType();
            var registration = container.Registrations.LastOrDefault(item => item.RegisteredType == type || item.MappedToType == type);
            if (registration == null || registration.LifetimeManager is TransientLifetimeManager)
            {
                (instance as IDisposable)?.Dispose();
            }
        }
    }
}
