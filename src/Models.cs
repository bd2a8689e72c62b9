/*
 * Data-contract models for a weekly bell schedule. Each day holds numbered lesson slots with
 * student-entry, teacher-entry and exit times, alongside sound file paths, vacation months and
 * disabled dates. GetSchedule returns one day's schedule, adding it and filling eight default
 * slots when it is missing or empty. CreateDefault builds every day of the week with the same
 * eight-slot layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace OkulZilProgrami.Models
{
    [DataContract]
    public class LessonSlot
    {
        [DataMember]
        public int SlotNumber { get; set; }

        [DataMember]
        public TimeSpan StudentEntry { get; set; }

        [DataMember]
        public TimeSpan TeacherEntry { get; set; }

        [DataMember]
        public TimeSpan Exit { get; set; }

        /// <summary>
        /// The played flags are marked ignored, so they are never written out and are not restored
        /// from saved data.
        /// </summary>
        [IgnoreDataMember]
        public bool StudentEntryPlayed { get; set; }

        [IgnoreDataMember]
        public bool TeacherEntryPlayed { get; set; }

        [IgnoreDataMember]
        public bool ExitPlayed { get; set; }
    }

    [DataContract]
    public class DaySchedule
    {
        [DataMember]
        public DayOfWeek Day { get; set; }

        [DataMember]
        public List<LessonSlot> Lessons { get; set; }

        /// <summary>
        /// The constructor ensures Lessons is non-null for any newly constructed instance.
        /// </summary>
        public DaySchedule()
        {
            Lessons = new List<LessonSlot>();
        }
    }

    [DataContract]
    public class AppSettings
    {
        [DataMember]
        public List<DaySchedule> WeekSchedule { get; set; }

        [DataMember]
        public string StudentBellFile { get; set; }

        [DataMember]
        public string TeacherBellFile { get; set; }

        [DataMember]
        public string ExitBellFile { get; set; }

        [DataMember]
        public string SaluteFile { get; set; }

        [DataMember]
        public string AnthemFile { get; set; }

        [DataMember]
        public string AlarmFile { get; set; }

        [DataMember]
        public bool VacationMode { get; set; }

        [DataMember]
        public List<int> VacationMonths { get; set; }

        [DataMember]
        public List<DateTime> DisabledDates { get; set; }

        public AppSettings()
        {
            WeekSchedule = new List<DaySchedule>();
            StudentBellFile = string.Empty;
            TeacherBellFile = string.Empty;
            ExitBellFile = string.Empty;
            SaluteFile = string.Empty;
            AnthemFile = string.Empty;
            AlarmFile = string.Empty;
            // Vacation defaults to months 7 and 8 in DateTime month numbering.
            VacationMonths = new List<int> { 7, 8 };
            DisabledDates = new List<DateTime>();
        }

        public DaySchedule GetSchedule(DayOfWeek day)
        {
            // If WeekSchedule holds duplicate entries for a day, only the first one is used.
            var daySchedule = WeekSchedule.FirstOrDefault(x => x.Day == day);
            if (daySchedule == null)
            {
                // A missing day is added to WeekSchedule, so this lookup changes the settings it
                // reads.
                daySchedule = new DaySchedule { Day = day };
                WeekSchedule.Add(daySchedule);
            }
            // A day that exists but has no lessons is also filled, not only a newly added one.
            if (daySchedule.Lessons.Count == 0)
            {
                for (int i = 1; i <= 8; i++)
                {
                    // Slot starts are 50 minutes apart. For slot 1, start is 08:00, giving student
                    // 08:55, teacher 09:00 and exit 09:30. For slot 2, start is 08:50, giving
                    // 09:45, 09:50 and 10:20.
                    var start = TimeSpan.FromHours(8) + TimeSpan.FromMinutes((i - 1) * 50);
                    daySchedule.Lessons.Add(new LessonSlot
                    {
                        SlotNumber = i,
                        StudentEntry = start + TimeSpan.FromMinutes(55),
                        TeacherEntry = start + TimeSpan.FromMinutes(60),
                        Exit = start + TimeSpan.FromMinutes(90)
                    });
                }
            }
            return daySchedule;
        }

        public static AppSettings CreateDefault()
        {
            var settings = new AppSettings();
            // Enum.GetValues yields all seven DayOfWeek values, so each day gets its own schedule
            // and slot objects.
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
            {
                var ds = new DaySchedule { Day = day };
                for (int i = 1; i <= 8; i++)
                {
                    var start = TimeSpan.FromHours(8) + TimeSpan.FromMinutes((i - 1) * 50);
                    ds.Lessons.Add(new LessonSlot
                    {
                        SlotNumber = i,
                        StudentEntry = start + TimeSpan.FromMinutes(55),
                        TeacherEntry = start + TimeSpan.FromMinutes(60),
                        Exit = start + TimeSpan.FromMinutes(90)
                    });
                }
                settings.WeekSchedule.Add(ds);
            }
            return settings;
        }
    }
}
