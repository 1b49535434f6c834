/*
 * Keeps a local, bindable cache of one kind of SDK object. Collection loads it on first access
 * through a temporary SdkWrapper session and leaves out deleted objects. SubscribeOnChanges hooks
 * the notifications for this kind; each notification reads the notified objects again by key and
 * applies them to the cache under the same lock. The delegates passed in supply the pack read, the
 * by-key read, and each object's key and deletion flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.Convertors;

namespace TallaRen.Timex.SDKInternal.Common
{
    /// <summary>
    /// The SDK service's objects of one kind, read once and kept up to date from the notifications of their
    /// kind while subscribed: an added or changed object is read again, a deleted one leaves the collection.
    /// </summary>
    public sealed class SdkRepository<T>
    {
        private readonly Func<ISDKService, string, T[]> getPack;
        private readonly Func<ISDKService, string, string[], T[]> getByIds;
        private readonly Func<T, string> oid;
        private readonly Func<T, bool> isDeleted;
        private readonly ENotificationType notificationType;
        private readonly object syncRoot = new object();
        private BindingList<T> collection;
        private IDisposable subscription;

        public SdkRepository(Func<ISDKService, string, T[]> getPack, Func<ISDKService, string, string[], T[]> getByIds,
            Func<T, string> oid, Func<T, bool> isDeleted, ENotificationType notificationType)
        {
            this.getPack = getPack;
            this.getByIds = getByIds;
            this.oid = oid;
            this.isDeleted = isDeleted;
            this.notificationType = notificationType;
        }

        /// <summary>
        /// The objects, read when first asked for.
        /// </summary>
        public BindingList<T> Collection
        {
            get
            {
                lock (this.syncRoot)
                {
                    if (this.collection == null)
                    {
                        using (var sdk = new SdkWrapper())
                            this.collection = new BindingList<T>(sdk.GetData(this.getPack).Where(item => !this.isDeleted(item)).ToList());
                    }

                    return this.collection;
                }
            }
        }

        /// <summary>
        /// A copy of the objects as they are now.
        /// </summary>
        public List<T> GetItems()
        {
            lock (this.syncRoot)
                return this.Collection.ToList();
        }

        public void SubscribeOnChanges()
        {
            this.subscription = this.notificationType.GetObserver().Subscribe(this.OnChanged);
        }

        public void UnsubscribeFromChanges()
        {
            this.subscription?.Dispose();
            this.subscription = null;
        }

        private void OnChanged(IEnumerable<int> ids)
        {
            // Notified ids are plain Oids, and encoding them gives the same keys that the oid
            // delegate returns from SDK objects.
            var keys = ids.Select(SharedStatic.Encode).ToArray();
            T[] changed;
            // The objects are read before the lock is taken, so readers of the collection are not
            // held up by the service call.
            using (var sdk = new SdkWrapper())
                changed = sdk.GetData((service, session) => this.getByIds(service, session, keys));
            lock (this.syncRoot)
            {
                foreach (var key in keys)
                {
                    // For each key, an object that is missing or now deleted removes the cached
                    // item if there is one; any other object replaces the cached item in place or
                    // is appended. For example, for ids 5 and 7, where 5 is cached and 7 comes
                    // back new, item 5 is replaced and 7 is added at the end.
                    var index = this.Collection.Select(this.oid).ToList().IndexOf(key);
                    var item = changed.FirstOrDefault(candidate => this.oid(candidate) == key);
                    if (item == null || this.isDeleted(item))
                    {
                        if (index >= 0)
                            this.Collection.RemoveAt(index);
                    }
                    else if (index >= 0)
                        this.Collection[index] = item;
                    else
                        this.Collection.Add(item);
                }
            }
        }
    }
}
