/*
 * Owns a native ScriptMonitoring object and frees it once, on disposal or finalization: if the
 * object's check is set, that check is disabled first, and then the object is deleted through
 * NativeModule. The handle also offers helpers that convert between managed strings and native
 * ANSI char arrays.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CLI
{
    public class MonitoringHandle : IDisposable
    {
        /// <summary>
        /// Null means there is no native object, and then both release paths do nothing.
        /// </summary>
        protected unsafe ScriptMonitoring* m_Instance;

        /// <summary>
        /// The handle takes ownership of instance, so its memory is freed here and must not also be
        /// deleted by the caller.
        /// </summary>
        public unsafe MonitoringHandle(ScriptMonitoring* instance)
        {
            m_Instance = instance;
        }

        private unsafe void EndMonitoring()
        {
            if (m_Instance != null)
            {
                // Zero means there is no check to disable.
                uint check = m_Instance->m_check;
                // The check number is read from the object before it is deleted, because the
                // object cannot be read after that.
                if (check != 0)
                {
                    NativeModule.disable_if_enable_check(check);
                }
                NativeModule.delete(m_Instance, (uint)sizeof(ScriptMonitoring));
            }
            // This keeps the handle reachable until the native calls return, so the finalizer
            // cannot run while they are still in progress.
            GC.KeepAlive(this);
        }

        private unsafe void ReleaseMonitoring()
        {
            if (m_Instance != null)
            {
                uint check = m_Instance->m_check;
                if (check != 0)
                {
                    NativeModule.disable_if_enable_check(check);
                }
                NativeModule.delete(m_Instance, (uint)sizeof(ScriptMonitoring));
            }
            GC.KeepAlive(this);
        }

        public static unsafe sbyte* string_to_char_array(string @string)
        {
            // The buffer comes from StringToHGlobalAnsi, so the caller must release it with
            // Marshal.FreeHGlobal.
            return (sbyte*)Marshal.StringToHGlobalAnsi(@string);
        }

        public static unsafe string char_array_to_string(sbyte* @string)
        {
            // This reads bytes up to the first zero byte, so the pointer must point at a
            // zero-terminated array.
            return new string(@string);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                EndMonitoring();
                return;
            }
            ReleaseMonitoring();
        }

        ~MonitoringHandle()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // Dispose(true) has already freed the object, so suppressing the finalizer keeps
            // Dispose(false) from deleting it a second time.
            GC.SuppressFinalize(this);
        }
    }
}
