/*
 * Each subscription turns changes to the external system objects' SupportedCommands into
 * list-change notifications. Defer takes a snapshot of the collection at every subscription, and
 * Merge attaches one handler to each object's SupportedCommands, detaching all of them on
 * unsubscribe. Only adds and removals pass, mapped to ItemAdded or ItemDeleted with the change's
 * NewIndex.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using DevExpress.Xpo;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace TallaRen.Timex.Common.Controllers
{
    /// <summary>
    /// Objects that join the collection after a subscription are not watched by it; only a new
    /// subscription includes them.
    /// </summary>
    public sealed class ExternalSystemObjectsController : XpoController<ExternalSystemObjectXPO>
    {
        public ExternalSystemObjectsController(TimexUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// The operation types added to or removed from the supported commands of the external system objects of
        /// the collection (as it is at subscription).
        /// </summary>
        public IObservable<EventPattern<ListChangedEventArgs>> SupportedCommandsChanged =>
            Observable.Defer(() => this.Collection.ToList()
                    .Select(item => Observable.FromEventPattern<XPCollectionChangedEventHandler, XPCollectionChangedEventArgs>(
                        handler => item.SupportedCommands.CollectionChanged += handler,
                        handler => item.SupportedCommands.CollectionChanged -= handler))
                    .Merge())
                .Where(item => item.EventArgs.CollectionChangedType == XPCollectionChangedType.AfterAdd
                               || item.EventArgs.CollectionChangedType == XPCollectionChangedType.AfterRemove)
                .Select(item => new EventPattern<ListChangedEventArgs>(item.Sender, new ListChangedEventArgs(
                    item.EventArgs.CollectionChangedType == XPCollectionChangedType.AfterAdd ? ListChangedType.ItemAdded : ListChangedType.ItemDeleted,
                    item.EventArgs.NewIndex)));
    }
}
