using System.Collections.Generic;
using Newtonsoft.Json;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction.ZKSoftwareTerminal
{
    /// <summary>
    /// What a terminal holds after the last upload, each part under the keys of its items. It is
    /// kept serialized in the terminal's latest transaction, so that the next upload sends only
    /// the differences.
    /// </summary>
    internal sealed class ZKDataTransaction
    {
        public Dictionary<string, UserInfo> Users { get; set; } = new Dictionary<string, UserInfo>();

        public Dictionary<string, UserRejim> Rejims { get; set; } = new Dictionary<string, UserRejim>();

        public Dictionary<string, PhotoData> Photos { get; set; } = new Dictionary<string, PhotoData>();

        public Dictionary<string, DataUploaderHelper.FingerPrint> FingersPrints { get; set; } = new Dictionary<string, DataUploaderHelper.FingerPrint>();

        public Dictionary<string, FaceTemplateData> FacesTemplates { get; set; } = new Dictionary<string, FaceTemplateData>();

        public Dictionary<string, VremennayaZona> VremennieZoni { get; set; } = new Dictionary<string, VremennayaZona>();

        public Dictionary<string, UserVremennieZoni> UsersVremennieZoni { get; set; } = new Dictionary<string, UserVremennieZoni>();

        public ZKDataTransaction Clone()
        {
            return JsonConvert.DeserializeObject<ZKDataTransaction>(JsonConvert.SerializeObject(this));
        }

        public sealed class UserInfo : User
        {
            public string CardNumber { get; set; }
        }

        /// <summary>
        /// The way a user identifies himself on the terminal (the verify style of his user info).
        /// </summary>
        public sealed class UserRejim : DataUploaderHelper.Item
        {
            public int Pin { get; set; }

            public int VerifyStyle { get; set; }

            public override string Key
            {
                get { return Pin.ToString(); }
            }
        }

        public sealed class PhotoData : DataUploaderHelper.Item
        {
            public int Pin { get; set; }

            public string Hash { get; set; }

            /// <summary>
            /// The picture as PNG file bytes.
            /// </summary>
            [JsonIgnore]
            public byte[] Photo { get; set; }

            public override string Key
            {
                get { return Pin.ToString(); }
            }
        }

        public sealed class FaceTemplateData : DataUploaderHelper.Item
        {
            public int Pin { get; set; }

            public string Hash { get; set; }

            [JsonIgnore]
            public string Template { get; set; }

            public override string Key
            {
                get { return Pin.ToString(); }
            }
        }

        /// <summary>
        /// The ids of the terminal's time zones a user may pass in.
        /// </summary>
        public sealed class UserVremennieZoni : DataUploaderHelper.Item
        {
            public int Pin { get; set; }

            public List<int> VremennieZoni { get; set; } = new List<int>();

            public override string Key
            {
                get { return Pin.ToString(); }
            }
        }
    }
}
