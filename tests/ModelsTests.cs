/*
 * Checks the AppSettings model with xUnit: the defaults CreateDefault builds, how GetSchedule
 * treats missing, empty and filled days, and what survives an in-memory DataContractSerializer
 * round-trip. Every test compares lessons as text lines built by one helper, so slot numbers and
 * all three times are checked together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using OkulZilProgrami.Models;
using Xunit;

namespace OkulZilProgrami.Tests
{
    public class ModelsTests
    {
        /// <summary>
        /// Renders each lesson as slot, student, teacher and exit times. For example, slot 1
        /// becomes "1 08:55 09:00 09:30", and an unset TimeSpan prints as 00:00.
        /// </summary>
        private static List<string> Times(DaySchedule day)
        {
            return day.Lessons.Select(x => $@"{x.SlotNumber} {x.StudentEntry:hh\:mm} {x.TeacherEntry:hh\:mm} {x.Exit:hh\:mm}").ToList();
        }

        [Fact]
        public void CreateDefaultGivesEightLessonsEveryDay()
        {
            var settings = AppSettings.CreateDefault();

            // Requires exactly one schedule per DayOfWeek, in enum order from Sunday to Saturday.
            Assert.Equal(Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>(), settings.WeekSchedule.Select(x => x.Day));
            foreach (var day in settings.WeekSchedule)
            {
                var times = Times(day);
                Assert.Equal(8, times.Count);
                // Only the first and last slots are pinned, so the times of slots 2 to 7 go
                // unchecked here.
                Assert.Equal("1 08:55 09:00 09:30", times[0]);
                Assert.Equal("8 14:45 14:50 15:20", times[7]);
            }
            Assert.Equal(new[] { 7, 8 }, settings.VacationMonths);
            Assert.All(new[] { settings.StudentBellFile, settings.TeacherBellFile, settings.ExitBellFile, settings.SaluteFile, settings.AnthemFile, settings.AlarmFile }, Assert.Empty);
            Assert.Empty(settings.DisabledDates);
        }

        [Fact]
        public void GetScheduleAddsMissingDayFillsEmptyDayAndKeepsLessons()
        {
            // The reference lessons come from a fresh default, so filled days are compared with
            // the defaults rather than with the settings under test.
            var defaultLessons = Times(AppSettings.CreateDefault().WeekSchedule[0]);
            var kept = new DaySchedule { Day = DayOfWeek.Friday };
            // Only the student time is set; teacher and exit stay zero, which shows as 00:00 in
            // the expected line below.
            kept.Lessons.Add(new LessonSlot { SlotNumber = 1, StudentEntry = TimeSpan.FromHours(10) });
            var empty = new DaySchedule { Day = DayOfWeek.Tuesday };
            var settings = new AppSettings();
            settings.WeekSchedule.Add(kept);
            settings.WeekSchedule.Add(empty);

            var missing = settings.GetSchedule(DayOfWeek.Monday);
            Assert.Contains(missing, settings.WeekSchedule);
            Assert.Equal(DayOfWeek.Monday, missing.Day);
            Assert.Equal(defaultLessons, Times(missing));

            // GetSchedule must return the stored object and fill its empty Lessons in place rather
            // than replace it.
            Assert.Same(empty, settings.GetSchedule(DayOfWeek.Tuesday));
            Assert.Equal(defaultLessons, Times(empty));

            Assert.Same(kept, settings.GetSchedule(DayOfWeek.Friday));
            Assert.Equal(new[] { "1 10:00 00:00 00:00" }, Times(kept));
            // Only Monday was appended; days already present, empty or not, add no entries.
            Assert.Equal(3, settings.WeekSchedule.Count);
        }

        [Fact]
        public void SaveAndLoadKeepsSettingsButNotPlayedFlags()
        {
            var settings = AppSettings.CreateDefault();
            var lesson = settings.WeekSchedule[2].Lessons[3];
            // All three flags are set so the round-trip can show they are not restored.
            lesson.StudentEntryPlayed = true;
            lesson.TeacherEntryPlayed = true;
            lesson.ExitPlayed = true;
            settings.StudentBellFile = "student.wav";
            settings.VacationMode = true;
            settings.DisabledDates.Add(new DateTime(2026, 10, 29));

            var serializer = new DataContractSerializer(typeof(AppSettings));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, settings);
            // Rewinding is required, or ReadObject would start reading at the end of the written
            // data.
            stream.Position = 0;
            var loaded = (AppSettings)serializer.ReadObject(stream);

            Assert.Equal(settings.WeekSchedule.Select(x => x.Day), loaded.WeekSchedule.Select(x => x.Day));
            Assert.Equal(settings.WeekSchedule.SelectMany(Times), loaded.WeekSchedule.SelectMany(Times));
            Assert.Equal("student.wav", loaded.StudentBellFile);
            Assert.True(loaded.VacationMode);
            Assert.Equal(new[] { 7, 8 }, loaded.VacationMonths);
            Assert.Equal(new[] { new DateTime(2026, 10, 29) }, loaded.DisabledDates);
            var loadedLesson = loaded.WeekSchedule[2].Lessons[3];
            // The flags must all load as false even though they were true when saved.
            Assert.False(loadedLesson.StudentEntryPlayed || loadedLesson.TeacherEntryPlayed || loadedLesson.ExitPlayed);
        }
    }
}
