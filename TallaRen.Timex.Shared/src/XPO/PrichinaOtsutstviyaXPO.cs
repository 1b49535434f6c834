/*
 * Defines a persistent absence reason that XPO stores through its property setters, together with
 * a static routine that fills a session with a fixed catalogue of such reasons. Each setter passes
 * through SetPropertyValue, which records the change on the session's object so the next commit
 * writes it, and nothing is saved until the caller commits. Property labels come from resource
 * lookups by DXDisplayName, while the seeded names and letter codes are literal strings. The
 * nested enum carries how an absence counts toward time, and an older reference property to
 * StatusVremeniXPO sits beside it.
 */
using System;
using System.Drawing;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.Convertors;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// Persistent absence reason with a letter code, a numeric code, a display colour and a rule
    /// for how the absence is counted. CreatePrichini seeds the default list.
    /// </summary>
    [Obsolete]
    public sealed class PrichinaOtsutstviyaXPO : XPObject
    {
        /// <summary>
        /// The session passed here owns the object. It is tracked, then committed or dropped
        /// through that session, which is how the objects built in CreatePrichini end up in the
        /// caller's unit of work.
        /// </summary>
        public PrichinaOtsutstviyaXPO(Session session) : base(session) { }

        private string name;

        /// <summary>
        /// The first argument picks the type whose resource scope is searched, and the last is the
        /// key for the shown label, so Name is looked up under Nazvanie.
        /// </summary>
        [DXDisplayName(typeof(PrichinaOtsutstviyaXPO), "Timex", "Nazvanie")]
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                // The string must match the property name, since it is what change notifications
                // report. Renaming the property without updating this literal leaves them pointing
                // at the old name, and the same holds for every setter below.
                SetPropertyValue("Name", ref name, value);
            }
        }

        string bukvenniyKod;

        [DXDisplayName(typeof(PrichinaOtsutstviyaXPO), "Timex", "CodeBukvenniy")]
        public string BukvenniyKod
        {
            get
            {
                return bukvenniyKod;
            }
            set
            {
                SetPropertyValue("BukvenniyKod", ref bukvenniyKod, value);
            }
        }

        /// <summary>
        /// This is a reference to another persistent object, stored as a link to its row.
        /// CreatePrichini never sets it, so every seeded reason leaves it null and carries its
        /// counting rule only in ZaschitivatOtsutstvieKak.
        /// </summary>
        StatusVremeniXPO zaschitivatKak;

        [DXDisplayName(typeof(PrichinaOtsutstviyaXPO), "Timex", "ZaschitivatKak")]
        [Obsolete]
        public StatusVremeniXPO ZaschitivatKak
        {
            get
            {
                return zaschitivatKak;
            }
            set
            {
                SetPropertyValue("ZaschitivatKak", ref zaschitivatKak, value);
            }
        }

        /// <summary>
        /// This starts as Rabochee, the enum's zero value, so a reason created without setting this
        /// property counts as working time, the same as the business-trip entry.
        /// </summary>
        ZaschitivatKakEnum zaschitivatOtsutstvieKak;

        /// <summary>
        /// The display name is resolved through SmenaXPO's resource scope, not this class, so the
        /// label text comes from the shift entity's entries.
        /// </summary>
        [DXDisplayName(typeof(SmenaXPO), "Timex", "ZaschitivatKak")]
        public ZaschitivatKakEnum ZaschitivatOtsutstvieKak
        {
            get
            {
                return zaschitivatOtsutstvieKak;
            }
            set
            {
                SetPropertyValue("ZaschitivatOtsutstvieKak", ref zaschitivatOtsutstvieKak, value);
            }
        }

        string comment;

        /// <summary>
        /// NTEXT maps the comment to an unbounded text column instead of a size-limited string
        /// column, so long notes fit in it.
        /// </summary>
        [DXDisplayName(typeof(PrichinaOtsutstviyaXPO), "Timex", "Comment")]
        [DbType("NTEXT")]
        public string Comment
        {
            get
            {
                return comment;
            }

            set
            {
                SetPropertyValue("Comment", ref comment, value);
            }
        }

        /// <summary>
        /// This defaults to 0 when unset. Nothing in this class checks that numeric or letter codes
        /// are unique across rows.
        /// </summary>
        int cifrovoyKod;

        [DXDisplayName(typeof(PrichinaOtsutstviyaXPO), "Timex", "Code")]
        public int CifrovoyKod
        {
            get
            {
                return cifrovoyKod;
            }

            set
            {
                SetPropertyValue("CifrovoyKod", ref cifrovoyKod, value);
            }
        }

        Color cvet;

        /// <summary>
        /// The converter maps the Color to and from its column value on save and load, so
        /// ColorValueConverter, not this class, decides the stored form.
        /// </summary>
        [DXDisplayName(typeof(PrichinaOtsutstviyaXPO), "Timex", "Color")]
        [ValueConverter(typeof(ColorValueConverter))]
        public Color Cvet
        {
            get
            {
                return cvet;
            }
            set
            {
                SetPropertyValue("Cvet", ref cvet, value);
            }
        }

        public override string ToString()
        {
            // A null name gives an empty string, so lists and combo boxes never show a null.
            return name ?? string.Empty;
        }

        /// <summary>
        /// Creates the default absence reasons in the session but does not commit and does not
        /// check for existing rows. Calling it twice on the same database after committing leaves
        /// duplicate codes. The caller owns the commit.
        /// </summary>
        public static void CreatePrichini(Session session)
        {
            // Each constructor call registers a new object with the given session. The locals only
            // serve as handles for setting properties, and the session keeps the objects after the
            // method returns.
            var privichinaRabochee = new PrichinaOtsutstviyaXPO(session);
            // Numeric and letter codes go in pairs. The trailing comments repeat the numeric code
            // so each pair can be checked at a glance. Gaps in the numbering (11–13, 17, 23, 27,
            // 30, 33) are left unassigned here.
            privichinaRabochee.CifrovoyKod = 10;
            privichinaRabochee.BukvenniyKod = "К"; //10
            // Business trips are the only seeded reason counted as working time. Every other
            // reason is an absence of some kind.
            privichinaRabochee.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Rabochee;
            // Names are literal Russian text rather than resource lookups, so the seeded rows keep
            // this wording whatever language the labels are shown in.
            privichinaRabochee.Name = "Служебная командировка";
            // Blue sets the working-time reason apart, and every absence below uses RosyBrown.
            // Colour therefore separates Rabochee from the rest, but it does not separate Progul
            // from Vixodnoy.
            privichinaRabochee.Cvet = Color.Blue;

            var privichinaVixodnoy = new PrichinaOtsutstviyaXPO(session);
            privichinaVixodnoy.CifrovoyKod = 14;
            privichinaVixodnoy.BukvenniyKod = "ОТ"; //14
            privichinaVixodnoy.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaVixodnoy.Name = "Ежегодный основной оплачиваемый отпуск";
            privichinaVixodnoy.Cvet = Color.RosyBrown;

            var privichinaVixodnoyOD = new PrichinaOtsutstviyaXPO(session);
            privichinaVixodnoyOD.CifrovoyKod = 15;
            privichinaVixodnoyOD.BukvenniyKod = "ОД";//15
            privichinaVixodnoyOD.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaVixodnoyOD.Name = "Ежегодный дополнительный оплачиваемый отпуск";
            privichinaVixodnoyOD.Cvet = Color.RosyBrown;

            var privichinaVixodnoyU = new PrichinaOtsutstviyaXPO(session);
            privichinaVixodnoyU.CifrovoyKod = 16;
            privichinaVixodnoyU.BukvenniyKod = "У";	//16
            privichinaVixodnoyU.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaVixodnoyU.Name = "Отпуск в связи с обучением с сохранением з/п";
            privichinaVixodnoyU.Cvet = Color.RosyBrown;

            var privichinaVixodnoyUD = new PrichinaOtsutstviyaXPO(session);
            privichinaVixodnoyUD.CifrovoyKod = 18;
            privichinaVixodnoyUD.BukvenniyKod = "УД";	//18
            privichinaVixodnoyUD.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaVixodnoyUD.Name = "Дополнительный отпуск в связи с обучением без сохранения заработной платы";
            privichinaVixodnoyUD.Cvet = Color.RosyBrown;

            var privichinaVixodnoyR = new PrichinaOtsutstviyaXPO(session);
            privichinaVixodnoyR.CifrovoyKod = 19;
            privichinaVixodnoyR.BukvenniyKod = "Р";	//19
            privichinaVixodnoyR.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaVixodnoyR.Name = "Отпуск по беременности и родам";
            privichinaVixodnoyR.Cvet = Color.RosyBrown;

            var privichinaVixodnoyOCH = new PrichinaOtsutstviyaXPO(session);
            privichinaVixodnoyOCH.CifrovoyKod = 20;
            privichinaVixodnoyOCH.BukvenniyKod = "ОЧ";	//20
            privichinaVixodnoyOCH.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaVixodnoyOCH.Name = "Частично оплачиваемый отпуск, предоставляемый по уходу за ребенком";
            privichinaVixodnoyOCH.Cvet = Color.RosyBrown;

            var privichinaVixodnoyOJ = new PrichinaOtsutstviyaXPO(session);
            privichinaVixodnoyOJ.CifrovoyKod = 21;
            privichinaVixodnoyOJ.BukvenniyKod = "ОЖ";	//21
            privichinaVixodnoyOJ.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaVixodnoyOJ.Name = "Отпуск без сохранения заработной платы, предоставляемый работнику по уходу за ребенком";
            privichinaVixodnoyOJ.Cvet = Color.RosyBrown;

            var privichinaVixodnoyDO = new PrichinaOtsutstviyaXPO(session);
            privichinaVixodnoyDO.CifrovoyKod = 22;
            privichinaVixodnoyDO.BukvenniyKod = "ДО";	//22
            privichinaVixodnoyDO.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaVixodnoyDO.Name = "Отпуск без сохранения заработной платы, предоставленный работнику по разрешению работодателя";
            privichinaVixodnoyDO.Cvet = Color.RosyBrown;

            var privichinaVixodnoyOZ = new PrichinaOtsutstviyaXPO(session);
            privichinaVixodnoyOZ.CifrovoyKod = 24;
            privichinaVixodnoyOZ.BukvenniyKod = "ОЗ";	//24
            privichinaVixodnoyOZ.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaVixodnoyOZ.Name = "Отпуск без сохранения заработной платы в случаях, предусмотренных законодательством";
            privichinaVixodnoyOZ.Cvet = Color.RosyBrown;

            var privichinaVixodnoyB = new PrichinaOtsutstviyaXPO(session);
            privichinaVixodnoyB.CifrovoyKod = 25;
            privichinaVixodnoyB.BukvenniyKod = "Б";	//25
            privichinaVixodnoyB.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaVixodnoyB.Name = "Временная нетрудоспособность";
            privichinaVixodnoyB.Cvet = Color.RosyBrown;

            var privichinaT = new PrichinaOtsutstviyaXPO(session);
            privichinaT.CifrovoyKod = 26;
            privichinaT.BukvenniyKod = "Т";	//26
            // Unpaid incapacity counts the same way as the paid incapacity under code 25, so the
            // paid or unpaid difference lives only in the name and the codes.
            privichinaT.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaT.Name = "Неоплачиваемая нетрудоспособность";
            privichinaT.Cvet = Color.RosyBrown;

            var privichinaVP = new PrichinaOtsutstviyaXPO(session);
            privichinaVP.CifrovoyKod = 28;
            privichinaVP.BukvenniyKod = "ВП";	//28
            privichinaVP.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            // Idle time not caused by the worker still counts as Vixodnoy, not as working time.
            privichinaVP.Name = "Простои не по вине работника";
            privichinaVP.Cvet = Color.RosyBrown;

            var privichinaG = new PrichinaOtsutstviyaXPO(session);
            privichinaG.CifrovoyKod = 29;
            privichinaG.BukvenniyKod = "Г";	//29
            privichinaG.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaG.Name = "Целодневные невыходы с сохранением заработной платы";
            privichinaG.Cvet = Color.RosyBrown;

            var privichinaProgul = new PrichinaOtsutstviyaXPO(session);
            privichinaProgul.CifrovoyKod = 31;
            privichinaProgul.BukvenniyKod = "ПР";	//31
            // Truancy is the only seeded reason counted as Progul. Every other absence is counted
            // as Vixodnoy.
            privichinaProgul.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Progul;
            privichinaProgul.Name = "Прогулы";
            privichinaProgul.Cvet = Color.RosyBrown;

            var privichinaNeotrabotannieCasi = new PrichinaOtsutstviyaXPO(session);
            privichinaNeotrabotannieCasi.CifrovoyKod = 32;
            privichinaNeotrabotannieCasi.BukvenniyKod = "НС";	//32
            privichinaNeotrabotannieCasi.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaNeotrabotannieCasi.Name = "Неотработанные часы в связи с работой в режиме неполного рабочего времени по инициативе работодателя";
            privichinaNeotrabotannieCasi.Cvet = Color.RosyBrown;

            // This is the last of the seventeen reasons the method creates, and all of them stay
            // pending in the session until the caller commits.
            var privichinaZabastovka = new PrichinaOtsutstviyaXPO(session);
            privichinaZabastovka.CifrovoyKod = 34;
            privichinaZabastovka.BukvenniyKod = "ЗБ";	//34
            privichinaZabastovka.ZaschitivatOtsutstvieKak = ZaschitivatKakEnum.Vixodnoy;
            privichinaZabastovka.Name = "Забастовка";
            privichinaZabastovka.Cvet = Color.RosyBrown;
        }

        #region enum

        /// <summary>
        /// Values are stored by their position (0, 1, 2). Reordering or inserting members changes
        /// the meaning of rows already saved.
        /// </summary>
        public enum ZaschitivatKakEnum
        {
            /// <summary>
            /// Rabochee is 0, Progul is 1 and Vixodnoy is 2, so a stored 1 reads back as Progul,
            /// the rule seeded for code 31 above.
            /// </summary>
            Rabochee,
            Progul,
            Vixodnoy
        }

        #endregion enum
    }
}
