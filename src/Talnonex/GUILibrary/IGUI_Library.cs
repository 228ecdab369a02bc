/*
 * Declares an interface for showing option dialogs by converter name or export type, displaying a
 * log from a pointer or a string, initialising options and sending exported files, plus an
 * enumeration of option pages numbered from one.
 */
using System;
using System.Windows.Forms;

namespace Talnonex.GUILibrary
{
    public interface IGUI_Library
    {
        System.Windows.Forms.DialogResult DisplayOptionsForConverter(string name);
        System.Windows.Forms.DialogResult DisplayOptionsForExportType(int nExportType);
        void DisplayLog(IntPtr obj);
        void DisplayLogFromString(string report, int typeOfConversion);
        void InitOptionsRegistry();
        void SendExportedFilesToRemoteClients(string fileList, string subject);
    }
    public enum OptionPage : int{
        AAMA_ASTM_Export = 1,
        DXF_OUT_Export = 2,
        IGES_Export = 3,
    }

}
