using System;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events.Oblast;
using TallaRen.Timex.Shared.XPO.Events.WorktimeEvents;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace TallaRen.Timex.Common.Others
{
    public static class WorktimeEventsExtensions
    {
        /// <summary>
        /// The events a pass of an employee at an external system's registration point makes beside the
        /// access event: a worktime time stamp at the point and, when the point leads into an area, the
        /// entry into that area, which becomes the employee's area if it is the newest. The time is read in
        /// the given zone. isRealtime tells a pass taken as it happened; the events it makes are the same.
        /// </summary>
        public static void CreateWorktimeAndOblastEvents(this TimexUnitOfWork uow, Func<WorktimeEvent2XPO> createWorktimeEvent,
            Action<WorktimeEvent2XPO> setUpWorktimeEvent, ExternalSystemObjectXPO registrationPoint, EmployerXPO employee,
            TimeZoneXPO timeZone, DateTime timeInTimeZone, bool isRealtime)
        {
            var timeUtc = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(timeInTimeZone, DateTimeKind.Unspecified), timeZone?.TimeZoneInfo ?? TimeZoneInfo.Local);
            var worktimeEvent = createWorktimeEvent();
            worktimeEvent.Employer = employee;
            worktimeEvent.Source = registrationPoint;
            worktimeEvent.EventType = WorktimeEvent2XPO.EEventType.Timestamp;
            worktimeEvent.TimeZone = timeZone;
            worktimeEvent.TimeSource = DateTime.SpecifyKind(timeInTimeZone, DateTimeKind.Unspecified);
            worktimeEvent.TimeUTC = timeUtc;
            setUpWorktimeEvent(worktimeEvent);
            employee.UpdateWorktimeTypeIfNeed(worktimeEvent);
            if (registrationPoint?.Area == null)
                return;
            var areaEvent = new VhodVOblastEvent1XPO(uow)
            {
                Employer = employee,
                Oblast = registrationPoint.Area,
                Source = registrationPoint,
                TimeZone = timeZone,
                TimeSource = worktimeEvent.TimeSource,
                TimeUTC = timeUtc
            };
            employee.UpdateOblastIfNeed(areaEvent);
        }
    }
}
