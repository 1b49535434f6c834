/*
 * Shared helpers for the plugin. It holds a fixed map from plugin operation types to stored
 * operation types, and finds operation source attributes by reflection over the assembly that
 * defines IOperationFilter. It also lazily loads result-data descriptions from a JSON resource and
 * provides two tree extensions. IterateTree walks a forest breadth-first and yields a value
 * accumulated along each root-to-node path. FilterUnnecessaryBrunches keeps only the nodes that
 * match a criterion or have a matching descendant.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.Common {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reactive.Concurrency;
	using TallaRen.ArmoGet.ArmoLib.LinqEx;
	using TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Filters;
	using TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations;
	using TallaRen.Timex.SDK.GlobalLink.UI;
	using TallaRen.Timex.SDKService.SDKClasses;
	using TallaRen.Timex.Shared.XPO.Operation;
	using TallaRen.Timex.Shared.XPO.Source;
	using DevExpress.Xpo;
	using Newtonsoft.Json;
	using EOperationType = TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.EOperationType;
	using AOperationDictionary = System.Collections.Generic.Dictionary<ExternalSystemOperations.ServiceOperations.EOperationType, Shared.XPO.Operation.OperationTypeXPO.ETypes>;

	internal static class Static {
		/// <summary>
		/// An unmapped value throws ArgumentException rather than KeyNotFoundException.
		/// </summary>
		internal static OperationTypeXPO.ETypes ToOperationType(this EOperationType pluginPluginOperationType) {
			if (!OperationsAccordanceDictionary.ContainsKey(pluginPluginOperationType)) {
				throw new ArgumentException();
			}
			return OperationsAccordanceDictionary[pluginPluginOperationType];
		}

		/// <summary>
		/// Each entry pairs enum members of the same name. A new plugin operation type must be
		/// added here, or ToOperationType rejects it.
		/// </summary>
		private static readonly AOperationDictionary OperationsAccordanceDictionary = new AOperationDictionary {
			{ EOperationType.OperationArmInMode0, OperationTypeXPO.ETypes.OperationArmInMode0 },
			{ EOperationType.OperationArmInMode1, OperationTypeXPO.ETypes.OperationArmInMode1 },
			{ EOperationType.OperationArmInMode2, OperationTypeXPO.ETypes.OperationArmInMode2 },
			{ EOperationType.OperationArmInMode3, OperationTypeXPO.ETypes.OperationArmInMode3 },
			{ EOperationType.OperationDisarm, OperationTypeXPO.ETypes.OperationDisarm },
			{ EOperationType.OperationClearAlarm, OperationTypeXPO.ETypes.OperationClearAlarm },
			{ EOperationType.OperationBypass, OperationTypeXPO.ETypes.OperationBypass },
			{ EOperationType.OperationUnBypass, OperationTypeXPO.ETypes.OperationUnBypass },
			{ EOperationType.OperationCollectEvents, OperationTypeXPO.ETypes.OperationCollectEvents },
			{ EOperationType.OperationTurnOnOutput, OperationTypeXPO.ETypes.OperationTurnOnOutput },
			{ EOperationType.OperationTurnOffOutput, OperationTypeXPO.ETypes.OperationTurnOffOutput },
			{ EOperationType.OperationSyncTime, OperationTypeXPO.ETypes.OperationSyncTime },
			{ EOperationType.OperationRecord, OperationTypeXPO.ETypes.OperationRecord },
			{ EOperationType.OperationStopRecord, OperationTypeXPO.ETypes.OperationStopRecord },
			{ EOperationType.OperationRecordInTimeLapse, OperationTypeXPO.ETypes.OperationRecordInTimeLapse },
			{ EOperationType.OperationImportData, OperationTypeXPO.ETypes.OperationImportData },
			{ EOperationType.OperationImpulse, OperationTypeXPO.ETypes.OperationImpulse },
			{ EOperationType.OperationOpenDoor, OperationTypeXPO.ETypes.OperationOpenDoor },
			{ EOperationType.OperationCloseDoor, OperationTypeXPO.ETypes.OperationCloseDoor },
			{ EOperationType.OperationUnblockDoor, OperationTypeXPO.ETypes.OperationUnblockDoor },
			{ EOperationType.OperationBlockDoor, OperationTypeXPO.ETypes.OperationBlockDoor },
			{ EOperationType.OperationEraseAllData, OperationTypeXPO.ETypes.OperationEraseAllData },
			{ EOperationType.OperationReboot, OperationTypeXPO.ETypes.OperationReboot },
			{ EOperationType.OperationReconfigure, OperationTypeXPO.ETypes.OperationReconfigure },
			{ EOperationType.OperationSynchronizeConfiguration, OperationTypeXPO.ETypes.OperationSynchronizeConfiguration },
			{ EOperationType.OperationActivate, OperationTypeXPO.ETypes.OperationActivate },
			{ EOperationType.OperationDeactivate, OperationTypeXPO.ETypes.OperationDeactivate }
		};

		/// <summary>
		/// Checks every type in the assembly that declares IOperationFilter and keeps the non-null
		/// OperationSourceAttribute results. The reflection scan is repeated on every call.
		/// </summary>
		private static IEnumerable<OperationSourceAttribute> GetOperationSourceAttributes() {
			return typeof(IOperationFilter).Assembly.GetTypes()
								.Select(item => item.GetAttribute<OperationSourceAttribute>()).Where(item => item != null).ToList();
		}

		/// <summary>
		/// One notification type per discovered attribute; duplicates are not removed.
		/// </summary>
		public static ENotificationType[] GetSourcesObservingTypes() {
			return GetOperationSourceAttributes().Select(item => item.ObservingType).ToArray();
		}

		/// <summary>
		/// Combines one IsInstanceOfType criterion per discovered class name with OR, so the
		/// collection holds SourceXPO objects of any of those classes.
		/// </summary>
		public static XPCollection<SourceXPO> GetSourcesCollection(TallaRen.Timex.Common.Others.TimexUnitOfWork uow) {
			return new XPCollection<SourceXPO>(uow,
				DevExpress.Data.Filtering.CriteriaOperator.Or(GetOperationSourceAttributes()
					.Select(item => DevExpress.Data.Filtering.CriteriaOperator.Parse("IsInstanceOfType(This, ?)", item.ClassFullName)))
					);
		}

		/// <summary>
		/// Parsing waits until Value is first read. The resource maps names to dotted keys. Each
		/// dot-separated part is translated with ResManager.GetString and the parts are joined with
		/// "-&gt;", so "A.B" becomes GetString("A") + "-&gt;" + GetString("B").
		/// </summary>
		public static Lazy<List<ResultDataItemDescription>> CreateLazyDescriptions(byte[] dataResource) {
			return new Lazy<List<ResultDataItemDescription>>(() => {
				using (var stream = new System.IO.MemoryStream(dataResource))
				using (var reader = new System.IO.StreamReader(stream)) {
					return ((Dictionary<string, string>)JsonSerializer.Create().Deserialize(reader, typeof(Dictionary<string, string>))).Select(item => new ResultDataItemDescription {
						Name = item.Key,
						Description = String.Join("->", item.Value.Split('.').Select(TallaRen.Timex.Shared.CommonClasses.ResManager.GetString))
					}).ToList();
				}
			});
		}

		/// <summary>
		/// Each node's result is treeValueSelector(node, parentResult), with default(TResult)
		/// passed for roots. For example, with (n, p) =&gt; p + n over strings, root "a" with child
		/// "b" yields "a" and then "ab". Results are yielded, not nodes. Because this is an
		/// iterator, the null checks run only when enumeration starts.
		/// </summary>
		public static IEnumerable<TResult> IterateTree<TSource, TResult>(this IEnumerable<TSource> roots,
																		Func<TSource, IEnumerable<TSource>> selector, Func<TSource, TResult, TResult> treeValueSelector) {
			if (roots == null) {
				throw new ArgumentNullException("roots");
			}
			if (selector == null) {
				throw new ArgumentNullException("selector");
			}
			if (treeValueSelector == null) {
				throw new ArgumentNullException("treeValueSelector");
			}
			var queue = new Queue<IEnumerable<Tuple<TSource, TResult>>>();
			queue.Enqueue(roots.Select(item => Tuple.Create(item, treeValueSelector(item, default(TResult)))));
			while (queue.Count > 0) {
				var node = queue.Dequeue();
				foreach (var nodeItem in node) {
					// Children are fetched once, before the current node's result is yielded.
					var childs = selector(nodeItem.Item1).ToList();
					queue.Enqueue(childs.Select(item => Tuple.Create(item, treeValueSelector(item, nodeItem.Item2))));
					yield return nodeItem.Item2;
				}
			}
		}

		/// <summary>
		/// Returns the nodes, in the order Expand produces them, whose own criterion holds or that
		/// have a descendant whose criterion holds. ToList forces the whole expansion before
		/// filtering. A descendant marks its ancestors only when it is created, so filtering lazily
		/// would read a parent's flag too early.
		/// </summary>
		public static IEnumerable<TSource> FilterUnnecessaryBrunches<TSource>(this IEnumerable<TSource> roots,
																		Func<TSource, IEnumerable<TSource>> selector, Func<TSource, bool> criteria) {

			if (selector == null) {
				throw new ArgumentNullException("selector");
			}
			if (criteria == null) {
				throw new ArgumentNullException("criteria");
			}
			return roots.Select(item => new Seed<TSource>(item) { IsNecessary = criteria(item) })
						.Expand(item => selector(item.Node).Select(child => new Seed<TSource>(child, item) { IsNecessary = criteria(child) }))
						.ToList()
						.Where(item => item.IsNecessary).Select(item => item.Node);
		}

		/// <summary>
		/// Wraps a node together with its parent seed so that necessity can be passed upward.
		/// </summary>
		private sealed class Seed<TSource> {
			public readonly TSource Node;
			private readonly Seed<TSource> parent;
			private bool isNecessary;
			public Seed(TSource node) {
				Node = node;
			}

			public Seed(TSource node, Seed<TSource> parent)
				: this(node) {

				this.parent = parent;
			}

			public bool IsNecessary {
				get { return isNecessary; }
				// Setting true marks every ancestor up the chain; setting false changes only this
				// seed and never clears ancestors. Example: in a-b-c where only c matches, c marks
				// b and a, so all three are kept.
				set {
					isNecessary = value;
					if (isNecessary && parent != null) {
						parent.IsNecessary = isNecessary;
					}
				}
			}
		}
	}
}
