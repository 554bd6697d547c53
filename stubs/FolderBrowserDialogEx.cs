// Replacement for outside code: Ionic.Utils.FolderBrowserDialogEx, a folder dialog that no package
// registry serves. Only the members that MainWindow.ProcessPrint calls are here, and the work is
// handed on to the framework's System.Windows.Forms.FolderBrowserDialog, which has no edit box.
using System;
using System.Windows.Forms;

namespace Ionic.Utils
{
    /// <summary>
    /// Asks for a folder through the framework's folder dialog. ShowEditBox and
    /// ShowFullPathInEditBox are kept for the caller and change nothing in that dialog.
    /// </summary>
    public class FolderBrowserDialogEx
    {
        public string Description { get; set; }
        public bool ShowNewFolderButton { get; set; }
        public bool ShowEditBox { get; set; }
        public bool ShowFullPathInEditBox { get; set; }
        public Environment.SpecialFolder RootFolder { get; set; }
        public string SelectedPath { get; set; }

        public DialogResult ShowDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = Description;
                dialog.ShowNewFolderButton = ShowNewFolderButton;
                dialog.RootFolder = RootFolder;
                DialogResult result = dialog.ShowDialog();
                SelectedPath = dialog.SelectedPath;
                return result;
            }
        }
    }
}
