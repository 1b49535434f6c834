// Stand-in for the Gurock SmartInspect logging library. No SmartInspect viewer or protocol exists here: a
// SmartInspect object reads the file protocol of its Connections string ("file(filename=..., append=...)"), and
// each Session writes its entries to that file as text lines. Other protocols and file options (rotation) are
// accepted and not acted on.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Gurock.SmartInspect
{
    /// <summary>
    /// Log levels; an entry is written when its level is at least the default level.
    /// </summary>
    public enum Level
    {
        Debug,
        Verbose,
        Message,
        Warning,
        Error,
        Fatal,
        Control
    }

    /// <summary>
    /// One application's logging: its sessions write to the file that Connections names.
    /// </summary>
    public class SmartInspect
    {
        private readonly object sync = new object();
        private string fileName;
        private bool append = true;

        public SmartInspect(string appName)
        {
            this.AppName = appName;
        }

        public string AppName { get; }

        public Level DefaultLevel { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Only the file protocol's filename and append options are used.
        /// </summary>
        public string Connections
        {
            get { return this.connections; }
            set
            {
                this.connections = value;
                var file = Regex.Match(value ?? string.Empty, @"file\((?<options>[^)]*)\)");
                this.fileName = Option(file, "filename");
                this.append = Option(file, "append") != "false";
            }
        }

        private string connections;

        public Session AddSession(string sessionName)
        {
            return new Session(this, sessionName);
        }

        internal void Write(Session session, Level level, string title, string text)
        {
            if (!this.Enabled || level < this.DefaultLevel || this.fileName == null)
            {
                return;
            }

            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{this.AppName}] {session.Name} {level}: {title}" +
                       (string.IsNullOrEmpty(text) ? string.Empty : Environment.NewLine + text) + Environment.NewLine;
            lock (this.sync)
            {
                var directory = Path.GetDirectoryName(this.fileName);
                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // Without append the first entry of this run starts the file anew.
                if (!this.append)
                {
                    File.WriteAllText(this.fileName, line);
                    this.append = true;
                }
                else
                {
                    File.AppendAllText(this.fileName, line);
                }
            }
        }

        private static string Option(Match protocol, string name)
        {
            var option = Regex.Match(protocol.Groups["options"].Value,
                $@"(^|,)\s*{name}\s*=\s*(""(?<value>[^""]*)""|(?<value>[^,]*))");
            return option.Success ? option.Groups["value"].Value.Trim() : null;
        }
    }

    /// <summary>
    /// A named source of log entries.
    /// </summary>
    public class Session
    {
        private readonly SmartInspect parent;

        internal Session(SmartInspect parent, string name)
        {
            this.parent = parent;
            this.Name = name;
        }

        public string Name { get; }

        public void LogMessage(string title, params object[] args)
        {
            this.parent.Write(this, Level.Message, args.Length == 0 ? title : string.Format(title, args), null);
        }

        public void LogWarning(string title, params object[] args)
        {
            this.parent.Write(this, Level.Warning, args.Length == 0 ? title : string.Format(title, args), null);
        }

        public void LogError(string title, params object[] args)
        {
            this.parent.Write(this, Level.Error, args.Length == 0 ? title : string.Format(title, args), null);
        }

        public void LogText(string title, string text)
        {
            this.parent.Write(this, Level.Debug, title, text);
        }

        public void LogObject(string title, object instance)
        {
            // Each public property on a line of its own, as name = value.
            var text = instance == null
                ? "<null>"
                : string.Join(Environment.NewLine, instance.GetType().GetProperties()
                    .Where(item => item.GetIndexParameters().Length == 0)
                    .Select(item => $"{item.Name} = {item.GetValue(instance)}"));
            this.parent.Write(this, Level.Debug, title, text);
        }

        public void LogException(Exception exception)
        {
            this.parent.Write(this, Level.Error, exception.Message, exception.ToString());
        }
    }
}
