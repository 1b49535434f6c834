// Stand-in for WebSupergoo TaskGarden, which hosts an object in a separate worker process of a chosen
// platform and framework. Here the object is made in the caller's own process: the worker's platform and
// framework are noted and not used, and a licence key unlocks nothing.
using System;

namespace WebSupergoo.TaskGarden
{
    public enum Platform
    {
        X86,
        X64,
    }

    public enum Framework
    {
        Net40,
    }

    /// <summary>
    /// The kind of worker process an object is hosted in.
    /// </summary>
    public sealed class Template
    {
        public Template(Platform platform, Framework framework)
        {
            this.Platform = platform;
            this.Framework = framework;
        }

        public Platform Platform { get; }

        public Framework Framework { get; }
    }

    /// <summary>
    /// How the worker is started; WorkingDirectory is its current folder.
    /// </summary>
    public sealed class InstanceStartInfo
    {
        public string WorkingDirectory { get; set; }
    }

    public static class Settings
    {
        /// <summary>
        /// Takes the licence key of the library. The stand-in checks no key and unlocks nothing with it.
        /// </summary>
        public static void InstallLicense(string key)
        {
        }
    }

    /// <summary>
    /// Thrown by a call on a hosted object whose worker process has ended.
    /// </summary>
    [Serializable]
    public class RemoteProcessTerminatedException : Exception
    {
        public RemoteProcessTerminatedException()
            : base("The remote process has terminated.")
        {
        }
    }

    /// <summary>
    /// An object of type TImpl hosted for the caller, seen through its interface T.
    /// </summary>
    public sealed class Instance<T> : IDisposable
        where T : class
    {
        private Instance(T target)
        {
            this.Target = target;
        }

        public T Target { get; private set; }

        public static Instance<T> Create<TImpl>(InstanceStartInfo startInfo, Template template, bool shareProcess)
            where TImpl : T, new()
        {
            return new Instance<T>(new TImpl());
        }

        /// <summary>
        /// Ends the hosted object; later calls through the instance have no target.
        /// </summary>
        public void Dispose()
        {
            (this.Target as IDisposable)?.Dispose();
            this.Target = null;
        }
    }
}
