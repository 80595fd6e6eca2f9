using System;
using System.Collections.Generic;
using System.Linq;

namespace RalnoVel.BakTracker.Business
{
    public enum CompressionType
    {
        Bak,
        Zip,
        SevenZip
    }

    /// <summary>How often the scheduled task repeats each day; the value is the interval in hours.</summary>
    public enum ScheduleFrequency
    {
        /// <summary>Once a day, at the start time.</summary>
        Never = 0,
        EveryHour = 1,
        Every2Hours = 2,
        Every3Hours = 3,
        Every4Hours = 4,
        Every6Hours = 6,
        Every8Hours = 8,
        Every12Hours = 12
    }

    /// <summary>A value as a combo box lists it.</summary>
    public class ListItem<T>
    {
        public ListItem(string display, T value)
        {
            Display = display;
            Value = value;
        }

        public string Display { get; private set; }
        public T Value { get; private set; }
    }

    public static class CompressionTypeExtensions
    {
        public static List<ListItem<CompressionType>> GetList(this CompressionType compressionType)
        {
            return new List<ListItem<CompressionType>>
            {
                new ListItem<CompressionType>("None (.bak)", CompressionType.Bak),
                new ListItem<CompressionType>("Zip (.zip)", CompressionType.Zip),
                new ListItem<CompressionType>("7-Zip (.7z)", CompressionType.SevenZip)
            };
        }
    }

    public static class ScheduleFrequencyExtensions
    {
        public static List<ListItem<ScheduleFrequency>> GetList(this ScheduleFrequency scheduleFrequency)
        {
            return Enum.GetValues(typeof(ScheduleFrequency)).Cast<ScheduleFrequency>()
                .Select(f => new ListItem<ScheduleFrequency>(
                    f == ScheduleFrequency.Never ? "Once a day" : f == ScheduleFrequency.EveryHour ? "Every hour" : string.Format("Every {0} hours", (int)f), f))
                .ToList();
        }
    }
}
