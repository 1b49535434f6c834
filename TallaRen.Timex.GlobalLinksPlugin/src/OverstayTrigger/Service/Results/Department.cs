/*
 * Wraps a department persistent object, which also serves as an employee's company. Comment and
 * Name pass straight through to the wrapped object.
 */
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service.Results
{
	internal class Department
	{
		private readonly DepartmentXPO department;

		public Department(DepartmentXPO department)
		{
			this.department = department;
		}

		/// <summary>
		/// Re-encoded from the wrapped Oid on every read.
		/// </summary>
		public string Oid => SharedStatic.Encode(this.department.Oid);

		public string Comment
		{
			get => this.department.Comment;
			set => this.department.Comment = value;
		}

		public string Name
		{
			get => this.department.Name;
			set => this.department.Name = value;
		}
	}
}
