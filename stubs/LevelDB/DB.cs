// Stand-in for the LevelDB binding (namespace LevelDB: DB, Options). No LevelDB library is served here: a DB is a
// folder holding one file of its string keys and values, read when the DB is opened and written again on each Put,
// so a process started later sees what an earlier one stored. One process at a time opens a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LevelDB
{
    /// <summary>
    /// How a DB is opened.
    /// </summary>
    public class Options
    {
        /// <summary>
        /// Creates the folder when it does not exist; without it opening a missing DB fails.
        /// </summary>
        public bool CreateIfMissing { get; set; }
    }

    /// <summary>
    /// A key-value store of strings kept in a folder.
    /// </summary>
    public class DB : IDisposable
    {
        private const string DataFileName = "data";
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private readonly string dataFile;
        private bool disposed;

        public DB(string path, Options options)
        {
            if (!Directory.Exists(path))
            {
                if (options == null || !options.CreateIfMissing)
                    throw new IOException($"Invalid argument: {path}: does not exist (create_if_missing is false)");
                Directory.CreateDirectory(path);
            }

            this.dataFile = Path.Combine(path, DataFileName);
            if (!File.Exists(this.dataFile))
                return;
            using (var reader = new BinaryReader(File.OpenRead(this.dataFile), Encoding.UTF8))
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                    this.values[reader.ReadString()] = reader.ReadString();
        }

        /// <summary>
        /// The value stored under the key, or null when there is none.
        /// </summary>
        public string Get(string key)
        {
            this.CheckOpen();
            lock (this.values)
                return this.values.TryGetValue(key, out var value) ? value : null;
        }

        public void Put(string key, string value)
        {
            this.CheckOpen();
            lock (this.values)
            {
                this.values[key] = value;
                var temporary = this.dataFile + ".tmp";
                using (var writer = new BinaryWriter(File.Create(temporary), Encoding.UTF8))
                    foreach (var pair in this.values)
                    {
                        writer.Write(pair.Key);
                        writer.Write(pair.Value);
                    }
                if (File.Exists(this.dataFile))
                    File.Delete(this.dataFile);
                File.Move(temporary, this.dataFile);
            }
        }

        public void Dispose()
        {
            this.disposed = true;
        }

        private void CheckOpen()
        {
            if (this.disposed)
                throw new ObjectDisposedException(nameof(DB));
        }
    }
}
