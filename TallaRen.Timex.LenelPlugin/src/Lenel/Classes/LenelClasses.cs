using System;

namespace TallaRen.Timex.LenelPlugin.Lenel.Classes
{
    /// <summary>
    /// An event of the EVENTS table with its description; TYPE is "EVENTTYPE_EVENTID" (the keys of
    /// LinqReader.EventTypeIdents).
    /// </summary>
    internal sealed class EventL
    {
        public long CARDNUM { get; set; }
        public int DEVID { get; set; }
        public int EMPID { get; set; }
        public int SERIALNUM { get; set; }
        public short TIMEZONE { get; set; }
        public short MACHINE { get; set; }
        public DateTime EVENT_TIME_UTC { get; set; }
        public string DESCRIPTION { get; set; }
        public string TYPE { get; set; }
    }

    /// <summary>
    /// An employee (EMP with UDFEMP); the ids are 0 where the import leaves the link out.
    /// </summary>
    internal sealed class EmpL
    {
        public int ID { get; set; }
        public int DivID { get; set; }
        public int DeptID { get; set; }
        public int TitleID { get; set; }
        public int LocationID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MidName { get; set; }
        public string TableNumber { get; set; }
        public DateTime? DenRojdeniya { get; set; }
        public bool IsVisitor { get; set; }
    }

    /// <summary>
    /// A department and the division it is in, with the company of its employees.
    /// </summary>
    internal sealed class DeptL
    {
        public int DeptID { get; set; }
        public string DeptName { get; set; }
        public int DivID { get; set; }
        public string DivName { get; set; }
        public int Company { get; set; }
    }

    internal sealed class CompanyL
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    internal sealed class TitleL
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A reader of a panel: a registration point.
    /// </summary>
    internal sealed class DoorL
    {
        public short PanelID { get; set; }
        public short ReaderID { get; set; }
        public string Name { get; set; }
    }

    internal sealed class PhotoL
    {
        public int ID { get; set; }
        public byte[] Photo { get; set; }
    }

    /// <summary>
    /// An active badge (card) of an employee.
    /// </summary>
    internal sealed class BadgeL
    {
        public int EmpId { get; set; }
        public long CardNum { get; set; }
        public DateTime CardActivatedFrom { get; set; }
        public DateTime CardDeactivatedFrom { get; set; }
    }

    /// <summary>
    /// A column of a table: its name, its .NET type and whether it is (part of) the key.
    /// </summary>
    internal sealed class DataTableField
    {
        public DataTableField(string name, Type type, bool isKey)
        {
            Name = name;
            Type = type;
            IsKey = isKey;
        }

        public string Name { get; }
        public Type Type { get; }
        public bool IsKey { get; }
    }
}
