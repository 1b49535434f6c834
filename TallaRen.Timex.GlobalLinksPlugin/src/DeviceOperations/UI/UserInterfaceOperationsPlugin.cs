/*
 * Supplies the configuration grid for one operation type. Init only records how to build the grid;
 * the first GetControl creates it from the sources passed through the operation filter. The grid's
 * OnSettingsChanged is forwarded as this plugin's event, and GetSettings serializes the selected
 * Oids in the same SerializedProps<HashSet<int>> form that ServiceOperationsPlugin parses.
 * UpdateControl refreshes only a grid that already exists. Init must run before GetControl,
 * UpdateControl or Dispose, since all of them use lazyControl.
 */
using TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Filters;
using TallaRen.Timex.SDK.GlobalLink.UI;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Windows.Forms;
using TallaRen.Timex.Common.Plugin;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.UI
{
    internal sealed class UserInterfaceOperationsPlugin : IPlugin
    {
        private readonly IOperationFilter operationFilter;
        private readonly OperationTypeXPO.ETypes opType;
        /// <summary>
        /// Handed to the grid when it is built, so the grid and GetSettings work on the same
        /// settings object.
        /// </summary>
        private readonly SerializedProps<HashSet<int>> props = new SerializedProps<HashSet<int>>(new HashSet<int>());
        private Lazy<OperationGridXtraUserControl> lazyControl;
        private IDisposable onSettingsChangedSubscription;

        internal UserInterfaceOperationsPlugin(OperationTypeXPO.ETypes operationType, IOperationFilter filter)
        {
            operationFilter = filter;
            opType = operationType;
        }

        public void Dispose()
        {
            onSettingsChangedSubscription?.Dispose();
            // Only a grid that was actually built is disposed; checking IsValueCreated avoids
            // building one just to throw it away.
            if (lazyControl.IsValueCreated)
                lazyControl.Value.Dispose();
        }

        public void SetSettings(string settings)
        {
            props.SetSettings(settings);
        }

        public Control GetControl()
        {
            return lazyControl.Value;
        }

        public string GetSettings()
        {
            return props.GetSettings();
        }

        public IEnumerable<ResultDataItemDescription> GetDescriptionData()
        {
            // No result data items are described; callers get an empty list, not null.
            return new List<ResultDataItemDescription>();
        }

        public event Action OnSettingsChanged;

        public void Init(IEnumerable<SourceXPO> dataSource)
        {
            // The grid, its filtered sources and the event subscription are all created on the
            // first access to Value, using the dataSource captured here.
            lazyControl = new Lazy<OperationGridXtraUserControl>(() =>
            {
                var control = new OperationGridXtraUserControl(
                    props,
                    operationFilter.FilterCollection(dataSource, opType)
                    );
                // Stored so that Dispose can detach it; it exists only after the grid has been
                // built.
                onSettingsChangedSubscription =
                    Observable.FromEvent(item => control.OnSettingsChanged += item,
                        item => control.OnSettingsChanged -= item)
                        .Subscribe(item => OnSettingsChanged?.Invoke());
                return control;
            });
        }

        public void UpdateControl(IEnumerable<SourceXPO> collection)
        {
            // Before the first GetControl, an update is dropped, and the grid is later built from
            // the dataSource given to Init.
            if (lazyControl.IsValueCreated)
                lazyControl.Value.UpdateControl(operationFilter.FilterCollection(collection,opType));
        }
    }
}
