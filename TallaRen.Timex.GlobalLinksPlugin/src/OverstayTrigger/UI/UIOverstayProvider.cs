/*
 * Creates the settings UIs for Overstay triggers. They share one unit of work, whose area,
 * employee, department and category collections reload on change notifications. It builds a sorted
 * list of %Name% placeholders with localized descriptions from the properties of ResultData and of
 * nested types from this assembly. It rebuilds the list whenever the culture changes. Dispose
 * unhooks the culture handler and subscriptions, disposes each plugin, then the unit of work.
 */
using DevExpress.Xpo;

namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
	    using TallaRen.ArmoGet.ArmoLib.LinqEx;
	    using TallaRen.Timex.Common.Others;
	    using TallaRen.Timex.Common.Others.Log;
	    using TallaRen.Timex.GlobalLinksPlugin.Common;
	    using TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service;
	    using TallaRen.Timex.SDK.Attributes;
	    using TallaRen.Timex.SDK.GlobalLink;
    using TallaRen.Timex.SDK.GlobalLink.UI;
	    using TallaRen.Timex.SDKService.SDKClasses;
	    using TallaRen.Timex.Shared.CommonClasses;
    using TallaRen.Timex.Shared.XPO;

    internal sealed class UIOverstayProvider : IPluginProvider<IPlugin>, IDisposable
    {
        readonly TimexUnitOfWork timexUnitOfWork;
        readonly List<IDisposable> observers = new List<IDisposable>();
        readonly List<UIOverstayPlugin> triggers = new List<UIOverstayPlugin>();
        /// <summary>
        /// Replaced with a new Lazy on each rebuild. Plugins read it through a lambda, so each call
        /// sees the latest list.
        /// </summary>
        private Lazy<List<ResultDataItemDescription>> description;

        public UIOverstayProvider()
        {
            this.timexUnitOfWork = new TimexUnitOfWork();
            this.observers.Add(GlobalLinksPluginHelper.GetObservableCurrentSyncContext(ENotificationType.Areas).Subscribe(ids => this.timexUnitOfWork.ControllerAreas.ReloadOrAdd(ids.ToList())));
            this.observers.Add(GlobalLinksPluginHelper.GetObservableCurrentSyncContext(ENotificationType.Employees).Subscribe(ids => this.timexUnitOfWork.ControllerEmployees.ReloadOrAdd(ids.ToList())));
            this.observers.Add(GlobalLinksPluginHelper.GetObservableCurrentSyncContext(ENotificationType.Departments).Subscribe(ids => this.timexUnitOfWork.ControllerDepartments.ReloadOrAdd(ids.ToList())));
            this.observers.Add(GlobalLinksPluginHelper.GetObservableCurrentSyncContext(ENotificationType.GroupCategories).Subscribe(ids => this.timexUnitOfWork.ControllerGroupedCategories.ReloadOrAdd(ids.ToList())));
            SetupUI();
            // Rebuilds the descriptions in the new language. Dispose removes this handler.
            LocalCulture.Changed += SetupUI;
        }

        public IPlugin Get(string type)
        {
	        if (type != "Overstay")
	        {
		        throw new System.ArgumentException();
	        }

	        // Only "Overstay" is served. The new plugin is recorded so that Dispose can release
	        // it.
	        return new UIOverstayPlugin(this.timexUnitOfWork, () => this.description.Value).Do(item => this.triggers.Add(item));
        }

        public void TakeAway(IPlugin plugin)
        {
            if (plugin == null)
            {
                throw new System.ArgumentException();
            }

            var trigger = (UIOverstayPlugin)plugin;
            trigger.Dispose();
            this.triggers.Remove(trigger);
        }

        public void Dispose()
        {
            LocalCulture.Changed -= SetupUI;
            this.observers.ForEach(observer => observer.Dispose());
            // Iterates over a copy because TakeAway removes items from triggers.
            this.triggers.ToList().ForEach(this.TakeAway);
            this.timexUnitOfWork.Dispose();
        }

        private void SetupUI()
        {
            // A property is expanded into its type's properties only if that type is a class from
            // this assembly. Each child takes a dotted Name and an arrow-joined Description from
            // its parent. Example: a child X of Employee becomes Employee.X with the description
            // "<Employee>-><X>".
            var fulltree = typeof(ResultData)
                .GetProperties()
                .IterateTree<System.Reflection.PropertyInfo, Tuple<ResultDataItemDescription, System.Reflection.PropertyInfo>>(item =>
                {
                    if (!IsClassInCurrentAssembly(item))
                    {
                        return Enumerable.Empty<System.Reflection.PropertyInfo>();
                    }
                    return item.PropertyType.GetProperties();
                }, (node, parentSelectedValue) =>
                {
                    ResultDataItemDescription item;
                    if (parentSelectedValue != null)
                    {
                        item = new ResultDataItemDescription
                        {
                            Name = string.Format("{0}.{1}", parentSelectedValue.Item1.Name, node.Name),
                            Description = string.Format("{0}->{1}", parentSelectedValue.Item1.Description, GetLocalizedString(node))
                        };
                    }
                    else
                    {
                        item = new ResultDataItemDescription
                        {
                            Name = node.Name,
                            Description = GetLocalizedString(node)
                        };
                    }
                    return Tuple.Create(item, node);
                })
                .ToList()
                .Where(item => !IsClassInCurrentAssembly(item.Item2))
                .Select(item => item.Item1)
                .Do(item => item.Name = string.Format("%{0}%", item.Name))
                .OrderBy(item => item.Name)
                .ToList();

            // Wraps the list that is already built. Nothing is computed on first access.
            this.description = new Lazy<List<ResultDataItemDescription>>(() => fulltree);
        }

        private static bool IsClassInCurrentAssembly(
            System.Reflection.PropertyInfo item)
        {
            // Strings and other framework classes come from other assemblies, so they stay
            // unexpanded.
            return item.PropertyType.IsClass &&
                   item.PropertyType.Assembly == typeof(ResultData).Assembly;
        }

        private static string GetLocalizedString(System.Reflection.MemberInfo info)
        {
            // The DXDisplayName name, if present, otherwise the member name, serves as the
            // resource key passed to ResManager.
            var display = info.GetAttribute<System.ComponentModel.DXDisplayNameAttribute>();
            var name = display == null
                ? info.Name
                : display.DisplayName;

            return ResManager.GetString(name);
        }
    }
}
