/*
 * Keeps Lenel's titles as PostXPO records, one per title id, in a dictionary built from the
 * database on first use. Import adds each new post to that dictionary, so a later Find sees it
 * without reading the database again. Reload drops the dictionary, so the next use rebuilds it.
 */
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.LenelPlugin.Lenel.Classes;
using TallaRen.Timex.Shared.XPO;
using DevExpress.Xpo;

namespace TallaRen.Timex.LenelPlugin.Lenel.Managers
{
    /// <summary>
    /// Lenel's titles as the posts of employees.
    /// </summary>
    internal sealed class PostsManager : CommonManager
    {
        /// <summary>
        /// Null until Posts is first read, and after Reload.
        /// </summary>
        private Dictionary<string, PostXPO> posts;

        public PostsManager(TimexUnitOfWork unitOfWork, LinqReader lenelReader, string systemId)
            : base(unitOfWork, lenelReader, systemId)
        {
        }

        protected override int CalcLenelObjectsCount() => LenelReader.GetTitlesCount();

        /// <summary>
        /// Reads the posts of this system again (after another program changed them).
        /// </summary>
        public void Reload()
        {
            posts = null;
        }

        public PostXPO Find(int id) => Posts.TryGetValue(id.ToString(), out var post) ? post : null;

        /// <summary>
        /// The titles with these ids (null: all).
        /// </summary>
        public IEnumerable<TitleL> GetPostsForUpdate(List<string> ids)
            => ids != null && !ids.Any() ? Enumerable.Empty<TitleL>() : LenelReader.GetTitles(ids);

        public void Import(IEnumerable<TitleL> titles)
        {
            foreach (var title in titles)
            {
                // A new post is put into the dictionary at once, so a title id repeated in the
                // batch updates the same post.
                var post = Find(title.ID) ?? (Posts[title.ID.ToString()] = new PostXPO(Uow) { ExternalSystemID = SystemId, IntegrationID = title.ID.ToString() });
                post.Name = title.Name;
            }

            Uow.CommitChangesWithConstraint();
        }

        /// <summary>
        /// Loads the posts and then keeps this system's posts. For duplicate IntegrationIDs the
        /// first post is kept.
        /// </summary>
        private Dictionary<string, PostXPO> Posts => posts ?? (posts = new XPCollection<PostXPO>(Uow)
            .Where(item => item.ExternalSystemID == SystemId)
            .GroupBy(item => item.IntegrationID)
            .ToDictionary(item => item.Key, item => item.First()));
    }
}
