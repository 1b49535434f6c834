/*
 * Wraps an employee persistent object as the employee part of an overstay trigger result. The
 * constructor builds the Post, Department, Company and AccessArea wrappers once from the related
 * objects, and leaves each one null when its source is missing. Later changes to the employee's
 * references are therefore not reflected in those wrappers. The scalar properties read and write
 * the wrapped object directly, so setting one changes that object.
 */
using System;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service.Results
{
	internal sealed class Employee
	{
		private readonly EmployerXPO employee;

		public Employee(EmployerXPO employee)
		{
			this.employee = employee;
				
			if (employee.Doljnost != null)
			{
				this.Post = new Post(employee.Doljnost);
			}

			if (employee.Otdel != null)
			{
				this.Department = new Department(employee.Otdel);
			}

			// Company is set only when both the department and the company exist and their Oids
			// compare unequal. When the company is the same as the department, Company stays null,
			// so consumers see the organisation only once, under Department.
			if (employee.Otdel != null && employee.Company != null && employee.Otdel.Oid != employee.Company.Oid)
			{
				this.Company = new Department(employee.Company);
			}
				
			if (employee.OblastDostupa != null)
			{
				this.AccessArea = new AccessArea(employee.OblastDostupa);
			}
		}

		
		/// <summary>
		/// The display name is looked up through DXDisplayName against EmployerXPO. The value is
		/// null when the employee had no access area at construction.
		/// </summary>
		[DXDisplayName(typeof(EmployerXPO), "Timex", "RabochayaOblast")]
		public AccessArea AccessArea { get; set; }

		/// <summary>
		/// Encoded from the wrapped Oid on every read.
		/// </summary>
		public string Oid => SharedStatic.Encode(this.employee.Oid);

		public Department Department { get; set; }

		/// <summary>
		/// Holds a Department wrapper around the company object. It is null when the company is
		/// absent, when there is no department, or when the company equals the department.
		/// </summary>
		public Department Company { get; set; }

		public string Address
		{
			get => this.employee.Address;
			set => this.employee.Address = value;
		}

		public bool IsGuard
		{
			get => this.employee.IsGuard;
			set => this.employee.IsGuard = value;
		}

		public string BirthdayPlace
		{
			get => this.employee.BirthdayPlace;
			set => this.employee.BirthdayPlace = value;
		}

		public DateTime? CardValidEndDate
		{
			get => this.employee.CardValidEndDate;
			set => this.employee.CardValidEndDate = value;
		}

		public DateTime? CardValidStartDate
		{
			get => this.employee.CardValidStartDate;
			set => this.employee.CardValidStartDate = value;
		}

		public string Comment
		{
			get => this.employee.Comment;
			set => this.employee.Comment = value;
		}

		public string CustomField1
		{
			get => this.employee.CustomField1;
			set => this.employee.CustomField1 = value;
		}

		public string CustomField2
		{
			get => this.employee.CustomField2;
			set => this.employee.CustomField2 = value;
		}

		public string CustomField3
		{
			get => this.employee.CustomField3;
			set => this.employee.CustomField3 = value;
		}

		public string CustomField4
		{
			get => this.employee.CustomField4;
			set => this.employee.CustomField4 = value;
		}

		public string CustomField5
		{
			get => this.employee.CustomField5;
			set => this.employee.CustomField5 = value;
		}

		public string CustomField6
		{
			get => this.employee.CustomField6;
			set => this.employee.CustomField6 = value;
		}

		/// <summary>
		/// Birthday, EmploymentDate and DismissalDate map to differently named members of the
		/// wrapped object, and each carries its own display-name key.
		/// </summary>
		[DXDisplayName(typeof(EmployerXPO), "Timex", "DenRojdeniya")]
		public DateTime? Birthday
		{
			get => this.employee.DenRojdeniya;
			set => this.employee.DenRojdeniya = value;
		}

		/// <summary>
		/// Get-only, unlike the other wrapper properties. It is null when the employee had no post.
		/// </summary>
		public Post Post { get; }

		public string Email
		{
			get => this.employee.Email;
			set => this.employee.Email = value;
		}

		/// <summary>
		/// Read-only pass-through, with no setter for the wrapped value.
		/// </summary>
		public string FIO => this.employee.FIO;

		public Gender Gender
		{
			get => this.employee.Gender;
			set => this.employee.Gender = value;
		}

		public string HomePhone
		{
			get => this.employee.HomePhone;
			set => this.employee.HomePhone = value;
		}

		public string IntegrationID
		{
			get => this.employee.IntegrationID;
			set => this.employee.IntegrationID = value;
		}

		public string LastName
		{
			get => this.employee.LastName;
			set => this.employee.LastName = value;
		}

		public string MidName
		{
			get => this.employee.MidName;
			set => this.employee.MidName = value;
		}

		public string MobilePhone
		{
			get => this.employee.MobilePhone;
			set => this.employee.MobilePhone = value;
		}

		public string Name
		{
			get => this.employee.Name;
			set => this.employee.Name = value;
		}

		public string Nationality
		{
			get => this.employee.Nationality;
			set => this.employee.Nationality = value;
		}

		public int Pin
		{
			get => this.employee.Pin;
			set => this.employee.Pin = value;
		}

		[DXDisplayName(typeof(EmployerXPO), "Timex", "Prinyat")]
		public DateTime? EmploymentDate
		{
			get => this.employee.PrinyatNaRabotu;
			set => this.employee.PrinyatNaRabotu = value;
		}

		public string TableNumber
		{
			get => this.employee.TableNumber;
			set => this.employee.TableNumber = value;
		}

		[DXDisplayName(typeof(EmployerXPO), "Timex", "Uvolen")]
		public DateTime? DismissalDate
		{
			get => this.employee.Uvolen;
			set => this.employee.Uvolen = value;
		}

		public string WorkPhone
		{
			get => this.employee.WorkPhone;
			set => this.employee.WorkPhone = value;
		}
	}
}
