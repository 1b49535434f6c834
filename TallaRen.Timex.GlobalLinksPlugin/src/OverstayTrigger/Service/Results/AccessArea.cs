/*
 * Wraps a working-area persistent object for trigger results, passing Comment and Name reads and
 * writes straight through to it, so setting them changes that object.
 */
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service.Results
{
	internal sealed class AccessArea
	{
		private readonly RabochayaOblastXPO area;

		public AccessArea(RabochayaOblastXPO oblast)
		{
			this.area = oblast;
		}

		/// <summary>
		/// Encoded from the wrapped Oid on every read, never cached.
		/// </summary>
		public string Oid => SharedStatic.Encode(this.area.Oid);

		public string Comment
		{
			get => this.area.Comment;
			set => this.area.Comment = value;
		}

		public string Name
		{
			get => this.area.Name;
			set => this.area.Name = value;
		}
	}
}
