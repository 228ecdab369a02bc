using System;

namespace Talnonex.RegistryKit
{
    /// <summary>
    /// Values the conversion program keeps in the registry.
    /// </summary>
    public static class DCURegistryItems
    {
        public const string ConversionRegistryFolder = @"Software\Talnonex\Conversion";

        /// <summary>
        /// Storage the export pages browse from.
        /// </summary>
        public static string DCUExportStorage
        {
            get { return RegistryWorker.GetRegistryStringValue(ConversionRegistryFolder, "ExportStorage"); }
            set { RegistryWorker.SetRegistryStringValue(ConversionRegistryFolder, "ExportStorage", value, true); }
        }

        /// <summary>
        /// Name of the tab last chosen in the import options.
        /// </summary>
        public static string DCUImportOptionsTab
        {
            get { return RegistryWorker.GetRegistryStringValue(ConversionRegistryFolder, "ImportOptionsTab"); }
            set { RegistryWorker.SetRegistryStringValue(ConversionRegistryFolder, "ImportOptionsTab", value, true); }
        }

        /// <summary>
        /// Name of the tab last chosen in the export options.
        /// </summary>
        public static string DCUExportOptionsTab
        {
            get { return RegistryWorker.GetRegistryStringValue(ConversionRegistryFolder, "ExportOptionsTab"); }
            set { RegistryWorker.SetRegistryStringValue(ConversionRegistryFolder, "ExportOptionsTab", value, true); }
        }

        /// <summary>
        /// Folder the exported files and the log report are saved in; the user's documents
        /// folder when none is set.
        /// </summary>
        public static string ExportSaveFolder
        {
            get
            {
                string folder = RegistryWorker.GetRegistryStringValue(ConversionRegistryFolder, "ExportSaveFolder");
                return string.IsNullOrEmpty(folder) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : folder;
            }
        }
    }
}
