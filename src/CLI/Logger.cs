using System;
using System.Runtime.InteropServices;

namespace CLI
{
    public class Logger
    {
        public Logger()
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool has_log()
        {
            bool result = NativeModule.has_log(NativeModule.logger());
            // Keeps this wrapper reachable until the native call has returned, so it cannot be
            // collected mid-call.
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Removes the oldest entry and returns it: its time, then its severity and message.
        /// </summary>
        public unsafe Tuple<DateTime, Tuple<SeverityLogger, string>> pop_log()
        {
            Tuple<DateTime, Tuple<SeverityLogger, string>> result = NativeModule.pop_log(NativeModule.logger());
            GC.KeepAlive(this);
            return result;
        }
    }
}
