namespace Talnonex.ConversionUtility
{
    /// <summary>
    /// An entry of the file type combo: the CAD system's item type, its icon in the dialog's
    /// image list, and its text.
    /// </summary>
    public struct FileTypeStruct
    {
        public FileTypeStruct(int fileType, int iconType, string text)
            : this()
        {
            FileType = fileType;
            IconType = iconType;
            FileTypeText = text;
        }

        public int FileType { get; private set; }

        public int IconType { get; private set; }

        public string FileTypeText { get; private set; }
    }
}
