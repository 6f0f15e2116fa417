/*
 * Holds one month's power figure, which can be summed with another record of the same month. A
 * static logger writes numbered, timestamped lines to a trace file, but only in service mode. It
 * opens its file on the first write, so LogFilesPath and the version need to be set before then.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Linq;

namespace ManagedCore
{
    public class MonthlyPowerData
    {
        public MonthlyPowerData(double power, string month)
        {
            Power = power;
            Month = month;
        }

        public String Month { get; set; }
        public double Power { get; set; }

        /// <summary>
        /// Adding records of different months returns the left operand itself, unchanged; equal
        /// months give a new record with the summed power, so 2.5 and 1.5 for the same month give
        /// 4.
        /// </summary>
        public static MonthlyPowerData operator +(MonthlyPowerData d1, MonthlyPowerData d2)
        {
            if (d1.Month != d2.Month)
                return d1;

            return new MonthlyPowerData(d1.Power + d2.Power, d1.Month);
        }
    }

    public class Logger
    {
        /// <summary>
        /// Counter put in front of every line, including the header written by Init, so the first
        /// logged message carries 1.
        /// </summary>
        private static int mSequence;
        private static bool _init;

        public static Version SunEyeAppVersion { get; set; }
        public static string LogFilesPath { get; set; }

        /// <summary>
        /// Switch for logging only for Service. SetParams for Service.
        /// </summary>
        public static bool IsServiceMode { get; set; }

        private static void Init()
        {
            // The path is plain concatenation, so LogFilesPath needs its trailing separator for
            // the file to land inside that folder.
            Trace.Listeners.Add(new TextWriterTraceListener(System.IO.File.CreateText(LogFilesPath + "Sun-Eye.log")));
            Trace.WriteLine(string.Format("----------- {0} | Sun-Eye {1} -----------", GetMessageHeader(), SunEyeAppVersion));
            _init = true;
        }

        private static string GetMessageHeader()
        {
            var log = new System.Text.StringBuilder();
            log.Append(mSequence++);
            log.Append(": ");
            log.Append(DateTime.Now.ToShortDateString()).Append(" | ").Append(DateTime.Now.ToLongTimeString());
            log.Append(" | ");
            return log.ToString();
        }

        /// <summary>
        /// Every overload does nothing outside service mode, opens the log on first use and flushes
        /// after each line so the file stays current.
        /// </summary>
        public static void WriteLine(object value)
        {
            if (!IsServiceMode)
                return;
            if (!_init)
                Init();

            Trace.WriteLine(string.Format("{0} {1}", GetMessageHeader(), value));
            Trace.Flush();
        }

        public static void WriteLine(string value)
        {
            if (!IsServiceMode)
                return;
            if (!_init)
                Init();

            Trace.WriteLine(string.Format("{0} {1}", GetMessageHeader(), value));
            Trace.Flush();
        }

        /// <summary>
        /// The category overloads pass the category on to Trace.WriteLine, which puts it in front
        /// of the message.
        /// </summary>
        public static void WriteLine(object value, string category)
        {
            if (!IsServiceMode)
                return;
            if (!_init)
                Init();

            Trace.WriteLine(string.Format("{0} {1}", GetMessageHeader(), value), category);
            Trace.Flush();
        }

        public static void WriteLine(string value, string category)
        {
            if (!IsServiceMode)
                return;
            if (!_init)
                Init();

            Trace.WriteLine(string.Format("{0} {1}", GetMessageHeader(), value), category);
            Trace.Flush();
        }
    }
}
