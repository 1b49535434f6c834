using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

using System;

namespace TallaRen.Timex.PullZKPlugin.CommonClasses
{
    /// <summary>
    /// Помогает вести подсчет общего прогресса выполнения операции
    /// </summary>
    /// <example>
    /// var progress=new LifetimeProgress(lifetimeInfo);
    /// progress.TotalProgress=123;
    /// progress.IncrementCurrentProgress(25);
    /// </example>
    internal sealed class LifetimeProgress
    {
        /// <summary>
        /// Accumulated across calls and never reset.
        /// </summary>
        int currentProgress;
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="lifetimeInfo">Параметры работы локальной End-to-End задачи</param>
        public LifetimeProgress(ILifetimeInfo lifetimeInfo)
        {
            this.LifetimeInfo = lifetimeInfo;
        }
        /// <summary>
        /// Параметры работы локальной End-to-End задачи
        /// </summary>
        public ILifetimeInfo LifetimeInfo { get; set; }
        /// <summary>
        /// Общее количество выполняемых операций
        /// </summary>
        public int TotalProgress { get; set; }
        /// <summary>
        /// Завершение операции и увеличение прогресса выполненных операций
        /// </summary>
        /// <param name="progress">Количество завершенных операций</param>
        /// <remarks>
        /// Если не указан параметр <see cref="TotalProgress"/> прогресс вычисляется по завершенным операциям.
        /// Если указан параметр <see cref="TotalProgress"/> прогресс вычисляется по общему количеству операций 
        /// </remarks>
        public void IncrementCurrentProgress(int progress)
        {
            currentProgress += progress;
            // With TotalProgress 0 the sum itself is reported as a percentage; otherwise it is
            // scaled, e.g. 25 of 123 gives 25*100/123 = 20. Convert.ToByte throws above 255 or
            // below 0.
            LifetimeInfo.Progress.Report(Convert.ToByte(TotalProgress == 0 ? currentProgress : (currentProgress * 100 / TotalProgress)));
        }
    }
}
