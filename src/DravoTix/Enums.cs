namespace DravoTix.Enums
{
    public enum ItemType
    {
        Folder,
        File
    }

    public enum IconSize
    {
        Small = 0,
        Large
    }

    public enum ItemState
    {
        Undefined,
        Open,
        Close
    }

    /// <summary>
    /// The Win32 file attributes that SHGetFileInfo reads with SHGFI_USEFILEATTRIBUTES.
    /// </summary>
    public enum FileAttributes : uint
    {
        FileAttributeDirectory = 0x10,
        FileAttributeNormal = 0x80
    }
}
