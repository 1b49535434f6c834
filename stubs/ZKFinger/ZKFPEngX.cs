// Stand-in for the ZKFinger fingerprint engine's ActiveX control (interop assembly ZKFPEngXControl). No COM or
// vendor matcher exists here: templates are compared byte by byte (base64 decoded when they are base64), and a
// cache database is a list of the templates registered in it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZKFPEngXControl
{
    /// <summary>
    /// The control's interface: the engine and its 1:N caches of registered templates.
    /// </summary>
    public interface IZKFPEngX
    {
        bool Active { get; }

        int InitEngine();

        int CreateFPCacheDB();

        int AddRegTemplateStrToFPCacheDB(int fpcHandle, int fpid, string template);

        /// <summary>
        /// The id of the registered template that best matches the given one, or -1 when none reaches the
        /// threshold; score gets the best score, processedFPNumber how many templates were compared.
        /// </summary>
        int IdentificationFromStrInFPCacheDB(int fpcHandle, string template, ref int score, ref int processedFPNumber);

        void FreeFPCacheDB(int fpcHandle);
    }

    /// <summary>
    /// The control's coclass.
    /// </summary>
    public class ZKFPEngX : IZKFPEngX
    {
        private readonly Dictionary<int, List<KeyValuePair<int, byte[]>>> caches = new Dictionary<int, List<KeyValuePair<int, byte[]>>>();
        private int lastHandle;

        public bool Active { get; private set; }

        /// <summary>
        /// The lowest score (0-100) that counts as a match.
        /// </summary>
        public int Threshold { get; set; } = 80;

        public int InitEngine()
        {
            Active = true;
            return 0;
        }

        public int CreateFPCacheDB()
        {
            caches.Add(++lastHandle, new List<KeyValuePair<int, byte[]>>());
            return lastHandle;
        }

        public int AddRegTemplateStrToFPCacheDB(int fpcHandle, int fpid, string template)
        {
            if (!Active || !caches.TryGetValue(fpcHandle, out var cache) || string.IsNullOrEmpty(template))
                return 0;
            cache.Add(new KeyValuePair<int, byte[]>(fpid, Decode(template)));
            return 1;
        }

        public int IdentificationFromStrInFPCacheDB(int fpcHandle, string template, ref int score, ref int processedFPNumber)
        {
            score = 0;
            processedFPNumber = 0;
            if (!Active || !caches.TryGetValue(fpcHandle, out var cache) || string.IsNullOrEmpty(template))
                return -1;
            var probe = Decode(template);
            var best = -1;
            foreach (var registered in cache)
            {
                processedFPNumber++;
                var current = Similarity(probe, registered.Value);
                if (current > score)
                {
                    score = current;
                    best = registered.Key;
                }
            }
            return score >= Threshold ? best : -1;
        }

        public void FreeFPCacheDB(int fpcHandle)
        {
            caches.Remove(fpcHandle);
        }

        private static byte[] Decode(string template)
        {
            try
            {
                return Convert.FromBase64String(template);
            }
            catch (FormatException)
            {
                return template.Select(item => (byte) item).ToArray();
            }
        }

        /// <summary>
        /// The share (0-100) of positions holding the same byte, over the longer template.
        /// </summary>
        private static int Similarity(byte[] first, byte[] second)
        {
            var length = Math.Max(first.Length, second.Length);
            if (length == 0)
                return 0;
            var same = first.Zip(second, (a, b) => a == b).Count(item => item);
            return same * 100 / length;
        }
    }
}
