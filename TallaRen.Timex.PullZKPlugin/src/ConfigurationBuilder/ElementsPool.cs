/*
 * Tracks, for each element type, which device numbers a configuration tree has not yet used. Each
 * type's list starts as 1 up to that type's device limit. Numbers found in the tree are struck
 * out. Requests get the lowest free number, and removed elements give their numbers back. Types
 * with no list fall outside the pool.
 */
using System.Collections.Generic;
using System.Linq;

using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.SDK.ExternalSystem;

namespace TallaRen.Timex.PullZKPlugin.ConfigurationBuilder
{
    /// <summary>
    /// Пул не используемых элементов
    /// </summary>
    internal sealed class ElementsPool
    {
        Dictionary<EType, List<int>> unusedNumbers;

        public readonly IDeviceInfo DeviceInfo;

        public ElementsPool(PullZKComposite composite, IDeviceInfo deviceInfo)
        {
            DeviceInfo = deviceInfo;
            UpdatePool(composite);
        }

        public void UpdatePool(PullZKComposite composite)
        {
            unusedNumbers = new Dictionary<EType, List<int>>
            {
                {EType.AccessPoint, Enumerable.Range(1, DeviceInfo.FPunktovDostupa).Select(item=>item).ToList()},
                {EType.Reader, Enumerable.Range(1, DeviceInfo.FMaxReaders).Select(item=>item).ToList()},
                {EType.ExitButton, Enumerable.Range(1, DeviceInfo.FMaxExitButtons).Select(item=>item).ToList()},
                {EType.DoorSensor, Enumerable.Range(1, DeviceInfo.FMaxDoorSensors).Select(item=>item).ToList()},
                {EType.Input, Enumerable.Range(1, DeviceInfo.FDopVhodov).Select(item=>item).ToList()},
                {EType.Output, Enumerable.Range(1, DeviceInfo.FDopVihodov).Select(item=>item).ToList()},
                {EType.RegistrationPoint, Enumerable.Range(1, DeviceInfo.FTochekRegistracii).Select(item=>item).ToList()}
            };

            // Visits the root and all its descendants. A number outside the type's range is simply
            // not found, so it changes nothing.
            composite.Return()
                .Expand(item => item.Children.Cast<PullZKComposite>())
                .Where(item => unusedNumbers.ContainsKey(item.Type))
                .ForEach(item => unusedNumbers[item.Type].Remove(item.ElementNumber));
        }

        public int GetNumber(EType type)
        {
            // Types without a list, such as Lock, get 0.
            if (!unusedNumbers.ContainsKey(type))
                return 0;

            // Sorts the list in place so that First is the lowest free number. For example, a free
            // list of {3,1,2} yields 1 and leaves {2,3}. An empty list makes First throw.
            var freeNumsForType = unusedNumbers[type].Do(item => item.Sort());

            return freeNumsForType.First().Do(item => freeNumsForType.Remove(item));
        }

        public bool HasFreeNumber(EType type)
        {
            return unusedNumbers.ContainsKey(type) && unusedNumbers[type].Any();
        }

        public void FreeNumber(EType type, int number)
        {
            // Skipping a number that is already present keeps the list free of duplicates.
            if (!unusedNumbers.ContainsKey(type) || unusedNumbers[type].Contains(number))
                return;
            unusedNumbers[type].Add(number);
        }
    }
}
