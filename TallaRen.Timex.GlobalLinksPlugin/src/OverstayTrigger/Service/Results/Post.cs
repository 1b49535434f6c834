/*
 * Wraps a post persistent object for trigger results, with Comment and Name read and written
 * through to it.
 */
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service.Results
{
	internal sealed class Post
	{
		private readonly PostXPO post;

		public Post(PostXPO post)
		{
			this.post = post;
		}

		/// <summary>
		/// Encoded from the wrapped Oid on each read.
		/// </summary>
		public string Oid => SharedStatic.Encode(this.post.Oid);

		public string Comment
		{
			get => this.post.Comment;
			set => this.post.Comment = value;
		}

		public string Name
		{
			get => this.post.Name;
			set => this.post.Name = value;
		}
	}
}
