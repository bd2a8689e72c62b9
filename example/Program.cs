/*
 * Uses a single DataContractSerializer instance for both reading and writing, so the saved file
 * has the same XML shape it was loaded from. The write happens on every run, even when nothing
 * changed.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using OkulZilProgrami.Models;

namespace OkulZilProgrami.Example
{
    /// <summary>
    /// Loads AppSettings from FILE (default settings.xml) or starts from the defaults, prints every
    /// day's lessons through GetSchedule and writes the settings back to FILE.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The first command-line argument, if any, names the file; any further arguments are
            // ignored.
            var file = args.Length > 0 ? args[0] : "settings.xml";
            var serializer = new DataContractSerializer(typeof(AppSettings));
            AppSettings settings;
            if (File.Exists(file))
            {
                using (var stream = File.OpenRead(file))
                {
                    // If the file exists but does not hold serialized AppSettings, ReadObject
                    // throws and the program ends before anything is printed or written.
                    settings = (AppSettings)serializer.ReadObject(stream);
                }
            }
            else
            {
                settings = AppSettings.CreateDefault();
            }
            // Days come in DayOfWeek value order, Sunday first. Because GetSchedule adds or fills
            // days it cannot find, the file written afterwards can hold more days than were read.
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
            {
                foreach (var lesson in settings.GetSchedule(day).Lessons)
                {
                    // The colon is escaped because TimeSpan custom formats do not accept a bare
                    // colon, so a half-past-nine time prints as 09:30.
                    Console.WriteLine($@"{day} {lesson.SlotNumber} {lesson.StudentEntry:hh\:mm} {lesson.TeacherEntry:hh\:mm} {lesson.Exit:hh\:mm}");
                }
            }
            using (var writer = XmlWriter.Create(file, new XmlWriterSettings { Indent = true }))
            {
                serializer.WriteObject(writer, settings);
            }
        }
    }
}
