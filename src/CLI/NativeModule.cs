/*
 * Keeps one process-wide queue of timestamped log entries, hands out zeroed blocks from the
 * unmanaged heap, and tracks which check ids are enabled. Writers go through log, and readers take
 * the queue from logger and poll has_log before pop_log; all three lock on the queue object
 * itself. enable_check and disable_if_enable_check share the id set and its counter under one
 * lock, and a disable that really removes an id adds a Debug entry to the same queue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CLI
{
    /// <summary>
    /// The native core's functions: its logger, its unmanaged blocks and its checks.
    /// </summary>
    internal static class NativeModule
    {
        // Entries oldest first; written from any thread, read on the UI thread.
        private static readonly Queue<Tuple<DateTime, Tuple<SeverityLogger, string>>> s_logger = new Queue<Tuple<DateTime, Tuple<SeverityLogger, string>>>();

        /// <summary>
        /// Guarded by its own lock, which also covers s_last_check.
        /// </summary>
        private static readonly HashSet<uint> s_enabled_checks = new HashSet<uint>();

        private static uint s_last_check;

        internal static Queue<Tuple<DateTime, Tuple<SeverityLogger, string>>> logger()
        {
            return s_logger;
        }

        internal static bool has_log(Queue<Tuple<DateTime, Tuple<SeverityLogger, string>>> logger)
        {
            lock (logger)
            {
                return logger.Count != 0;
            }
        }

        /// <summary>
        /// Dequeue throws on an empty queue, so callers test has_log first.
        /// </summary>
        internal static Tuple<DateTime, Tuple<SeverityLogger, string>> pop_log(Queue<Tuple<DateTime, Tuple<SeverityLogger, string>>> logger)
        {
            lock (logger)
            {
                return logger.Dequeue();
            }
        }

        internal static void log(SeverityLogger severity, string message)
        {
            lock (s_logger)
            {
                s_logger.Enqueue(Tuple.Create(DateTime.Now, Tuple.Create(severity, message)));
            }
        }

        /// <summary>
        /// A zeroed block of size bytes, freed by delete.
        /// </summary>
        internal static unsafe void* allocate(uint size)
        {
            // AllocHGlobal leaves the memory uninitialized, so each byte is cleared in turn; for
            // size 8 the loop writes offsets 0 through 7.
            byte* block = (byte*)Marshal.AllocHGlobal((int)size);
            for (uint i = 0; i < size; i++)
            {
                block[i] = 0;
            }
            return block;
        }

        internal static unsafe void delete(void* block, uint size)
        {
            Marshal.FreeHGlobal((IntPtr)block);
        }

        /// <summary>
        /// Enables a new check and returns its id, never 0.
        /// </summary>
        internal static uint enable_check()
        {
            lock (s_enabled_checks)
            {
                // The increment runs before Add, so ids start at 1 and each call gets the next
                // one.
                s_enabled_checks.Add(++s_last_check);
                return s_last_check;
            }
        }

        internal static void disable_if_enable_check(uint check)
        {
            lock (s_enabled_checks)
            {
                // Remove is false for an id never given out or already disabled, so a second
                // disable of the same id logs nothing.
                if (!s_enabled_checks.Remove(check))
                {
                    return;
                }
            }
            // Logged after the set's lock is released, so the set's lock and the queue's lock are
            // never held together.
            log(SeverityLogger.Debug, "Check " + check + " disabled");
        }
    }
}
