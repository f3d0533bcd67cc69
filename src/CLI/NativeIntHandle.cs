/*
 * Owns a single native int and frees it through NativeModule.delete with sizeof(int), whether the
 * handle is disposed or finalized. Both release paths do the same work. The handle also offers the
 * same ANSI string conversion helpers as the other handles.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CLI
{
    public class NativeIntHandle : IDisposable
    {
        /// <summary>
        /// The field is protected and is assigned nowhere in this class, so only a subclass can set
        /// it; while it is null, releasing does nothing.
        /// </summary>
        protected unsafe int* m_Instance;

        private unsafe void Destroy()
        {
            if (m_Instance != null)
            {
                NativeModule.delete(m_Instance, sizeof(int));
            }
            // This keeps the handle reachable until the native delete returns.
            GC.KeepAlive(this);
        }

        private unsafe void CleanUp()
        {
            if (m_Instance != null)
            {
                NativeModule.delete(m_Instance, sizeof(int));
            }
            GC.KeepAlive(this);
        }

        public static unsafe sbyte* string_to_char_array(string @string)
        {
            return (sbyte*)Marshal.StringToHGlobalAnsi(@string);
        }

        public static unsafe string char_array_to_string(sbyte* @string)
        {
            return new string(@string);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Destroy();
                return;
            }
            CleanUp();
        }

        ~NativeIntHandle()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // The int has already been freed, so the finalizer is skipped and does not delete it
            // again.
            GC.SuppressFinalize(this);
        }
    }
}
