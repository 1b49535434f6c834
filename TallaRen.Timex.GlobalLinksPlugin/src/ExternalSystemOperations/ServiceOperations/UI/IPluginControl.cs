namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.UI
{
    using System;
    using TallaRen.Timex.Common.Others;
    using TallaRen.Timex.Common.Plugin;
    using TallaRen.Timex.Shared.XPO.Operation;

    /// <summary>
    /// A settings control of an operation on external system objects; the properties it is given are the ones
    /// it edits.
    /// </summary>
    internal interface IPluginControl : IDisposable
    {
        event Action OnSettingsChanged;

        void Init(TimexUnitOfWork uow, PluginTreeListStrategy strategy, OperationTypeXPO.ETypes opType);

        void SetSettings(PluginOperationProperties properties);
    }
}
