namespace Talnonex.RegistryKit
{
    /// <summary>
    /// The CAD system's current storage, as it keeps it in the registry.
    /// </summary>
    public static class AMRegistryItems
    {
        public const string StorageRegistryFolder = @"Software\Talnonex\CAD";

        public static string StorageArea
        {
            get { return RegistryWorker.GetRegistryStringValue(StorageRegistryFolder, "StorageArea"); }
        }

        public static string StorageDevice
        {
            get { return RegistryWorker.GetRegistryStringValue(StorageRegistryFolder, "StorageDevice"); }
        }
    }
}
