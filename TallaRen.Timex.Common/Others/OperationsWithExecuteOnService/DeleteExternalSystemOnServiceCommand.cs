using System.Linq;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace TallaRen.Timex.Common.Others.OperationsWithExecuteOnService
{
    public static class DeleteExternalSystemOnServiceCommand
    {
        /// <summary>
        /// Deletes an external system object with all its children (stored with the unit of work's commit);
        /// unless keepPlugin, the system (plugin) whose root it is goes too.
        /// </summary>
        public static void DeleteExternalSystem(TimexUnitOfWork uow, int objectOid, bool keepPlugin)
        {
            var root = uow.GetObjectByKey<ExternalSystemObjectXPO>(objectOid);
            if (root == null)
            {
                return;
            }

            var plugin = uow.ControllerExternalSystemPlugin.Collection.FirstOrDefault(item => item.Root == root);
            Delete(root);
            if (!keepPlugin)
            {
                plugin?.Delete();
            }
        }

        private static void Delete(ExternalSystemObjectXPO item)
        {
            item.Children.ToList().ForEach(Delete);
            item.Delete();
        }
    }
}
