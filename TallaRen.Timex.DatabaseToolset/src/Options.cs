/*
 * Command-line options for the database toolset, extending the shared logon Options with two
 * flags. The constructor calls Parse, so a new instance already holds the parsed values.
 */
using CommandLine;
using TallaRen.Timex.Common.Logon;

namespace TallaRen.Timex.DatabaseToolset
{
    internal sealed class Options : TallaRen.Timex.Common.Logon.Options
    {
        public Options()
        {
            Parse();    
        }

        [Option("backupFromPatch")]
        public bool RunBackupFromPatch { get; set; }

        [Option("fixInvisibleProblems")]
        public bool FixInvisibleProblems { get; set; }
    }
}
