using System.Runtime.InteropServices;

namespace CLI
{
    /// <summary>
    /// The native monitoring object, 8 bytes on the unmanaged heap; the uint at byte offset 4 is
    /// the id of the check that it enabled.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct ScriptMonitoring
    {
        [FieldOffset(4)]
        public uint m_check;
    }
}
