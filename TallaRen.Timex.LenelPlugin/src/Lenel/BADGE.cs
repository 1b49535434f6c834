/*
 * Maps rows of the dbo.BADGE table to objects through LINQ to SQL attributes, with each property
 * reading and writing the private field named in its Storage setting.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace TallaRen.Timex.LenelPlugin.Lenel
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.BADGE")]
	public class BADGE
	{
		/// <summary>
		/// Backs the BigInt column, so it is a 64-bit long, while EMPID backs an Int column as a
		/// 32-bit int.
		/// </summary>
		private long _ID;
		
		private int _EMPID;
		
		/// <summary>
		/// A non-nullable DateTime, matching the NOT NULL column; a new instance holds
		/// DateTime.MinValue until set.
		/// </summary>
		private System.DateTime _ACTIVATE;
		
		private System.DateTime _DEACTIVATE;
		
		public BADGE()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="BigInt NOT NULL")]
		public long ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				// An equal value skips the assignment, and no change notification is raised in
				// either case.
				if ((this._ID != value))
				{
					this._ID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EMPID", DbType="Int NOT NULL")]
		public int EMPID
		{
			get
			{
				return this._EMPID;
			}
			set
			{
				if ((this._EMPID != value))
				{
					this._EMPID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ACTIVATE", DbType="DateTime NOT NULL")]
		public System.DateTime ACTIVATE
		{
			get
			{
				return this._ACTIVATE;
			}
			set
			{
				if ((this._ACTIVATE != value))
				{
					this._ACTIVATE = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DEACTIVATE", DbType="DateTime NOT NULL")]
		public System.DateTime DEACTIVATE
		{
			get
			{
				return this._DEACTIVATE;
			}
			set
			{
				if ((this._DEACTIVATE != value))
				{
					this._DEACTIVATE = value;
				}
			}
		}
	}
}
