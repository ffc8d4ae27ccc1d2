// Stand-in for the instrument framework's utilities (Agilent.SA.Utils): debug asserts, the
// message log and the DoubleArray copy helper.
using System;
using System.Diagnostics;
using Agilent.Common.MemoryManager;
using Keysight.NativeMemory.Arrays;

namespace Agilent.SA.Utils
{
    public static class AssertUtil
    {
        /// <summary>Records a failed condition in the message log.</summary>
        public static void DebugAssert(string where, bool condition, string message)
        {
            DebugAssert(where, condition, message, null);
        }

        public static void DebugAssert(string where, bool condition, string message, string detail)
        {
            if (!condition)
            {
                MessageLogger.Instance.PublishData(where + ": " + message + (detail == null ? "" : " " + detail), EventLogEntryType.Error);
            }
        }
    }

    /// <summary>The instrument's message log, written to the trace listeners.</summary>
    public class MessageLogger
    {
        public static MessageLogger Instance { get; } = new MessageLogger();

        public void PublishData(string message, EventLogEntryType type)
        {
            Trace.WriteLine(type + ": " + message);
        }

        public void PublishException(string message, Exception exception)
        {
            PublishData(message + ": " + exception, EventLogEntryType.Error);
        }
    }

    public static class DoubleArrayExtensions
    {
        public static void CopyTo(DoubleArray source, SpannedArray<float> destination, int sourceOffset, int offset, int length)
        {
            for (int i = 0; i < length; i++)
            {
                destination[offset + i] = (float)source[sourceOffset + i];
            }
        }
    }
}
