using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using OfficeOpenXml;
using PrintWayBill;
using eInvoiceViewer;

namespace ExportWayBill
{
    /// <summary>
    /// Writes the goods lines of a waybill to a new workbook, one column for each attribute the
    /// user ticked. Reads the note through PrintUtils' helpers, so it shares their static state.
    /// </summary>
    public class ExportUtils
    {
        /// <summary>
        /// Writes one workbook into outputFolder, named as a print of the same note: row 1 holds
        /// the captions of selectedAttributes in the order given, then one row for each goods line.
        /// Any error goes up to the caller.
        /// </summary>
        /// <param name="waybillType">BLRWBL or BLRDLN</param>
        /// <param name="selectedAttributes">Keys of DicHelpers.waybillAttributes</param>
        /// <returns>Output file name</returns>
        public static String ExportWaybill(String zipFileName, String outputFolder, String xml, String waybillType, List<string> selectedAttributes)
        {
            // The code tables are filled before any lookup uses them, as for a print.
            PrintDictionary.DicHelpers.FillDictionaries();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            // The PrintUtils helpers below search from xmlRoot.
            PrintUtils.xmlRoot = waybillType;
            String outputFile = PrintUtils.GetOutputFileName(xmlDoc, outputFolder);
            MainWindow.SetProgress(5);

            List<XmlNodeList> offersXML = PrintUtils.GetXMLOffers(xmlDoc);
            using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(outputFile)))
            {
                ExcelWorksheet sheet = excelPackage.Workbook.Worksheets.Add("Товарные позиции");
                for (int col = 1; col <= selectedAttributes.Count; col++)
                {
                    string key = selectedAttributes[col - 1];
                    PrintUtils.SetCellValue(sheet, sheet.Cells[1, col].Address, PrintDictionary.DicHelpers.waybillAttributes[key]);
                    // A column with no width of its own keeps the sheet's default.
                    if (PrintDictionary.DicHelpers.attributesWidth.ContainsKey(key))
                        sheet.Column(col).Width = PrintDictionary.DicHelpers.attributesWidth[key];
                }
                MainWindow.SetProgress(10);

                int row = 2;
                foreach (XmlNodeList offerXML in offersXML)
                {
                    for (int col = 1; col <= selectedAttributes.Count; col++)
                        PrintUtils.SetCellValue(sheet, sheet.Cells[row, col].Address, GetAttributeValue(xmlDoc, offerXML, selectedAttributes[col - 1]));
                    // Each line moves the bar on within 10 to 90.
                    MainWindow.SetProgress(10 + 80 * (row - 1) / offersXML.Count);
                    row++;
                }

                excelPackage.Save();
            }
            MainWindow.SetProgress(100);
            return outputFile;
        }

        /// <summary>
        /// The value of one attribute of a goods line as the print shows it: codes as their names,
        /// dates as dd.MM.yyyy, certificates and extra fields worded as in the line's info row.
        /// LineItemQuantityUOMCode is the unit's code itself. Any other key gives the text of the
        /// line's element of that name, or "".
        /// </summary>
        private static string GetAttributeValue(XmlDocument xmlDoc, XmlNodeList offerXML, string key)
        {
            switch (key)
            {
                case "LineItemQuantityUOM":
                    return PrintUtils.GetDictValue(PrintDictionary.DicHelpers.measureUnits, PrintUtils.GetXMLValue(xmlDoc, "LineItemQuantityUOM", offerXML));
                case "LineItemQuantityUOMCode":
                    return PrintUtils.GetXMLValue(xmlDoc, "LineItemQuantityUOM", offerXML);
                case "CountryOfOrigin":
                    return PrintUtils.GetDictValue(PrintDictionary.DicHelpers.countries, PrintUtils.GetXMLValue(xmlDoc, "CountryOfOrigin", offerXML));
                case "BestBeforeDate":
                    string date = PrintUtils.GetXMLValue(xmlDoc, "BestBeforeDate", offerXML);
                    return date != "" ? PrintUtils.FormatDate(date) : "";
                case "SGBY01":
                    return PrintUtils.GetCertificatesInfo(offerXML).Trim();
                case "LineItemExtraField":
                    return PrintUtils.GetExtraFieldsInfo(offerXML).Trim();
                default:
                    return PrintUtils.GetXMLValue(xmlDoc, key, offerXML);
            }
        }
    }
}
