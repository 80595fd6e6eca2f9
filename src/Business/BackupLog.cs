using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace RalnoVel.BakTracker.Business
{
    /// <summary>One run of a backup task.</summary>
    public class BackupLogItem
    {
        public DateTime Date { get; set; }
        public bool Succeeded { get; set; }
        public string Message { get; set; }
        public string FileName { get; set; }

        [XmlIgnore]
        public string Result
        {
            get { return Succeeded ? "Succeeded" : "Failed: " + Message; }
        }
    }

    /// <summary>A task's runs, oldest first, kept in a file beside the task's XML file.</summary>
    public static class BackupLog
    {
        private static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(List<BackupLogItem>));

        internal static string GetFileName(Guid taskId)
        {
            return Path.ChangeExtension(BackupTask.GetFileName(taskId), ".log");
        }

        public static List<BackupLogItem> Load(Guid taskId)
        {
            string fileName = GetFileName(taskId);
            if (!File.Exists(fileName)) return new List<BackupLogItem>();
            using (var stream = File.OpenRead(fileName))
                return (List<BackupLogItem>)s_serializer.Deserialize(stream);
        }

        internal static void Append(Guid taskId, BackupLogItem item)
        {
            List<BackupLogItem> items = Load(taskId);
            items.Add(item);
            using (var stream = File.Create(GetFileName(taskId)))
                s_serializer.Serialize(stream, items);
        }
    }
}
