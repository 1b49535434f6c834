/*
 * Shared, lazily created provider that serves employees and reader indication settings to
 * uploaders. On construction a single event-loop scheduler thread opens a TimexUnitOfWork, loads
 * time zones, access levels and employees, and subscribes to change notifications that reload them
 * and mark the employee list as stale. The indication settings are read from an XML file next to
 * the assembly and re-read when the file's MD5 hash changes. Start and Stop keep a reference
 * count; the last Stop tears everything down and recreates the lazy instance, so the next access
 * to Instance builds a fresh provider.
 */
using TallaRen.GalvoLor.Data;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Common.Restriction;
using TallaRen.Timex.SDKInternal.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace TallaRen.Timex.MelradexPlugin.MelradexUploader.ReaderIndication
{
    internal sealed class DeviceDataProviderSingleton
    {
        private const string ConfigName = "ReaderIndication.xml";

        /// <summary>
        /// The lazy wrapper is replaced in Stop, so Instance can hand out a new object after a full
        /// shutdown.
        /// </summary>
        private static volatile LazyInstance<DeviceDataProviderSingleton> _instance = new LazyInstance<DeviceDataProviderSingleton>(() => new DeviceDataProviderSingleton());

        private readonly CompositeDisposable disposable = new CompositeDisposable();
        private readonly object lockObject = new object();
        private readonly string configPath;
        private readonly string hashFile;
        /// <summary>
        /// All work on timexUnitOfWork, emps and needUpdateEmps runs on this single thread, so
        /// those fields are never touched by two threads at once.
        /// </summary>
        private readonly EventLoopScheduler scheduler;

        /// <summary>
        /// Counts Start calls not yet matched by Stop; cleanup runs only when it drops back to
        /// zero.
        /// </summary>
        private int countToDispose;
        private List<Employee> emps = new List<Employee>();
        /// <summary>
        /// Keyed by system id; the entry with key -1 is the fallback for ids that have no entry of
        /// their own. It stays null if the file was missing at construction.
        /// </summary>
        private Dictionary<int, List<Indication>> indicationsDict;
        /// <summary>
        /// Set by each change notification and cleared by GetEmps, so the employee list is rebuilt
        /// lazily at most once per batch of changes.
        /// </summary>
        private bool needUpdateEmps;
        private TimexUnitOfWork timexUnitOfWork;

        private DeviceDataProviderSingleton()
        {
            scheduler = new EventLoopScheduler();
            // The handlers below observe on the same scheduler, so reloads and reads of the unit
            // of work are serialized with GetEmps.
            scheduler.Wait(() =>
            {
                timexUnitOfWork = new TimexUnitOfWork();
                timexUnitOfWork.ControllerTimexTimeZones.Collection.Load();
                timexUnitOfWork.ControllerUrovniDostupa.Collection.Load();
                timexUnitOfWork.ControllerEmployees.Collection.Load();
                disposable.Add(ENotificationType.LogicalTimeZones.GetObserver().ObserveOn(scheduler).Subscribe(item =>
                {
                    timexUnitOfWork.ControllerTimexTimeZones.ReloadOrAdd(item.ToList());
                    needUpdateEmps = true;
                }, exception =>
                {
                    exception.Log();
                }));
                disposable.Add(ENotificationType.AccessLevels.GetObserver().ObserveOn(scheduler).Subscribe(item =>
                {
                    timexUnitOfWork.ControllerUrovniDostupa.ReloadOrAdd(item.ToList());
                    needUpdateEmps = true;
                }, exception =>
                {
                    exception.Log();
                }));
                disposable.Add(ENotificationType.Employees.GetObserver().ObserveOn(scheduler).Subscribe(item =>
                {
                    timexUnitOfWork.ControllerEmployees.ReloadOrAdd(item.ToList());
                    needUpdateEmps = true;
                }, exception =>
                {
                    exception.Log();
                }));
                // Starts as true so that the first GetEmps call builds the list.
                needUpdateEmps = true;
            });

            configPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ConfigName);

            // Without the file, hashFile stays null; if the file appears later,
            // GetReaderIndication sees a different hash and loads it then.
            if (!File.Exists(configPath))
            {
                return;
            }

            // The hash is taken before loading so that later edits to the file can be detected by
            // comparing hashes.
            hashFile = ComputeHash();
            LoadIndicationConfig();
        }

        internal static DeviceDataProviderSingleton Instance
        {
            get { return _instance.Instance; }
        }

        private void ReloadEmps(TimexUnitOfWork uow)
        {
            emps = uow.ControllerEmployees.Collection.Select(SDKClassessFactory.CreateEmployee).ToList();
        }

        internal List<Employee> GetEmps()
        {
            var copyEmps = new List<Employee>();

            scheduler.Wait(() =>
           {
               if (needUpdateEmps)
               {
                   ReloadEmps(timexUnitOfWork);
                   needUpdateEmps = false;
               }

               // A copy is returned so callers never share the list that ReloadEmps replaces on
               // the scheduler thread.
               copyEmps = emps.ToList();
           });

            return copyEmps;
        }

        /// <summary>
        ///     Загружает конфигурацию индикаторов ридера для систем доступа
        /// </summary>
        private void LoadIndicationConfig()
        {
            var serializer = new XmlSerializer(typeof(IndicationsCollection));
            IndicationsCollection indications;
            using (var reader = new StreamReader(configPath))
            {
                indications = (IndicationsCollection)serializer.Deserialize(reader);
            }

            if (indications == null)
            {
                return;
            }

            // Rejects the whole file if any entry lacks its indications, any indication lacks its
            // config, or any config lacks an indicator type.
            if (indications.Indications.Any(item => item.Indication == null || item.Indication.Any(ind => ind.Config == null || ind.Config.Any(config => config.IndicatorType == null))))
            {
                throw new NullReferenceException(string.Format("File {0} is not valid", ConfigName));
            }

            // ToDictionary throws if two entries share a SystemId.
            indicationsDict = indications.Indications.ToDictionary(key => key.SystemId, value => value.Indication.ToList());
        }

        /// <summary>
        ///     Хеширует файл конфигурации
        /// </summary>
        /// <returns>Данные хеша файла конфигурации</returns>
        private string ComputeHash()
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(configPath))
                {
                    // The hash bytes are turned into a string only so that they can be compared
                    // with hashFile.
                    return Encoding.Default.GetString(md5.ComputeHash(stream));
                }
            }
        }

        public List<Indication> GetReaderIndication(uint systemId)
        {
            if (!File.Exists(configPath))
            {
                return new List<Indication>();
            }

            // Re-reads the settings whenever the file's current content hashes differently from
            // the stored hash.
            if (ComputeHash() != hashFile)
            {
                LoadIndicationConfig();
            }

            // For systemId 7 with no entry for 7 but an entry for -1, the -1 list is returned;
            // with neither, an empty list.
            var system = (int)systemId;
            if (!indicationsDict.ContainsKey(system))
            {
                if (!indicationsDict.ContainsKey(-1))
                {
                    return new List<Indication>();
                }

                return indicationsDict[-1];
            }

            return indicationsDict[system];
        }

        public void Start()
        {
            lock (lockObject)
            {
                // Each user calls Start once; the lock keeps the count consistent with Stop.
                countToDispose++;
            }
        }

        public void Stop()
        {
            lock (lockObject)
            {
                countToDispose--;
                // Only the last Stop disposes the subscriptions, the scheduler and the unit of
                // work, then recreates the instance.
                if (countToDispose == 0)
                {
                    scheduler.Wait(() =>
                    {
                        disposable.Dispose();
                        scheduler.Dispose();
                        timexUnitOfWork.Dispose();
                        emps.Clear();
                        _instance.RecreateInstance();
                    });
                }
            }
        }
    }
}
