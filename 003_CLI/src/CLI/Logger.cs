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
    }
}
