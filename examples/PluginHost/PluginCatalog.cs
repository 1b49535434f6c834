using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using TallaRen.Timex.SDK.ExternalSystem.Attributes;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.Service;

namespace PluginHost
{
    /// <summary>
    /// Finds plugins the way the code registers them: system plugins are the IPlugin classes that
    /// carry [ExternalSystemPlugin] (exported through MEF or not), rule-engine plugins are the MEF
    /// exports of IFactory of IOperation and of Trigger.
    /// </summary>
    internal sealed class PluginCatalog
    {
        private readonly CompositionContainer container;

        public PluginCatalog(IEnumerable<Assembly> assemblies)
        {
            var types = assemblies.SelectMany(GetLoadableTypes).ToList();
            this.SystemPlugins = types
                .Where(type => type.IsClass && !type.IsAbstract && typeof(IPlugin).IsAssignableFrom(type))
                .Select(type => new { type, attribute = type.GetCustomAttribute<ExternalSystemPluginAttribute>() })
                .Where(item => item.attribute != null)
                .ToDictionary(item => item.type, item => item.attribute);
            this.container = new CompositionContainer(new TypeCatalog(types));
        }

        public IReadOnlyDictionary<Type, ExternalSystemPluginAttribute> SystemPlugins { get; }

        public IEnumerable<IFactory<IOperation>> OperationFactories => this.container.GetExportedValues<IFactory<IOperation>>();

        public IEnumerable<IFactory<Trigger>> TriggerFactories => this.container.GetExportedValues<IFactory<Trigger>>();

        /// <summary>
        /// The assemblies named on the command line or, without any, those next to the host; files
        /// that are no .NET assembly are skipped.
        /// </summary>
        public static IEnumerable<Assembly> LoadAssemblies(IList<string> paths)
        {
            var files = paths.Count > 0
                ? paths.Select(Path.GetFullPath).ToList()
                : Directory.GetFiles(Path.GetDirectoryName(typeof(PluginCatalog).Assembly.Location), "*.dll").ToList();
            // An assembly a plugin names by its full name only (as the reader of its resources) is looked for beside
            // the plugins, as the product's host finds it beside itself.
            var folders = files.Select(Path.GetDirectoryName).Distinct().ToList();
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => folders
                .Select(folder => Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll"))
                .Where(File.Exists)
                .Select(Assembly.LoadFrom)
                .FirstOrDefault();
            return files.Select(TryLoad).Where(assembly => assembly != null).Distinct().ToList();
        }

        /// <summary>
        /// The system plugin whose name, id or class name is given.
        /// </summary>
        public Type FindSystemPlugin(string name)
        {
            return this.SystemPlugins
                .Where(item => string.Equals(item.Value.Name, name, StringComparison.OrdinalIgnoreCase)
                               || item.Value.Id.ToString() == name.ToLowerInvariant().Trim('{', '}')
                               || item.Key.Name == name)
                .Select(item => item.Key)
                .FirstOrDefault();
        }

        private static Assembly TryLoad(string path)
        {
            try
            {
                return Assembly.LoadFrom(path);
            }
            catch (BadImageFormatException)
            {
                return null;
            }
        }

        private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(type => type != null);
            }
        }
    }
}
