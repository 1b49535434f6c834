using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Windows.Forms;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDKService.SDKClasses;

namespace TallaRen.Timex.GlobalLinksPlugin.Common
{
    internal static class GlobalLinksPluginHelper
    {
        /// <summary>
        /// The Oids of the notification, handed on the synchronization context of the caller (the UI thread of
        /// a settings screen).
        /// </summary>
        public static IObservable<IEnumerable<int>> GetObservableCurrentSyncContext(ENotificationType type)
        {
            return type.GetObserver().ObserveOn(SynchronizationContext.Current);
        }

        /// <summary>
        /// A settings form: each row a caption and its editor.
        /// </summary>
        public static TableLayoutPanel CreateLayout(params Tuple<string, Control>[] rows)
        {
            // A last empty row takes the room that is left.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = rows.Length + 1 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            rows.ForEach(row =>
            {
                layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                layout.Controls.Add(new Label { Text = row.Item1, AutoSize = true, Anchor = AnchorStyles.Left });
                layout.Controls.Add(row.Item2);
            });
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            return layout;
        }

        /// <summary>
        /// The Oids of any of the notifications.
        /// </summary>
        public static IObservable<IEnumerable<int>> GetAggregateObservable(this IEnumerable<ENotificationType> types)
        {
            return types.Select(type => type.GetObserver()).Merge();
        }
    }
}
