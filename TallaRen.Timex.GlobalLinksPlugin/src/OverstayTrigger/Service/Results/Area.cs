/*
 * Wraps an area persistent object for trigger results. Comment, Color and Name read and write the
 * wrapped object directly, so any change lands on it.
 */
using System.Drawing;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service.Results
{
	internal sealed class Area
	{
		private readonly OblastXPO area;

		public Area(OblastXPO area)
		{
			this.area = area;
		}

		public string Comment
		{
			get => this.area.Comment;
			set => this.area.Comment = value;
		}

		public Color Color
		{
			get => this.area.Cvet;
			set => this.area.Cvet = value;
		}

		public string Name
		{
			get => this.area.Name;
			set => this.area.Name = value;
		}

		/// <summary>
		/// Computed on each read by encoding the wrapped Oid.
		/// </summary>
		public string Oid => SharedStatic.Encode(this.area.Oid);
	}
}
