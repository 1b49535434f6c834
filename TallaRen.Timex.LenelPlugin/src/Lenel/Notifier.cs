/*
 * Builds the two SQL batches that the real-time import runs against the Lenel database. For each
 * DataType it keeps a change query over SQL Server change tracking and a plain SELECT that is used
 * to register query notifications. GetDataQuery joins every non-empty change query with UNION, so
 * one result set yields rows of type code, change version and id as text. GetNotificationQuery
 * joins the non-empty SELECT statements into one batch. The company field names decide the Company
 * queries and are bracket-escaped before use.
 */
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.LenelPlugin.Lenel
{
    internal sealed class Notifier
    {
        /// <summary>
        /// One QueryHolder per DataType. Both public methods skip any entry whose query comes out
        /// empty.
        /// </summary>
        private readonly Dictionary<DataType, QueryHolder> queryHolders;

        /// <summary>
        /// The lambdas capture settings, so the change queries read the company field names each
        /// time GetDataQuery runs. When CompanyRemoteFieldName is null or empty, both Company
        /// queries are empty, so companies are neither tracked nor watched.
        /// </summary>
        public Notifier(ElementSettings settings)
        {
            // Employee and TimeZone merge several change tables under one type, so a change to a
            // badge or a user-defined employee row is reported as an employee change; a badge's
            // employee is found through its row.
            queryHolders = new Dictionary<DataType, QueryHolder>
            {
                {
                    DataType.Employee, new QueryHolder
                    {
                        GetDataQuery = lastChangedVersion => string.Join($"{System.Environment.NewLine}UNION{System.Environment.NewLine}",
                            $"SELECT {(int) DataType.Employee}, SYS_CHANGE_VERSION, convert(varchar,ID) FROM CHANGETABLE (CHANGES [dbo].[EMP], {lastChangedVersion}) as change",
                            $"SELECT {(int) DataType.Employee}, SYS_CHANGE_VERSION, convert(varchar,ID) FROM CHANGETABLE (CHANGES [dbo].[UDFEMP], {lastChangedVersion}) as change",
                            $"SELECT {(int) DataType.Employee}, SYS_CHANGE_VERSION, convert(varchar, BADGE.EMPID) as ID FROM CHANGETABLE (CHANGES[dbo].[BADGE], {lastChangedVersion}) as change JOIN [dbo].[BADGE] on BADGE.BADGEKEY = change.BADGEKEY"),
                        NotificationQuery = string.Join(System.Environment.NewLine,
                            "SELECT [LASTNAME], [FIRSTNAME], [MIDNAME], [SSNO] FROM [dbo].[EMP];",
                            $"SELECT[BDATE], [TITLE], [DEPT], [DIVISION], [{EscapeIdentifier(settings.CompanyFieldName)}] FROM[dbo].[UDFEMP];",
                            "SELECT[ID], [EMPID], [ACTIVATE], [DEACTIVATE] FROM [dbo].[BADGE];"),
                    }
                },
                {
                    DataType.Department, new QueryHolder
                    {
                        GetDataQuery = lastChangedVersion => $"SELECT {(int) DataType.Department}, SYS_CHANGE_VERSION, convert(varchar,ID) FROM CHANGETABLE (CHANGES [dbo].[DEPT], {lastChangedVersion}) as change",
                        NotificationQuery = "SELECT [ID], [NAME] FROM [dbo].[DEPT];"
                    }
                },
                {
                    DataType.Division, new QueryHolder
                    {
                        GetDataQuery = lastChangedVersion => $"SELECT {(int) DataType.Division}, SYS_CHANGE_VERSION, convert(varchar,ID) FROM CHANGETABLE (CHANGES [dbo].[DIVISION], {lastChangedVersion}) as change",
                        NotificationQuery = "SELECT [ID], [NAME] FROM [dbo].[DIVISION];"
                    }
                },
                {
                    DataType.Post, new QueryHolder
                    {
                        GetDataQuery = lastChangedVersion => $"SELECT {(int) DataType.Post}, SYS_CHANGE_VERSION, convert(varchar,ID) FROM CHANGETABLE (CHANGES [dbo].[TITLE], {lastChangedVersion}) as change",
                        NotificationQuery = "SELECT [ID], [NAME] FROM [dbo].[TITLE];"
                    }
                },
                {
                    DataType.Company, new QueryHolder
                    {
                        GetDataQuery = lastChangedVersion => string.IsNullOrEmpty(settings.CompanyRemoteFieldName)
                            ? string.Empty
                            : $"SELECT {(int) DataType.Company}, SYS_CHANGE_VERSION, convert(varchar,ID) FROM CHANGETABLE (CHANGES [dbo].[{EscapeIdentifier(settings.CompanyFieldName)}], {lastChangedVersion}) as change",
                        NotificationQuery = string.IsNullOrEmpty(settings.CompanyRemoteFieldName)
                            ? string.Empty
                            : $"SELECT [ID], [{EscapeIdentifier(settings.CompanyRemoteFieldName)}] FROM [dbo].[{EscapeIdentifier(settings.CompanyFieldName)}];"
                    }
                },
                {
                    DataType.RegPoint, new QueryHolder
                    {
                        GetDataQuery = lastChangedVersion => $"SELECT {(int) DataType.RegPoint}, SYS_CHANGE_VERSION, convert(varchar,PANELID) + '_' + convert(varchar,READERID) FROM CHANGETABLE (CHANGES [dbo].[READER], {lastChangedVersion}) as change",
                        NotificationQuery = "SELECT [READERDESC], [READERID], [PANELID] FROM [dbo].[READER];"
                    }
                },
                {
                    DataType.TimeZone, new QueryHolder
                    {
                        GetDataQuery = lastChangedVersion => string.Join($"{System.Environment.NewLine}UNION{System.Environment.NewLine}",
                            $"SELECT {(int) DataType.TimeZone}, SYS_CHANGE_VERSION, convert(varchar,PANELID) FROM CHANGETABLE (CHANGES [dbo].[ACCESSPANE], {lastChangedVersion}) as change",
                            $"SELECT {(int) DataType.TimeZone}, SYS_CHANGE_VERSION, convert(varchar, WORLDTZID) FROM CHANGETABLE (CHANGES[dbo].[WORLDTZ], {lastChangedVersion}) as change"),
                        NotificationQuery = string.Join(System.Environment.NewLine,
                            "SELECT [NAME], [PANELID], [PANELTZ], [DAYLIGHTSAVE] FROM [dbo].[ACCESSPANE];",
                            "SELECT [WORLDTZID], [DISPLAYNAME], [GMTOFFSET], [WINDOWS_TZID] FROM [dbo].[WORLDTZ];"),
                    }
                },
                {
                    DataType.Image, new QueryHolder
                    {
                        GetDataQuery = lastChangedVersion => $"SELECT {(int) DataType.Image}, SYS_CHANGE_VERSION, convert(varchar,EMPID) FROM CHANGETABLE (CHANGES [dbo].[MMOBJS], {lastChangedVersion}) as change",
                        NotificationQuery = "SELECT [EMPID], [OBJECT], [TYPE], [LASTCHANGED], [ACCEPTANCETHRESHOLD] FROM [dbo].[MMOBJS];"
                    }
                },
                {
                    DataType.Event, new QueryHolder
                    {
                        GetDataQuery = lastChangedVersion => $"SELECT {(int) DataType.Event}, SYS_CHANGE_VERSION, convert(varchar,MACHINE) + '_' + convert(varchar,SERIALNUM) FROM CHANGETABLE (CHANGES [dbo].[EVENTS], {lastChangedVersion}) as change",
                        NotificationQuery = "SELECT [SERIALNUM] FROM [dbo].[EVENTS];"
                    }
                },
            };

        }

        /// <summary>
        /// Doubles each closing bracket so the name stays inside its [ ] delimiters; for example
        /// "Co]Name" becomes "Co]]Name". A null name passes through as null, which string
        /// interpolation writes as nothing.
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return name?.Replace("]", "]]");
        }

        /// <summary>
        /// Rows come out as DataType code, SYS_CHANGE_VERSION and id. CHANGETABLE(CHANGES t, v)
        /// lists changes made after version v, so passing the last stored version returns only
        /// newer changes, and UNION drops duplicate rows. Composite ids are joined with an
        /// underscore; for example panel 3 reader 7 gives "3_7".
        /// </summary>
        public string GetDataQuery(long lastChangedVersion)
        {
            return string.Join($"{System.Environment.NewLine}UNION{System.Environment.NewLine}", queryHolders.Select(item => item.Value.GetDataQuery(lastChangedVersion)).Where(item => !string.IsNullOrEmpty(item)));
        }

        /// <summary>
        /// Each statement ends in a semicolon and the statements are separated by newlines, giving
        /// one batch for the SqlDependency to watch. No version is used here.
        /// </summary>
        public string GetNotificationQuery()
        {
            return string.Join(System.Environment.NewLine, queryHolders.Select(item => item.Value.NotificationQuery).Where(item => !string.IsNullOrEmpty(item)));
        }
    }
}
