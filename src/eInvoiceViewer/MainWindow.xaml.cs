/*
 * Drives the main window: the user picks print or export, ticks waybill item attributes for
 * export, then chooses XML or zip files (or drops them, which always prints) and an output folder.
 * ProcessPrint walks the files one by one, pulls the waybill XML and related flags out of each,
 * and hands them to the print or export routines. It shows a warning for each failing file and
 * opens the output folder at the end. Progress comes back through the static form reference and
 * SetProgress, which pumps the dispatcher so the bar repaints during the synchronous loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Shapes;
using System.IO;
using System.Windows.Threading;
using Ionic.Utils;
using System.IO.Compression;
using Microsoft.Win32;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Diagnostics;

namespace eInvoiceViewer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Set by the constructor and read by the static SetProgress, so SetProgress needs a
        /// constructed window; a second window would replace the reference.
        /// </summary>
        public static MainWindow form;

        /// <summary>
        /// Action codes passed from the option buttons through SelectInputFile into ProcessPrint's
        /// switches.
        /// </summary>
        private const int PRINT_ACTION = 1;
        private const int EXPORT_ACTION = 2;

        public MainWindow()
        {
            InitializeComponent();
            // The list items are read back in ContinueAttributesSelection_Click as
            // KeyValuePair<string, string>, whose keys become the export attributes.
            attributesListControl.ItemsSource = PrintDictionary.DicHelpers.FillWaybillAttributes();
            MainWindow.form = this;
        }

        private void Window_SourceInitialized(object sender, EventArgs ea)
        {
            // SourceInitialized is raised once the window has its native handle, before it is
            // shown.
            PrintWayBill.WindowAspectRatio.Register((Window)sender);
        }

        /// <summary>
        /// One-based index of the file being processed, set by ProcessPrint's loop; it is 0 before
        /// the first file starts.
        /// </summary>
        private static int currentFile;
        public static void SetProgress(int value)
        {
            // Maps per-file progress 0..100 onto a bar whose maximum is 100 per file: with 3
            // files, a value of 40 during the second file gives 100 * 1 + 40 = 140 of 300.
            form.convertProgress.Value = 100 * (currentFile - 1) + value;
            DoEvents();
        }

        private static void DoEvents()
        {
            // Invoke blocks until the empty delegate runs at Background priority, so pending
            // render and input work queued at higher priority is handled first and the UI repaints
            // while ProcessPrint runs on the UI thread.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
        }

        /// <summary>
        /// Filled by ContinueAttributesSelection_Click and passed to every export; it keeps its
        /// last contents for later exports.
        /// </summary>
        List<string> selectedAttributes = new List<string>();
        private void ProcessPrint(string[] inputFiles, int action)
        {
            // Set before the folder dialog, so it changes even when the dialog is cancelled.
            convertProgress.Maximum = 100 * inputFiles.Length;
            currentFile = 0;

            // Saved so the button text can be restored after the loop.
            string caption = selectXMLButton.Content.ToString();

            FolderBrowserDialogEx folderDialog = new FolderBrowserDialogEx();
            folderDialog.Description = "Выберите директорию для сохранения файлов";
            folderDialog.ShowNewFolderButton = true;
            folderDialog.ShowEditBox = true;
            folderDialog.ShowFullPathInEditBox = true;
            folderDialog.RootFolder = Environment.SpecialFolder.MyComputer;

            // On cancel nothing is processed, and the button and progress bar stay as they were.
            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                convertProgress.Visibility = System.Windows.Visibility.Visible;
                selectXMLButton.Content = "Конвертируем...";
                selectXMLButton.IsEnabled = false;
                // Lets the disabled button and the visible progress bar render before the first
                // file is processed.
                DoEvents();
                foreach (string file in inputFiles)
                {
                    currentFile++;
                    // Each file has its own try, so a failing file shows a message box and the
                    // loop moves on.
                    try
                    {
                        bool anyXMLFound = false;
                        // Lowercased so .ZIP and .XML match too; a file with any other extension
                        // finds nothing and gets the warning.
                        string fileExt = System.IO.Path.GetExtension(file).ToLower();

                        // A zip is scanned by entry name: BLRWBL or BLRDLN supplies the waybill,
                        // BLRWBR or BLRDNR the recipient reply, and the APN and other markers only
                        // set flags passed to printing. If several waybill entries exist, the last
                        // one read wins.
                        if (fileExt == ".zip")
                        {
                            string xmlWaybillContents = "";
                            string xmlRecipientContents = "";
                            string xmlWaybillType = "";
                            bool hasEgais = false;
                            bool has2755 = false;
                            bool has2555 = false;
                            bool has2655 = false;
                            bool xmlWBR = false;

                            // The archive is disposed also when reading an entry throws.
                            using (ZipArchive z = ZipFile.Open(file, ZipArchiveMode.Read))
                            foreach (ZipArchiveEntry zae in z.Entries)
                            {
                                // These are substring matches on the entry name, so one entry can
                                // set several flags and also be the waybill or the reply.
                                if (zae.Name.Contains("BLRWBR") || zae.Name.Contains("BLRDNR")) hasEgais = true;
                                if (zae.Name.Contains("1BLRWB")) xmlWBR = true;
                                if (zae.Name.Contains("APN2750")) has2755 = true;
                                if (zae.Name.Contains("APN2550") || zae.Name.Contains("APN2551")) has2555 = true;
                                if (zae.Name.Contains("APN2650") || zae.Name.Contains("APN2651")) has2655 = true;

                                if (zae.Name.Contains("BLRWBL"))
                                {
                                    xmlWaybillType = "BLRWBL";
                                    xmlWaybillContents = PrintWayBill.PrintUtils.GetWaybillXml(zae);
                                }

                                if (zae.Name.Contains("BLRDLN"))
                                {
                                    xmlWaybillType = "BLRDLN";
                                    xmlWaybillContents = PrintWayBill.PrintUtils.GetWaybillXml(zae);
                                }

                                if (zae.Name.Contains("BLRWBR") || zae.Name.Contains("BLRDNR"))
                                {
                                    xmlRecipientContents = PrintWayBill.PrintUtils.GetWaybillXml(zae);
                                }
                            }

                            // A zip that holds only a reply or markers, with no waybill entry,
                            // counts as not found.
                            if (xmlWaybillType != "")
                            {
                                anyXMLFound = true;
                                switch (action)
                                {
                                    case PRINT_ACTION:
                                       PrintWayBill.PrintUtils.PrintWaybill(file, folderDialog.SelectedPath, xmlWaybillContents,
                                                                            xmlWaybillType, xmlRecipientContents, hasEgais,
                                                                            has2755, has2555, has2655, xmlWBR);
                                       break;

                                    case EXPORT_ACTION:
                                       ExportWayBill.ExportUtils.ExportWaybill(file, folderDialog.SelectedPath, xmlWaybillContents,
                                                                               xmlWaybillType, selectedAttributes);
                                       break;
                                }
                            }
                        }

                        if (fileExt == ".xml")
                        {
                            string fileContents = File.ReadAllText(file);
                            // The two tag checks are independent, so a file containing both tags
                            // is handled twice, once per type; plain XML files always pass an
                            // empty reply and false flags.
                            if (fileContents.IndexOf("<BLRWBL") >= 0)
                            {
                                anyXMLFound = true;

                                switch (action)
                                {
                                    case PRINT_ACTION:
                                       PrintWayBill.PrintUtils.PrintWaybill(file, folderDialog.SelectedPath, fileContents,
                                                                            "BLRWBL", "", false, false, false, false, false);
                                       break;

                                    case EXPORT_ACTION:
                                       ExportWayBill.ExportUtils.ExportWaybill(file, folderDialog.SelectedPath, fileContents,
                                                                               "BLRWBL", selectedAttributes);
                                       break;
                                }
                            }

                            if (fileContents.IndexOf("<BLRDLN") >= 0)
                            {
                                anyXMLFound = true;

                                switch (action)
                                {
                                    case PRINT_ACTION:
                                       PrintWayBill.PrintUtils.PrintWaybill(file, folderDialog.SelectedPath, fileContents,
                                                                            "BLRDLN", "", false, false, false, false, false);
                                       break;

                                    case EXPORT_ACTION:
                                       ExportWayBill.ExportUtils.ExportWaybill(file, folderDialog.SelectedPath, fileContents,
                                                                               "BLRDLN", selectedAttributes);
                                       break;
                                }
                            }
                        }

                        // The warning is shown per file, so a batch of unrecognised files shows
                        // one box each.
                        if (!anyXMLFound)
                        {
                            MessageBox.Show("Электронная накладная не найдена в выбранном файле",  "Ошибка печати XML-накладной",
                                          MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception from reading the file or archive, or from the print or
                        // export call, ends up here and only its message is shown.
                        MessageBox.Show(e.Message, "Ошибка чтения XML-накладной",
                                      MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

                // Restored after every file has been handled, whether each one succeeded or not.
                selectXMLButton.Content = caption;
                selectXMLButton.IsEnabled = true;
                convertProgress.Visibility = System.Windows.Visibility.Hidden;

                // Opens the chosen folder through the shell once the batch ends.
                Process.Start(folderDialog.SelectedPath);
            }
        }

        private void SelectXMLButton_Click(object sender, RoutedEventArgs e)
        {
            // Shows the print/export choice; the option and cancel handlers hide the overlays
            // again.
            overlayGrid.Visibility = System.Windows.Visibility.Visible;
        }

        private void SelectInputFile(int action)
        {

            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Title = "Открыть файл с электронной накладной";
            fileDialog.Filter = "XML files, zipped XML files|*.xml;*.zip";
            // Several files can be picked, and they are processed in the order the dialog returns
            // them.
            fileDialog.Multiselect = true;
          
            if (fileDialog.ShowDialog() == true)
            {
                ProcessPrint(fileDialog.FileNames, action);
            }
        }

        private void Option1Button_Click(object sender, RoutedEventArgs e)
        {
            overlayGrid.Visibility = System.Windows.Visibility.Collapsed;
            SelectInputFile(PRINT_ACTION);
        }

        private void Option2Button_Click(object sender, RoutedEventArgs e)
        {
            overlayGrid.Visibility = System.Windows.Visibility.Collapsed;
            // Export asks for attributes first; the file dialog opens only after
            // ContinueAttributesSelection_Click succeeds.
            attributesOverlayGrid.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Depth-first search of the visual tree below obj: it returns the first descendant of type
        /// T in child order, checking a child before that child's descendants, or null when there
        /// is none.
        /// </summary>
        private static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is T)
                {
                    return (T)child;
                }
                T childItem = FindVisualChild<T>(child);
                if (childItem != null) return childItem;
            }
            return default(T);
        }

        private void ContinueAttributesSelection_Click(object sender, RoutedEventArgs e)
        {
            selectedAttributes.Clear();
            foreach (Object item in attributesListControl.Items)
            {
                // ContainerFromItem returns null for items whose container has not been generated,
                // and those items are skipped as if unticked.
                ContentPresenter c = attributesListControl.ItemContainerGenerator.ContainerFromItem(item) as ContentPresenter;
                if (c != null)
                {
                    CheckBox ch = FindVisualChild<CheckBox>(c);
                    if (ch != null)
                    {
                        if (ch.IsChecked == true)
                        {
                            // The cast throws if the items source holds anything other than
                            // KeyValuePair<string, string>.
                            KeyValuePair<string, string> attr = (KeyValuePair<string, string>)item;
                            selectedAttributes.Add(attr.Key);
                        }
                    }
                }
            }

            // With nothing ticked, the attributes overlay stays open for another try.
            if (selectedAttributes.Count == 0)
            {
                MessageBox.Show("Не выбрано ни одного атрибута товарной позиции для экспорта", "Внимание",
                                MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            attributesOverlayGrid.Visibility = System.Windows.Visibility.Collapsed;
            SelectInputFile(EXPORT_ACTION);
        }

        private void CancelOptions_Click(object sender, RoutedEventArgs e)
        {
            overlayGrid.Visibility = System.Windows.Visibility.Collapsed;
            attributesOverlayGrid.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void Window_Drop(object sender, DragEventArgs e)
        {
            // GetData returns null when the drop carries no file list, and then the drop is
            // ignored.
            string[] droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            // Dropped files always go to printing, through the same folder dialog as the buttons.
            if (droppedFiles != null)
                ProcessPrint(droppedFiles, PRINT_ACTION);
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the link's absolute URI with the shell's default handler.
            Process.Start(e.Uri.AbsoluteUri);
        }
    }
}
