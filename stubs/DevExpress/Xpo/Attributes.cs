// Stand-in for DevExpress XPO: the attributes that map persistent classes and their members.
using System;

namespace DevExpress.Xpo
{
    /// <summary>
    /// Marks a member as stored (a non-public one, or a read-only one); on a class it names the table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class PersistentAttribute : Attribute
    {
        public PersistentAttribute()
        {
        }

        public PersistentAttribute(string mapTo)
        {
            MapTo = mapTo;
        }

        public string MapTo { get; }
    }

    /// <summary>
    /// Keeps a public member out of the store.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class NonPersistentAttribute : Attribute
    {
    }

    /// <summary>
    /// Joins a reference and a collection (one-to-many) or two collections (many-to-many) under one name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class AssociationAttribute : Attribute
    {
        public AssociationAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// The referenced objects are owned: they are deleted with their owner, and removing them from an owned
    /// collection may delete them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class AggregatedAttribute : Attribute
    {
    }

    /// <summary>
    /// The value is read from the store only when it is first used. With a field name the value lives in that
    /// XPDelayedProperty field; without one, the property uses Get/SetDelayedPropertyValue.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DelayedAttribute : Attribute
    {
        public DelayedAttribute()
        {
        }

        public DelayedAttribute(bool updateModifiedOnly)
        {
            UpdateModifiedOnly = updateModifiedOnly;
        }

        public DelayedAttribute(string fieldName)
        {
            FieldName = fieldName;
        }

        public DelayedAttribute(string fieldName, string groupName)
        {
            FieldName = fieldName;
            GroupName = groupName;
        }

        public DelayedAttribute(string fieldName, string groupName, bool updateModifiedOnly)
            : this(fieldName, groupName)
        {
            UpdateModifiedOnly = updateModifiedOnly;
        }

        public string FieldName { get; }

        public string GroupName { get; }

        public bool UpdateModifiedOnly { get; }
    }

    /// <summary>
    /// Column size; the in-memory store keeps any length.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class SizeAttribute : Attribute
    {
        public const int Unlimited = -1;

        public SizeAttribute(int size)
        {
            Size = size;
        }

        public int Size { get; }
    }

    /// <summary>
    /// Column type of a SQL store; the in-memory store keeps the value as it is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class DbTypeAttribute : Attribute
    {
        public DbTypeAttribute(string dbColumnTypeName)
        {
            DbColumnTypeName = dbColumnTypeName;
        }

        public string DbColumnTypeName { get; }
    }

    /// <summary>
    /// Index of a SQL store; the in-memory store builds none.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class IndexedAttribute : Attribute
    {
        public IndexedAttribute(string additionalFields)
        {
            AdditionalFields = additionalFields;
        }

        public string AdditionalFields { get; }

        public bool Unique { get; set; }
    }

    /// <summary>
    /// The key member; with autoGenerate the store hands out the value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class KeyAttribute : Attribute
    {
        public KeyAttribute()
        {
        }

        public KeyAttribute(bool autoGenerate)
        {
            AutoGenerate = autoGenerate;
        }

        public bool AutoGenerate { get; }
    }

    /// <summary>
    /// Optimistic locking of a SQL store; the in-memory store lets the last commit win.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class OptimisticLockingAttribute : Attribute
    {
        public OptimisticLockingAttribute(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; }
    }

    /// <summary>
    /// Loading hint of a SQL store; the in-memory store loads references when their owner loads.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ExplicitLoadingAttribute : Attribute
    {
    }

    /// <summary>
    /// Names the ValueConverter that turns the member's value into what the store keeps.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ValueConverterAttribute : Attribute
    {
        public ValueConverterAttribute(Type converterType)
        {
            ConverterType = converterType;
        }

        public Type ConverterType { get; }
    }
}
