/*
 * Fills an Excel copy of an embedded workbook template with data from a Belarusian electronic
 * delivery note (BLRWBL or BLRDLN XML) and, when given, its BLRWBR/BLRDNR response. PrintWaybill
 * is the entry point. It loads both XML documents into shared static fields and calls
 * prepareTemplate, which picks a template and copies it to a timestamped file. It then opens that
 * file as an EPPlus package and hands it to one of three fill methods, which write cells through
 * GetXMLValue and the SetCellValue overloads. All state is static, so only one print can be in
 * progress at a time, and xmlRoot must name the loaded document's root element before any lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.IO.Compression;
using OfficeOpenXml;
using System.Xml;
using System.Globalization;
using System.Windows;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Json;
using eInvoiceViewer;

namespace PrintWayBill
{
    public class PrintUtils
    {

        /// <summary>
        /// One shared generator, so RandomString calls made close together draw from the same
        /// sequence instead of seeding new instances.
        /// </summary>
        private static Random random = new Random();
        /// <summary>
        /// Opened by PrintWaybill on the copied template and read by the fill methods through
        /// Workbook.Worksheets. It is only valid between PrintWaybill opening it and saving or
        /// disposing it.
        /// </summary>
        private static ExcelPackage excelPackage;
        /// <summary>
        /// The delivery note being printed. PrintWaybill reloads it on each call, and every
        /// GetXMLValue call in the fill methods and GetAdditionalInfo reads from it.
        /// </summary>
        private static XmlDocument xmlDoc = new XmlDocument();
        /// <summary>
        /// The counterparty's response document. It is an empty XmlDocument (ChildNodes.Count == 0)
        /// when PrintWaybill gets no response XML, and the signature code uses that to skip the
        /// receiver part.
        /// </summary>
        private static XmlDocument xmlDocResponse = new XmlDocument();
        /// <summary>
        /// Full path of the copied template, set by prepareTemplate. PrintWaybill opens, saves and
        /// returns this path.
        /// </summary>
        private static String outputFile = "";
        /// <summary>
        /// Root element name used by GetXMLValue, GetXMLOffers and the DeliveryNote selections.
        /// prepareTemplate sets it from waybillType, and each fill method sets it again to its own
        /// type before reading.
        /// </summary>
        internal static String xmlRoot = "";
        /// <summary>
        /// Endpoint that GetSignatureInfo posts signatures to.
        /// </summary>
        private static String signInfoUrl = "https://203.0.113.10:9092/signinfo";

        /// <summary>
        /// Returns the first manifest resource whose full name contains fileName, or null when none
        /// does. Matching is by substring, so "blrwbl.xlsx" does not match a resource named
        /// "...blrwbl_milk.xlsx", but it does match any name that ends with it.
        /// </summary>
        private static Stream GetResourceFileStream(String fileName)
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            foreach (var resource in assembly.GetManifestResourceNames())
            {
                if (resource.Contains(fileName))
                    return assembly.GetManifestResourceStream(resource);
            }
            return null;
        }

        /// <summary>
        /// Copies in 8 KB blocks until Read returns 0. Both streams are closed here.
        /// </summary>
        private static void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[8 * 1024];
            int len;
            while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, len);
            }

            output.Close();
            input.Close();
        }

        /// <summary>
        /// Calls Marshal.ReleaseComObject and swallows any exception it raises, for example for an
        /// object that is not a COM object. The null assignment changes only the local parameter,
        /// not the caller's variable.
        /// </summary>
        private static void ReleaseObject(object o)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
            }
            catch { }
            finally
            {
                o = null;
            }
        }

        /// <summary>
        /// Needs xmlDoc already loaded, because both the output name and the milk check read it.
        /// The template is chosen in this order: BLRDLN gets blrdln.xlsx; otherwise a note whose
        /// XML text contains a FieldCode element starting with PT00 gets blrwbl_milk.xlsx; any
        /// other note gets blrwbl.xlsx. PrintWaybill uses the same test to pick the fill method, so
        /// template and filler always match.
        /// </summary>
        public static void prepareTemplate(String waybillType, String zipFileName, String outputFolder, String xmlRaw)
        {
            try
            {
                // GetOutputFileName searches from xmlRoot, so xmlRoot has to be set before the
                // name is built.
                xmlRoot = waybillType;
                outputFile = GetOutputFileName(xmlDoc, outputFolder);
                if (waybillType == "BLRDLN")
                {
                    CopyStream(GetResourceFileStream("blrdln.xlsx"), File.Create(outputFile));
                }
                else if (xmlDoc.OuterXml.IndexOf("FieldCode>PT00") > 0)
                {
                    CopyStream(GetResourceFileStream("blrwbl_milk.xlsx"), File.Create(outputFile));
                }
                else
                {
                    CopyStream(GetResourceFileStream("blrwbl.xlsx"), File.Create(outputFile));
                }
            }
            catch
            {
                throw new Exception("Ошибка записи");
            }
        }

        /// <summary>
        /// Names a print or an export of the note in xml, searched from xmlRoot.
        /// </summary>
        internal static String GetOutputFileName(XmlDocument xml, String outputFolder)
        {
            // An empty string when the note has no DeliveryNoteID, which gives a name that starts
            // with "_".
            string deliveryNoteId = GetXMLValue(xml, "DeliveryNoteID");
            // Splitting on every character that is invalid in a file name and joining with "_"
            // replaces each such character. For example, "12/34" becomes "12_34".
            deliveryNoteId = String.Join("_", deliveryNoteId.Split(Path.GetInvalidFileNameChars()));
            // The timestamp only goes down to seconds. Two prints of the same note within one
            // second get the same path, and File.Create in prepareTemplate overwrites the earlier
            // file.
            return outputFolder + "\\" + deliveryNoteId + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss")+ ".xlsx";
        }

        /// <summary>
        /// Builds a string of the given length from the 36 lowercase letters and digits, choosing
        /// each character independently with the shared Random. A length of 0 gives "".
        /// </summary>
        private static String RandomString(int length)
        {
            const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
            return new string(Enumerable.Repeat(chars, length)
              .Select(s => s[random.Next(s.Length)]).ToArray());
        }

        /// <summary>
        /// A lookup that falls back to the key itself. A code missing from the dictionary, such as
        /// an unknown currency or unit code, is printed as-is instead of failing. Any exception
        /// from the indexer is caught the same way.
        /// </summary>
        internal static string GetDictValue(Dictionary<string, string> dict, string key)
        {
            try {
                return dict[key];
            }
            catch {
                return key;
            }
        }
        /// <summary>
        /// Reads the whole ZIP entry as text. StreamReader uses its default UTF-8 decoding, with
        /// byte-order-mark detection. Any read failure is replaced by a generic ZIP read error.
        /// </summary>
        public static String GetWaybillXml(ZipArchiveEntry entry)
        {
            try
            {
                using (StreamReader reader = new StreamReader(entry.Open()))
                    return reader.ReadToEnd();
            }
            catch
            {
                throw new Exception("Ошибка чтения ZIP файла");
            }
        }

        /// <summary>
        /// Depth-first search in document order. Without inXMLNodes it starts from the nodes
        /// matching xmlRoot, so it returns "" when xmlRoot does not name the root element. It
        /// returns the InnerXml of the first hit, so child markup and XML escapes are kept in the
        /// result. It returns "" when nothing matches.
        /// </summary>
        internal static String GetXMLValue(XmlDocument xml, String searchTerm, XmlNodeList inXMLNodes = null, String parentName = "")
        {
            // If looking for a child node of a parent, pass searchTerm as "ParentName/ChildName"
            XmlNodeList nodes = inXMLNodes == null ? xml.SelectNodes(xmlRoot) : inXMLNodes;
            foreach (XmlNode node in nodes)
            {
                // A match returns at once, even when its content is empty.
                if (node.Name == searchTerm)
                    return node.InnerXml;
                else if (parentName + node.Name == searchTerm)
                    return node.InnerXml;
                else if (node.HasChildNodes)
                {
                    // A subtree that yields "" counts as no match, so an empty matching element
                    // deep inside a subtree does not stop the search. Later siblings are still
                    // searched.
                    string value = GetXMLValue(xml, searchTerm, node.ChildNodes, node.Name);
                    if (value != "")
                        return value;
                }
            }
            return "";
        }

        /// <summary>
        /// Looks only one level deep: each node that matches by name, and each matching child of a
        /// node, is added. A node that matches by name and also has a matching child gives both.
        /// </summary>
        private static List<XmlNode> GetXMLChildNodes(String searchTerm, XmlNodeList inXMLNodes)
        {
            List<XmlNode> result = new List<XmlNode>();
            foreach (XmlNode node in inXMLNodes)
            {
                if (node.Name == searchTerm)
                    result.Add(node);
                if (node.HasChildNodes)
                    foreach (XmlNode child in node.ChildNodes)
                        if (child.Name == searchTerm)
                            result.Add(child);
            }
            return result;
        }

        /// <summary>
        /// Returns one XmlNodeList for each child of the line-item container, holding that child's
        /// own children. A goods line is therefore read as a flat list of its fields. The result is
        /// empty unless exactly one DespatchAdviceLogisticUnitLineItem exists under DeliveryNote.
        /// </summary>
        internal static List<XmlNodeList> GetXMLOffers(XmlDocument xml)
        {
            List<XmlNodeList> results = new List<XmlNodeList>();
            XmlNodeList list = xml.SelectNodes(xmlRoot + "/DeliveryNote/DespatchAdviceLogisticUnitLineItem");
            if (list.Count == 1)
                foreach (XmlNode node in list[0].ChildNodes)
                    results.Add(node.ChildNodes);
            return results;
        }

        /// <summary>
        /// Finds the first field node whose FieldCode child equals searchTerm and returns the
        /// InnerXml of its FieldValue child. It returns "" when no code matches. A matching node
        /// must have a FieldValue child.
        /// </summary>
        private static string GetXMLExtra(List<XmlNode> inExtraNodesXML, string searchTerm)
        {
            foreach (XmlNode node in inExtraNodesXML)
                foreach (XmlNode childNode in node.ChildNodes)
                    if (childNode.Name == "FieldCode" && childNode.InnerXml == searchTerm)
                        return node.SelectSingleNode("FieldValue").InnerXml;
            return "";
        }
        
        /// <summary>
        /// Keeps the extra fields whose FieldCode is not in the list below. These are the fields
        /// the milk layout does not print as a free-text "name: value" list. A node with no
        /// FieldCode child is dropped. A node with several non-excluded FieldCode children is added
        /// once for each.
        /// </summary>
        private static List<XmlNode> FilterMilkExtra(List<XmlNode> inExtraNodesXML)
        {
            string[] excludeCodes = {"PR0001", "PR0002", "PR0003", "PR0005", "PR0006", "PR0007", "PR0008",
                    "PR0009", "PR0010", "PR0011", "PR0012", "PR0013", "PR0014", "PR0015", "PR0016", "PR0017",
                    "PR0018", "PR0019", "PR0020", "PR0021", "PW0001", "PW0002", "PW0003", "PW0004", "PW0005",
                    "PW0006", "PW0007", "PW0008", "PW0016", "PW0017"};
            List<XmlNode> results = new List<XmlNode>();
            foreach (XmlNode node in inExtraNodesXML)
                foreach (XmlNode childNode in node.ChildNodes)
                    if (childNode.Name == "FieldCode" && !excludeCodes.Contains(childNode.InnerXml))
                        results.Add(node);
            return results;
        }

        /// <summary>
        /// Like GetXMLExtra, but collects the value of every matching field, each followed by "; ".
        /// Values "a" and "b" give "a; b; ", and no match gives "".
        /// </summary>
        private static string GetXMLExtraALL(List<XmlNode> inExtraNodesXML, string searchTerm)
        {
            string result = "";
            foreach (XmlNode node in inExtraNodesXML)
                foreach (XmlNode childNode in node.ChildNodes)
                    if (childNode.Name == "FieldCode" && childNode.InnerXml == searchTerm)
                        result += node.SelectSingleNode("FieldValue").InnerXml + "; ";
            return result;
        }

        /// <summary>
        /// Each later check overwrites the earlier result, so the priority is cancelled, then
        /// change, then received, then sent, then created. For example, sent and received together
        /// give "Получена". With all flags false the result is "".
        /// </summary>
        private static string GetWayBillStatus(bool created, bool change, bool sent, bool received, bool cancelled)
        {
            string result = "";
            if (created)
                result = "Создана";
            if (sent)
                result = "Передана";
            if (received)
                result = "Получена";
            if (change)
                result = "Требует изменений";
            if (cancelled)
                result = "Отменена";
            return result;
        }

        /// <summary>
        /// Strips the rouble-and-kopeck unit label from a template header, for notes in other
        /// currencies. The variants with a comma and a line break are replaced first so the
        /// separator goes with the label. The bare label is removed last. The cell must already
        /// hold a value.
        /// </summary>
        public static void RemoveRub(ExcelWorksheet sheet, string index)
        {
            string cellValue = sheet.Cells[index].Value.ToString();
            sheet.Cells[index].Value = cellValue.Replace(", руб. коп.", "").Replace(",руб. коп.", "").Replace(",\r\nруб. коп.", "").Replace(",\nруб. коп.", "").Replace("руб. коп.", "");
        }
        
        /// <summary>
        /// Sets the text number format ("@") before writing, so that identifiers, codes and amounts
        /// taken from the XML stay exactly as written. Without it Excel could reinterpret them as
        /// numbers or dates.
        /// </summary>
        public static void SetCellValue(ExcelWorksheet sheet, string index, string value)
        {
            sheet.Cells[index].Style.Numberformat.Format = "@";
            sheet.Cells[index].Value = value;
        }

        /// <summary>
        /// Writes the same text to the same address on two sheets, or on three sheets in the next
        /// overload. The fill methods use this to keep parallel sheets identical.
        /// </summary>
        public static void SetCellValue(ExcelWorksheet sheet1, ExcelWorksheet sheet2, string index, string value)
        {
            SetCellValue(sheet1, index, value);
            SetCellValue(sheet2, index, value);
        }

        public static void SetCellValue(ExcelWorksheet sheet1, ExcelWorksheet sheet2, ExcelWorksheet sheet3, string index, string value)
        {
            SetCellValue(sheet1, index, value);
            SetCellValue(sheet2, index, value);
            SetCellValue(sheet3, index, value);
        }

        /// <summary>
        /// Builds the free-text line printed under a goods line. It is a fixed sequence of "label:
        /// value; " parts, and each part appears only when its field is non-empty. Country and
        /// certificate codes go through GetDictValue, dates through FormatDate. The result is ""
        /// when the line has none of these fields, and the callers then hide the row.
        /// </summary>
        public static string GetAdditionalInfo(XmlNodeList offerXML)
        {
            string result = "";
            string temp = GetXMLValue(xmlDoc, "LineItemBuyerID", offerXML);
            if (temp != "")
                result += "код покупателя: " + temp + "; ";
            temp = GetXMLValue(xmlDoc, "LineItemSupplierID", offerXML);
            if (temp != "")
                result += "код поставщика: " + temp + "; ";
            temp = GetXMLValue(xmlDoc, "CountryOfOrigin", offerXML);
            if (temp != "")
                result += "страна производства: " + GetDictValue(PrintDictionary.DicHelpers.countries, temp) + "; ";
            temp = GetXMLValue(xmlDoc, "BestBeforeDate", offerXML);
            if (temp != "")
                result += "срок реализации: " + FormatDate(temp) + "; ";
            // No space follows the label here because each certificate entry from
            // GetCertificatesInfo already begins with a space.
            temp = GetCertificatesInfo(offerXML);
            if (temp != "")
                result += "сертификаты:" + temp;
            // Extra fields carry their own names, so they are appended without a label.
            result += GetExtraFieldsInfo(offerXML);
            temp = GetXMLValue(xmlDoc, "TotalAmountExcise", offerXML);
            if (temp != "")
                result += "Итого сумма акциза: " + temp + "; ";
            temp = GetXMLValue(xmlDoc, "LineItemAmountExcise", offerXML);
            if (temp != "")
                result += "Сумма акциза: " + temp + "; ";
            temp = GetXMLValue(xmlDoc, "ManufacturerPrice", offerXML);
            if (temp != "")
                result += "Цена изготовителя: " + temp + "; ";
            temp = GetXMLValue(xmlDoc, "BulkDiscountRate", offerXML);
            if (temp != "")
                result += "Оптовая скидка, %: " + temp + "; ";
            temp = GetXMLValue(xmlDoc, "DiscountRate", offerXML);
            if (temp != "")
                result += "Скидка, %: " + temp + "; ";
            return result;
        }

        /// <summary>
        /// Each SGBY01 certificate of the goods line as " type № id с date до date выдан name; ",
        /// each part only when present; "" with no certificate.
        /// </summary>
        internal static string GetCertificatesInfo(XmlNodeList offerXML)
        {
            string result = "";
            // Certificates are found only among the direct fields of the goods line and their
            // immediate children, as GetXMLChildNodes limits.
            foreach (XmlNode certificateXML in GetXMLChildNodes("SGBY01", offerXML))
            {
                string temp = GetXMLValue(xmlDoc, "SertificateType", certificateXML.ChildNodes);
                if (temp != "")
                    result += " " + GetDictValue(PrintDictionary.DicHelpers.certificateTypes, temp);
                temp = GetXMLValue(xmlDoc, "SertificateID", certificateXML.ChildNodes);
                if (temp != "")
                    result += " № " + temp;
                temp = GetXMLValue(xmlDoc, "BeginSertifDate", certificateXML.ChildNodes);
                if (temp != "")
                    result += " с " + FormatDate(temp);
                temp = GetXMLValue(xmlDoc, "EndSertifDate", certificateXML.ChildNodes);
                if (temp != "")
                    result += " до " + FormatDate(temp);
                temp = GetXMLValue(xmlDoc, "Name", certificateXML.ChildNodes);
                if (temp != "")
                    result += " выдан " + temp;
                result += "; ";
            }
            return result;
        }

        /// <summary>
        /// Each LineItemExtraField of the goods line as "name: value; "; "" with none.
        /// </summary>
        internal static string GetExtraFieldsInfo(XmlNodeList offerXML)
        {
            string result = "";
            foreach (XmlNode extraXML in GetXMLChildNodes("LineItemExtraField", offerXML)) {
                result += GetXMLValue(xmlDoc, "FieldName", extraXML.ChildNodes) + ": " + GetXMLValue(xmlDoc, "FieldValue", extraXML.ChildNodes) + "; ";
            }
            return result;
        }

        /// <summary>
        /// Converts a yyyyMMdd string to dd.MM.yyyy. Any other shape, including "", throws
        /// FormatException. Callers that may meet an empty date check for "" first.
        /// </summary>
        public static string FormatDate(string date)
        {
            return DateTime.ParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture).ToString("dd.MM.yyyy");
        }

        /// <summary>
        /// Sets A4 paper, fits one page across and hides gridlines for printing. zoomTall also fits
        /// the sheet to one page high. Without it the height is left to the template, so long
        /// content can span several pages.
        /// </summary>
        public static void SetupWorksheet(ExcelWorksheet sheet, bool landscape = false, bool zoomTall = true)
        {
            sheet.PrinterSettings.PaperSize = ePaperSize.A4;
            sheet.PrinterSettings.FitToWidth = 1;
            if (zoomTall)
                sheet.PrinterSettings.FitToHeight = 1;
            sheet.PrinterSettings.ShowGridLines = false;
            if (landscape)
                sheet.PrinterSettings.Orientation = eOrientation.Landscape;
            else
                sheet.PrinterSettings.Orientation = eOrientation.Portrait;
        }

        /// <summary>
        /// Sets the row height to fit the cell's text wrapped at the given layout width. Empty
        /// cells keep their height. The text is measured with System.Drawing on a 1x1 bitmap, using
        /// the cell's font name and size.
        /// </summary>
        public static void SetAutoHeight(ExcelRange cell, ExcelRow row, int width)
        {
            string text = cell.Value == null ? "" : cell.Value.ToString();
            if (text == "")
                return;
            cell.Style.WrapText = true;
            // The bitmap exists only to obtain a Graphics object for MeasureString.
            var bitmap = new System.Drawing.Bitmap(1, 1);
            var graphics = System.Drawing.Graphics.FromImage(bitmap);
            var font_size = cell.Style.Font.Size;
            // The font is enlarged by 1% so the measured height errs slightly on the tall side.
            var font_size_pt = font_size * 1.01f;
            var font = new System.Drawing.Font(cell.Style.Font.Name, font_size_pt);
            var size = graphics.MeasureString(text, font, width, new System.Drawing.StringFormat { FormatFlags = System.Drawing.StringFormatFlags.MeasureTrailingSpaces });
            font.Dispose();
            graphics.Dispose();
            bitmap.Dispose();
            // Converts the measured height from 96-dpi pixels to points and caps it at 400 points.
            // For example, 120 pixels gives 90 points.
            var height_pt = Math.Min(Convert.ToDouble(size.Height) * 72 / 96, 400);
            row.Height = height_pt;
        }

        /// <summary>
        /// Posts the signature as JSON and returns the response body. The signature is inserted
        /// into the JSON text as-is. On a WebException the user is asked whether to continue: Yes
        /// returns "{}", which PrintSignatureInfo treats as "no information", and No throws and
        /// stops the print. Exceptions of other types pass through unchanged.
        /// </summary>
        public static String GetSignatureInfo(String signature)
        {
            using (WebClientWithTimeout request = new WebClientWithTimeout())
            {
                request.Timeout = 5000;
                request.Credentials = new NetworkCredential("USERNAME", "PASSWORD");
                request.Headers[HttpRequestHeader.ContentType] = "application/json";
                try 
                { 
                    // UploadString with "POST" sends the body in the request and returns the
                    // response as a string.
                    return request.UploadString(signInfoUrl, "POST", "{\"signature\": \"" + signature + "\"}"); 
                }
                catch (WebException ex)
                {
                    // Collects the exception message and any response body the server sent with
                    // the error.
                    string response = ex.Message + " ";
                    if (ex.Response != null)
                    {
                        using (var stream = ex.Response.GetResponseStream())
                        {
                            using (var reader = new System.IO.StreamReader(stream))
                            {
                                response += reader.ReadToEnd();
                            }
                        }
                    }
                    if (MessageBox.Show("Ошибка проверки электронной подписи! Продолжить работу без проверки?", "Ошибка печати XML-накладной", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        return "{}";
                    else
                        throw new Exception("Печать накладной остановлена из-за невозможности проверки электронной подписи");
                }
            }
        }

        /// <summary>
        /// Returns a field of a JSON object as plain text, or "" when the key is missing or holds
        /// null. ToString gives JSON text, so string values arrive wrapped in quotes. Escaped
        /// quotes are swapped for a placeholder before trimming so that Trim('"') cannot strip a
        /// quote that belongs to the value. For example, the text "ab\"" (with its JSON quotes)
        /// gives ab".
        /// </summary>
        public static string FormatJsonField(JsonValue json, string fieldName)
        {
            if (json.ContainsKey(fieldName) && json[fieldName] != null)
                return json[fieldName].ToString().Replace("\\\"", "^^^").Trim('"').Replace("^^^", "\"");
            else
                return "";
        }

        /// <summary>
        /// Writes signature details read directly from the XML's SpecialPart into the first sheet.
        /// The sender's signature goes to A18 and A19. The receiver's goes to A21 and A22, but only
        /// when a response document is loaded. Nothing is written unless the sender's
        /// SignatureValue is present, because the whole block, including the response part, sits
        /// inside that check.
        /// </summary>
        public static void PrintSignatureInfoLocal(ExcelWorksheet sheet)
        {
            XmlNodeList specialPartXML = xmlDoc.SelectNodes(xmlRoot + "/SpecialPart");
            if (GetXMLValue(xmlDoc, "SignatureValue", specialPartXML) != "")
            {
                String signTime = GetXMLValue(xmlDoc, "SigningTime", specialPartXML);
                if (signTime != "")
                {
                    // SigningTime must be exactly yyyyMMddHHmmss, otherwise ParseExact throws and
                    // the print fails.
                    DateTime dt = DateTime.ParseExact(signTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None);
                    SetCellValue(sheet, "A18", "Подпись грузотправителя от " + dt.ToString("dd.MM.yyyy HH:mm:ss") + ", " +
                        GetXMLValue(xmlDoc, "CertificateSubject", specialPartXML));
                }
                String certID = GetXMLValue(xmlDoc, "CertificateID", specialPartXML);
                // Each run of four characters gets a trailing space, so "ABCDEFGH12" prints as
                // "ABCD EFGH 12". A final group shorter than four is left unspaced.
                if (certID != "")
                    SetCellValue(sheet, "A19", "Идентификатор ключа грузотправителя: " + Regex.Replace(certID, ".{4}", "$0 "));

                MainWindow.SetProgress(15);

                //ShipTo signature
                if (xmlDocResponse.ChildNodes.Count > 0)
                {
                    // The response root is BLRDNR for a BLRDLN note and BLRWBR for any other type.
                    specialPartXML = xmlDocResponse.SelectNodes((xmlRoot == "BLRDLN" ? "BLRDNR" : "BLRWBR") + "/SpecialPart");
                    if (GetXMLValue(xmlDocResponse, "SignatureValue", specialPartXML) != "")
                    {
                        signTime = GetXMLValue(xmlDocResponse, "SigningTime", specialPartXML);
                        if (signTime != "")
                        {
                            DateTime dt = DateTime.ParseExact(signTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None);
                            SetCellValue(sheet, "A21", "Подпись грузополучателя от " + dt.ToString("dd.MM.yyyy HH:mm:ss") + ", " +
                                GetXMLValue(xmlDocResponse, "CertificateSubject", specialPartXML));
                        }

                        certID = GetXMLValue(xmlDocResponse, "CertificateID", specialPartXML);
                        if (certID != "")
                            SetCellValue(sheet, "A22", "Идентификатор ключа грузополучателя: " + Regex.Replace(GetXMLValue(xmlDocResponse, "CertificateID", specialPartXML), ".{4}", "$0 "));
                    }
                }

            }
            MainWindow.SetProgress(25);
        }

        /// <summary>
        /// Signature details checked by the remote service rather than read from SpecialPart. Each
        /// lookup takes the first entry of the "signers" array, and the cells are filled only when
        /// that entry is not null. Sender details go to A18–A20. Receiver details go to A23–A25,
        /// and only when a response document is loaded.
        /// </summary>
        public static void PrintSignatureInfo(ExcelWorksheet sheet)
        {
            string shipFromSignature = GetXMLValue(xmlDoc, "SignatureValue");
            // Encodes the response in the system default code page and decodes the bytes as UTF-8,
            // so text that was read with the wrong encoding gets its non-ASCII characters back.
            string shipperInfo = Encoding.UTF8.GetString(Encoding.Default.GetBytes(GetSignatureInfo(shipFromSignature)));
            // "{}" is what GetSignatureInfo returns when the user chooses to continue without
            // verification. In that case the whole block is skipped.
            if (shipperInfo != "{}")
            {
                JsonValue shipperInfoJSON = JsonValue.Parse(shipperInfo)["signers"][0];
                JsonValue shipperInfoJSONSubject;
                if (shipperInfoJSON != null)
                {
                    shipperInfoJSONSubject = shipperInfoJSON["subjectInfo"];
                    // signDate is shortened by replacing "T" with a space and removing
                    // ".000+00:00", so a value shaped like yyyy-MM-ddTHH:mm:ss.000+00:00 prints as
                    // yyyy-MM-dd HH:mm:ss. The ", УНП ..." part appears only when "unp" is
                    // non-empty.
                    SetCellValue(sheet, "A18", "Подпись отправителя от " + FormatJsonField(shipperInfoJSON, "signDate").Replace("T", " ").Replace(".000+00:00", "") + (FormatJsonField(shipperInfoJSON, "unp") != "" ? ", УНП " + FormatJsonField(shipperInfoJSON, "unp") : "") + " " + FormatJsonField(shipperInfoJSONSubject, "surName") + " " + FormatJsonField(shipperInfoJSONSubject, "name"));
                    SetCellValue(sheet, "A19", FormatJsonField(shipperInfoJSONSubject, "commonName"));
                    SetCellValue(sheet, "A20", "Идентификатор ключа: " + Regex.Replace(FormatJsonField(shipperInfoJSON, "certSerial"), ".{4}", "$0 "));
                }

                MainWindow.SetProgress(15);

                //ShipTo signature
                if (xmlDocResponse.ChildNodes.Count > 0)
                {
                    // The receiver's signature is looked up under BLRWBR whatever the note type.
                    shipFromSignature = GetXMLValue(xmlDocResponse, "SignatureValue", xmlDocResponse.SelectNodes("BLRWBR"));
                    shipperInfoJSON = JsonValue.Parse(Encoding.UTF8.GetString(Encoding.Default.GetBytes(GetSignatureInfo(shipFromSignature))))["signers"][0];
                    if (shipperInfoJSON != null)
                    {
                        shipperInfoJSONSubject = shipperInfoJSON["subjectInfo"];
                        SetCellValue(sheet, "A23", "Подпись получателя от " + FormatJsonField(shipperInfoJSON, "signDate").Replace("T", " ").Replace(".000+00:00", "") +
                            (FormatJsonField(shipperInfoJSON, "unp") != "" ? ", УНП " + FormatJsonField(shipperInfoJSON, "unp") : "") + " " + FormatJsonField(shipperInfoJSONSubject, "surName") + " " + FormatJsonField(shipperInfoJSONSubject, "name"));
                        SetCellValue(sheet, "A24", FormatJsonField(shipperInfoJSONSubject, "commonName"));
                        SetCellValue(sheet, "A25", "Идентификатор ключа: " + Regex.Replace(FormatJsonField(shipperInfoJSON, "certSerial"), ".{4}", "$0 "));
                    }
                }
            }
            MainWindow.SetProgress(25);
        }


        /// <summary>
        /// Prints an XML invoice to Excel
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="waybillType">BLRWBL or BLRDLN</param>
        /// <param name="xmlResponse">XML of ShipTo response</param>
        /// <param name="created">Накладная создана</param>
        /// <param name="change">Требует изменения</param>
        /// <param name="sent">Передана</param>
        /// <param name="received">Получена</param>
        /// <param name="cancelled">Удалена</param>
        /// <returns>Output file name</returns>
        public static String PrintWaybill(String zipFileName, String outputFolder, String xml, String waybillType, String xmlResponse = "", 
            bool created = false, bool change = false, bool sent = false, bool received = false, bool cancelled = false)
        {
            try {
                // The steps must run in this order. Dictionaries are filled before any
                // GetDictValue lookup. xmlDoc is loaded before prepareTemplate reads it for the
                // file name and template choice. The template is copied before the package is
                // opened on outputFile. The fill method runs before Save.
                PrintDictionary.DicHelpers.FillDictionaries();
                xmlDoc.LoadXml(xml);
                // Without a response, xmlDocResponse is replaced by an empty document so that the
                // response checks in the signature and contact code see ChildNodes.Count == 0 and
                // skip.
                if (xmlResponse != "")
                    xmlDocResponse.LoadXml(xmlResponse);
                else
                    xmlDocResponse = new XmlDocument();
                prepareTemplate(waybillType, zipFileName, outputFolder, xmlDoc.OuterXml);
                MainWindow.SetProgress(5);
                // EPPlus opens the existing copied file, so the fill methods edit the template's
                // own sheets.
                excelPackage = new ExcelPackage(new FileInfo(outputFile));

                string status = GetWayBillStatus(created, change, sent, received, cancelled);

                // The same PT00 substring test as in prepareTemplate, here negated, so each branch
                // fills the template that was copied for it.
                if (waybillType == "BLRDLN")
                    fillBLRDLN(status);
                else if (xmlDoc.OuterXml.IndexOf("FieldCode>PT00") <= 0)
                    FillBLRWBL_Standard(status);
                else
                    FillBLRWBL_Milk(status);

                MainWindow.SetProgress(95);
                // Save writes to the copied file. If an exception is thrown earlier, this step is
                // skipped and the catch below releases the package.
                excelPackage.Save();
                excelPackage.Dispose();
                MainWindow.SetProgress(100);
            }
            catch (Exception ex)
            {
                // After any failure the user sees the message in a warning box and nothing is
                // rethrown. Any changes not yet saved are lost, but the copied template may
                // already exist on disk.
                if (excelPackage != null)
                    excelPackage.Dispose();
                System.Windows.MessageBox.Show("Накладная не может быть распечатана.\r\n\r\n" + ex.Message, 
                    "Ошибка печати XML-накладной", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
            }
            // outputFile is returned on both the success and the failure path.
            return outputFile;
        }

        /// <summary>
        /// Standard BLRWBL layout across five template sheets. Sheets 2 and 3 are parallel variants
        /// that receive the same header and goods-line values. Sheet 4 repeats the totals and
        /// contacts, and sheet 5 only has its currency labels adjusted. Goods lines start at row 33
        /// and take two rows each: data, then additional information. Every later row address is
        /// offset by the rows inserted for extra lines.
        /// </summary>
        public static Boolean FillBLRWBL_Standard(string status)
        {
            // Reset so that all lookups below start from the BLRWBL root, whatever type string was
            // passed to PrintWaybill.
            xmlRoot = "BLRWBL";
            // Worksheets are taken by their position in the template, so the template's sheet
            // order must match these indexes.
            ExcelWorksheet sheetWaybill = excelPackage.Workbook.Worksheets[1];
            ExcelWorksheet sheetWaybill2 = excelPackage.Workbook.Worksheets[2];
            ExcelWorksheet sheetWaybill2Country = excelPackage.Workbook.Worksheets[3];
            ExcelWorksheet sheetWaybillContent = excelPackage.Workbook.Worksheets[4];
            ExcelWorksheet sheetDictionaries = excelPackage.Workbook.Worksheets[5];

            SetupWorksheet(sheetWaybill, false, false);
            SetupWorksheet(sheetWaybill2, false, true);
            SetupWorksheet(sheetWaybill2Country, true, true);
            SetupWorksheet(sheetWaybillContent, true, true);
            SetupWorksheet(sheetDictionaries, true, true);

            PrintSignatureInfoLocal(sheetWaybill);

            string currency = GetXMLValue(xmlDoc, "Currency");

            // Notes in roubles keep the template's unit labels. Any other currency has them
            // stripped from the amount headers.
            if (currency != "BYR" & currency != "BYN")
            {
                RemoveRub(sheetWaybill2, "M31");
                RemoveRub(sheetWaybill2, "M31");
                RemoveRub(sheetWaybill2, "O31");
                RemoveRub(sheetWaybill2, "S31");
                RemoveRub(sheetWaybill2, "U31");
                RemoveRub(sheetWaybill2Country, "M31");
                RemoveRub(sheetWaybill2Country, "O31");
                RemoveRub(sheetWaybill2Country, "S31");
                RemoveRub(sheetWaybill2Country, "U31");
                RemoveRub(sheetDictionaries, "F5");
                RemoveRub(sheetDictionaries, "G5");
                RemoveRub(sheetDictionaries, "I5");
                RemoveRub(sheetDictionaries, "J5");
            }

            SetCellValue(sheetWaybill2, sheetWaybill2Country, "E28", GetDictValue(PrintDictionary.DicHelpers.currencies, currency));
            // Builds "name id от date". " от " appears only when there is a date and at least one
            // of name or ID. For example, name "Д", ID "5" and a date give "Д 5 от dd.MM.yyyy",
            // while a date alone gives " dd.MM.yyyy" with a leading space.
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "E23", GetXMLValue(xmlDoc, "ContractName") + " " +
                GetXMLValue(xmlDoc, "ContractID") + (GetXMLValue(xmlDoc, "ContractDate") != "" & (GetXMLValue(xmlDoc, "ContractName") != "" | GetXMLValue(xmlDoc, "ContractID") != "") ? " от " : "") +
                (GetXMLValue(xmlDoc, "ContractDate") != "" ? FormatDate(GetXMLValue(xmlDoc, "ContractDate")) : "")); //contract
            SetCellValue(sheetWaybill, "N8", GetXMLValue(xmlDoc, "FreightPayerName")); //freight payer
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "K17", GetXMLValue(xmlDoc, "FreightPayerName") + "   " + GetXMLValue(xmlDoc, "FreightPayerAddress"));
            SetCellValue(sheetWaybill, "D8", GetXMLValue(xmlDoc, "ShipperName")); //shipper
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "E19", GetXMLValue(xmlDoc, "ShipperName") + ", " + GetXMLValue(xmlDoc, "ShipperAddress"));
            SetCellValue(sheetWaybill, "I8", GetXMLValue(xmlDoc, "ReceiverName")); //receiver
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "E21", GetXMLValue(xmlDoc, "ReceiverName") + ", " + GetXMLValue(xmlDoc, "ReceiverAddress"));
            SetCellValue(sheetWaybill, "D12", FormatDate(GetXMLValue(xmlDoc, "DeliveryNoteDate"))); //delivery note date
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "D11", FormatDate(GetXMLValue(xmlDoc, "DeliveryNoteDate")));
            SetCellValue(sheetWaybill, "S12", GetXMLValue(xmlDoc, "OrderExternalNumber")); //order ext num
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "R11", GetXMLValue(xmlDoc, "OrderExternalNumber"));
            SetCellValue(sheetWaybill, "D6", GetXMLValue(xmlDoc, "ShipperVATRegistrationNumber")); //УНП shipper
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "I5", GetXMLValue(xmlDoc, "ShipperVATRegistrationNumber"));
            SetCellValue(sheetWaybill, "I6", GetXMLValue(xmlDoc, "ReceiverVATRegistrationNumber")); //УНП receiver
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "M5", GetXMLValue(xmlDoc, "ReceiverVATRegistrationNumber"));
            SetCellValue(sheetWaybill, "N6", GetXMLValue(xmlDoc, "FreightPayerVATRegistrationNumber")); //УНП payer
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "R5", GetXMLValue(xmlDoc, "FreightPayerVATRegistrationNumber"));
            MainWindow.SetProgress(30);
            SetCellValue(sheetWaybill, "D7", GetXMLValue(xmlDoc, "ShipperGLN")); //GLN shipper
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "I7", GetXMLValue(xmlDoc, "ShipperGLN"));
            SetCellValue(sheetWaybill, "I7", GetXMLValue(xmlDoc, "ReceiverGLN")); //GLN receiver
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "M7", GetXMLValue(xmlDoc, "ReceiverGLN"));
            SetCellValue(sheetWaybill, "N7", GetXMLValue(xmlDoc, "FreightPayerGLN")); //GLN payer
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "R7", GetXMLValue(xmlDoc, "FreightPayerGLN"));
            SetCellValue(sheetWaybill, "D10", GetXMLValue(xmlDoc, "DeliveryNoteID")); //delivery note id
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "D9", GetXMLValue(xmlDoc, "DeliveryNoteID"));
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "D13", GetXMLValue(xmlDoc, "TransportID"));
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "N13", GetXMLValue(xmlDoc, "TrailerID"));
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "AA13", GetXMLValue(xmlDoc, "WaybillID"));
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "D15", GetXMLValue(xmlDoc, "TransportContact"));
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "P23", GetXMLValue(xmlDoc, "ShipFromAddress"));
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "Z23", GetXMLValue(xmlDoc, "ShipToAddress"));
            MainWindow.SetProgress(35);


            // Empty when the note does not have exactly one line-item container. In that case
            // neither loop below writes a goods line.
            List<XmlNodeList> offersXML = GetXMLOffers(xmlDoc);

            int firstOfferRowIndex = 33;
            int offersCount = offersXML.Count;

            // The template holds one two-row goods-line block at rows 33–34. For each line after
            // the first, two rows are inserted below the previous block, copying the styles of
            // rows 33 and 34. Because inserted rows do not carry the template's merges, the merges
            // are reapplied. For three lines, rows are inserted at 35–36 and then at 37–38.
            for (int i = 0; i < offersXML.Count - 1; i++)
            {
                // i counts the extra blocks, so block i+1 starts 2*(i+1) rows below row 33.
                int newRowIndex = firstOfferRowIndex + 2 + (2 * i);
                sheetWaybill2.InsertRow(newRowIndex, 1, firstOfferRowIndex);
                sheetWaybill2.InsertRow(newRowIndex + 1, 1, firstOfferRowIndex + 1);
                sheetWaybill2Country.InsertRow(newRowIndex, 1, firstOfferRowIndex);
                sheetWaybill2Country.InsertRow(newRowIndex + 1, 1, firstOfferRowIndex + 1);

                sheetWaybill2.Cells["B" + newRowIndex + ":D" + newRowIndex].Merge = true;
                sheetWaybill2Country.Cells["B" + newRowIndex + ":D" + newRowIndex].Merge = true;

                sheetWaybill2.Cells["E" + newRowIndex + ":I" + newRowIndex].Merge = true;
                sheetWaybill2Country.Cells["E" + newRowIndex + ":I" + newRowIndex].Merge = true;

                sheetWaybill2.Cells["K" + newRowIndex + ":L" + newRowIndex].Merge = true;
                sheetWaybill2Country.Cells["K" + newRowIndex + ":L" + newRowIndex].Merge = true;

                sheetWaybill2.Cells["M" + newRowIndex + ":N" + newRowIndex].Merge = true;
                sheetWaybill2Country.Cells["M" + newRowIndex + ":N" + newRowIndex].Merge = true;

                sheetWaybill2.Cells["O" + newRowIndex + ":Q" + newRowIndex].Merge = true;
                sheetWaybill2Country.Cells["O" + newRowIndex + ":Q" + newRowIndex].Merge = true;

                sheetWaybill2.Cells["S" + newRowIndex + ":T" + newRowIndex].Merge = true;
                sheetWaybill2Country.Cells["S" + newRowIndex + ":T" + newRowIndex].Merge = true;

                sheetWaybill2.Cells["U" + newRowIndex + ":W" + newRowIndex].Merge = true;
                sheetWaybill2Country.Cells["U" + newRowIndex + ":W" + newRowIndex].Merge = true;

                sheetWaybill2.Cells["Y" + newRowIndex + ":Z" + newRowIndex].Merge = true;
                sheetWaybill2Country.Cells["Y" + newRowIndex + ":Z" + newRowIndex].Merge = true;

                sheetWaybill2.Cells["AA" + newRowIndex + ":AE" + newRowIndex].Merge = true;
                sheetWaybill2Country.Cells["AA" + newRowIndex + ":AE" + newRowIndex].Merge = true;

                sheetWaybill2.Cells["B" + (newRowIndex + 1) + ":AE" + (newRowIndex + 1)].Merge = true;
                sheetWaybill2Country.Cells["B" + (newRowIndex + 1) + ":AE" + (newRowIndex + 1)].Merge = true;
            }

            // firstOfferRowIndex now walks through the blocks: the data row first, then the
            // information row. It rises by two for each goods line.
            foreach (XmlNodeList offerXML in offersXML)
            {

                SetCellValue(sheetWaybill2, sheetWaybill2Country, "A" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemNumber", offerXML));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "B" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemID", offerXML));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "E" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemName", offerXML));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "J" + firstOfferRowIndex, GetDictValue(PrintDictionary.DicHelpers.measureUnits, GetXMLValue(xmlDoc, "LineItemQuantityUOM", offerXML)));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "K" + firstOfferRowIndex, GetXMLValue(xmlDoc, "QuantityDespatched", offerXML));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "M" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemPrice", offerXML));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "O" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemAmountWithoutCharges", offerXML));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "R" + firstOfferRowIndex, GetXMLValue(xmlDoc, "TaxRate", offerXML));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "S" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemAmountCharges", offerXML));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "U" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemAmount", offerXML));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "X" + firstOfferRowIndex, GetXMLValue(xmlDoc, "DespatchUnitQuantityDespatched", offerXML));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "Y" + firstOfferRowIndex, GetXMLValue(xmlDoc, "GrossWeightValue", offerXML));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "AA" + firstOfferRowIndex, GetXMLValue(xmlDoc, "AdditionalInformation", offerXML));
                // Only the name column's height is fitted to the name text, using a 200-unit
                // measurement width.
                SetAutoHeight(sheetWaybill2.Cells["E" + firstOfferRowIndex], sheetWaybill2.Row(firstOfferRowIndex), 200);
                SetAutoHeight(sheetWaybill2Country.Cells["E" + firstOfferRowIndex], sheetWaybill2Country.Row(firstOfferRowIndex), 200);
                firstOfferRowIndex++;

                // The information row spans B:AE, so it is measured with the much wider width of
                // 1570.
                string addInfo = GetAdditionalInfo(offerXML);
                if (addInfo != "")
                {
                    SetCellValue(sheetWaybill2, sheetWaybill2Country, "B" + firstOfferRowIndex, addInfo);
                    SetAutoHeight(sheetWaybill2.Cells["B" + firstOfferRowIndex], sheetWaybill2.Row(firstOfferRowIndex), 1570);
                    SetAutoHeight(sheetWaybill2Country.Cells["B" + firstOfferRowIndex], sheetWaybill2Country.Row(firstOfferRowIndex), 1570);
                }
                else
                {
                    // A line with no additional information hides its second row instead of
                    // leaving it blank.
                    sheetWaybill2.Row(firstOfferRowIndex).Style.Hidden = true;
                    sheetWaybill2Country.Row(firstOfferRowIndex).Style.Hidden = true;
                }
                firstOfferRowIndex++;
            }
            MainWindow.SetProgress(40);

            // Each goods line after the first pushes everything below by two rows. For three lines
            // the shift is 4, so the totals row 35 moves to 39.
            int rowShift = (offersCount - 1) * 2;
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "K" + (35 + rowShift), GetXMLValue(xmlDoc, "TotalLineItemQuantity"));
            string totalAmountCharges = GetXMLValue(xmlDoc, "TotalAmountCharges");
            if (totalAmountCharges != "")
            {
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "S" + (35 + rowShift), totalAmountCharges);
                // The amount is split at the decimal point. The integer part goes through
                // NumberUtils.NumberConverions.DoInt into column F, and the fraction goes to Z as
                // written. "1234.56" gives "1234" and "56", and an amount without a point gives
                // "00" for the fraction.
                string[] totalAmountChargesParts = totalAmountCharges.Split(new[] { '.' });
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "F" + (38 + rowShift), NumberUtils.NumberConverions.DoInt(totalAmountChargesParts[0], true));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "Z" + (38 + rowShift), totalAmountChargesParts.Length > 1 ? totalAmountChargesParts[1] : "00");
            }
            MainWindow.SetProgress(45);
            string totalAmount = GetXMLValue(xmlDoc, "TotalAmount");
            if (totalAmount != "")
            {
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "U" + (35 + rowShift), totalAmount);
                string[] totalAmountParts = totalAmount.Split(new[] { '.' });
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "F" + (40 + rowShift), NumberUtils.NumberConverions.DoInt(totalAmountParts[0], true));
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "Z" + (40 + rowShift), totalAmountParts.Length > 1 ? totalAmountParts[1] : "00");
            }
            MainWindow.SetProgress(50);
            // The quantity total goes to the parallel sheets as written and to sheet 2 and sheet 4
            // after conversion by DoFloat.
            string totalQuantity = GetXMLValue(xmlDoc, "TotalDespatchUnitQuantity");
            if (totalQuantity != "")
            {
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "X" + (35 + rowShift), totalQuantity);
                SetCellValue(sheetWaybill2, "V" + (43 + rowShift), NumberUtils.NumberConverions.DoFloat(totalQuantity));
                SetCellValue(sheetWaybillContent, "V1", NumberUtils.NumberConverions.DoFloat(totalQuantity));
            }
            
            MainWindow.SetProgress(55);
            string totalWeight = GetXMLValue(xmlDoc, "TotalGrossWeight");
            if (totalWeight != "")
            {
                SetCellValue(sheetWaybill2, sheetWaybill2Country, "Y" + (35 + rowShift), totalWeight);
                SetCellValue(sheetWaybill2, "D" + (43 + rowShift), NumberUtils.NumberConverions.DoFloat(totalWeight, true, "т"));
                SetCellValue(sheetWaybillContent, "D1", NumberUtils.NumberConverions.DoFloat(totalWeight, true, "т"));
            }
                
            MainWindow.SetProgress(60);
            SetCellValue(sheetWaybill2, sheetWaybill2Country, "O" + (35 + rowShift), GetXMLValue(xmlDoc, "TotalAmountWithoutCharges"));
            SetCellValue(sheetWaybill2, "D" + (45 + rowShift), GetXMLValue(xmlDoc, "ShipperContact"));
            SetCellValue(sheetWaybillContent, "D3", GetXMLValue(xmlDoc, "ShipperContact"));

            SetCellValue(sheetWaybill2, "D" + (50 + rowShift), GetXMLValue(xmlDoc, "SealID"));
            SetCellValue(sheetWaybillContent, "D8", GetXMLValue(xmlDoc, "SealID"));

            SetCellValue(sheetWaybill2, "E" + (48 + rowShift), GetXMLValue(xmlDoc, "ShipFromContact"));
            SetCellValue(sheetWaybillContent, "E6", GetXMLValue(xmlDoc, "ShipFromContact")); //Отправил 

            SetCellValue(sheetWaybill2, "V" + (45 + rowShift), GetXMLValue(xmlDoc, "DeliveryContact"));
            SetCellValue(sheetWaybillContent, "V3", GetXMLValue(xmlDoc, "DeliveryContact"));

            SetCellValue(sheetWaybill2, "AA" + (48 + rowShift), GetXMLValue(xmlDoc, "PartyIssuingProxyName"));
            SetCellValue(sheetWaybillContent, "AA6", GetXMLValue(xmlDoc, "PartyIssuingProxyName")); //Выдал доверенность

            // The receiving contact comes only from a BLRWBR response. Without a response these
            // cells get "".
            SetCellValue(sheetWaybill2, "U" + (50 + rowShift), GetXMLValue(xmlDocResponse, "ShipToContact", xmlDocResponse.SelectNodes("BLRWBR")));
            SetCellValue(sheetWaybillContent, "U8", GetXMLValue(xmlDocResponse, "ShipToContact", xmlDocResponse.SelectNodes("BLRWBR")));

            MainWindow.SetProgress(65);
            SetCellValue(sheetWaybill2, "S" + (52 + rowShift), GetXMLValue(xmlDoc, "ReceiverSealID"));
            SetCellValue(sheetWaybillContent, "S10", GetXMLValue(xmlDoc, "ReceiverSealID"));

            string doverennost = GetXMLValue(xmlDoc, "ProxyID") + "   " + (GetXMLValue(xmlDoc, "ProxyDate") != "" ? FormatDate(GetXMLValue(xmlDoc, "ProxyDate")) : "");
            SetCellValue(sheetWaybill2, "T" + (48 + rowShift), doverennost); 
            SetCellValue(sheetWaybillContent, "T6", doverennost);
            MainWindow.SetProgress(70);

            // Accompanying documents are direct Document children of DeliveryNote. Each is printed
            // as "name номер id от date", with the number and date parts only when present, and
            // the documents are joined with "; ".
            List<XmlNode> documentsXML = GetXMLChildNodes("Document", xmlDoc.SelectNodes(xmlRoot + "/DeliveryNote"));
            List<string> docsList = new List<string>();
            foreach (XmlNode documentXML in documentsXML)
            {
                docsList.Add(GetXMLValue(xmlDoc, "DocumentName", documentXML.ChildNodes) +
                    (GetXMLValue(xmlDoc, "DocumentID", documentXML.ChildNodes) != "" ? " номер " + GetXMLValue(xmlDoc, "DocumentID", documentXML.ChildNodes) : "") +
                    (GetXMLValue(xmlDoc, "DocumentDate", documentXML.ChildNodes) != "" ? " от " + FormatDate(GetXMLValue(xmlDoc, "DocumentDate", documentXML.ChildNodes)) : ""));
            }
            // With no documents the cells receive "" and SetAutoHeight leaves their rows
            // unchanged.
            string docsString = String.Join("; ", docsList);
            SetCellValue(sheetWaybill2, "G" + (77 + rowShift), docsString);
            SetCellValue(sheetWaybillContent, "G35", docsString);

            SetAutoHeight(sheetWaybill2.Cells["G" + (77 + rowShift)], sheetWaybill2.Row(77 + rowShift), 1320);
            SetAutoHeight(sheetWaybillContent.Cells["G35"], sheetWaybillContent.Row(35), 1320);
            MainWindow.SetProgress(80);

            // Every document-level ExtraField is printed as "name: value; ". The milk layout
            // instead prints only the codes FilterMilkExtra lets through.
            List<XmlNode> extrasXML = GetXMLChildNodes("ExtraField", xmlDoc.SelectNodes(xmlRoot + "/DeliveryNote"));
            string extraString = "";
            foreach (XmlNode extraXML in extrasXML)
            {
                extraString += GetXMLValue(xmlDoc, "FieldName", extraXML.ChildNodes) + ": " + GetXMLValue(xmlDoc, "FieldValue", extraXML.ChildNodes) + "; ";
            }
            SetCellValue(sheetWaybill2, "G" + (79 + rowShift), extraString);
            SetCellValue(sheetWaybillContent, "G37", extraString);

            SetAutoHeight(sheetWaybill2.Cells["G" + (79 + rowShift)], sheetWaybill2.Row(79 + rowShift), 1320);
            SetAutoHeight(sheetWaybillContent.Cells["G37"], sheetWaybillContent.Row(37), 1320);
            MainWindow.SetProgress(85);
            
            return true;
        }

        /// <summary>
        /// Single-line milk layout on two template sheets with fixed cell addresses and no row
        /// insertion. Many values come from coded extra fields, read through GetXMLExtra, rather
        /// than from named elements. Extra fields at document level and at goods-line level are
        /// looked up separately.
        /// </summary>
        public static Boolean FillBLRWBL_Milk(string status)
        {
            xmlRoot = "BLRWBL";
            ExcelWorksheet sheetWaybill = excelPackage.Workbook.Worksheets[1];
            ExcelWorksheet sheetWaybill2 = excelPackage.Workbook.Worksheets[2];

            SetupWorksheet(sheetWaybill, false, false);
            SetupWorksheet(sheetWaybill2, true, false);

            PrintSignatureInfoLocal(sheetWaybill);

            string currency = GetXMLValue(xmlDoc, "Currency");

            // Document-level ExtraField nodes, used for the PW and PR codes and for the free-text
            // list at the end.
            List<XmlNode> extrasXML = GetXMLChildNodes("ExtraField", xmlDoc.SelectNodes(xmlRoot + "/DeliveryNote"));

            SetCellValue(sheetWaybill2, "D32", GetDictValue(PrintDictionary.DicHelpers.currencies, currency));
            SetCellValue(sheetWaybill2, "D23", GetXMLValue(xmlDoc, "ContractName") + " " +
                GetXMLValue(xmlDoc, "ContractID") + (GetXMLValue(xmlDoc, "ContractDate") != "" & (GetXMLValue(xmlDoc, "ContractName") != "" | GetXMLValue(xmlDoc, "ContractID") != "") ? " от " : "") +
                (GetXMLValue(xmlDoc, "ContractDate") != "" ? FormatDate(GetXMLValue(xmlDoc, "ContractDate")) : "")); //contract
            SetCellValue(sheetWaybill, "N8", GetXMLValue(xmlDoc, "FreightPayerName")); //freight payer
            SetCellValue(sheetWaybill2, "I17", GetXMLValue(xmlDoc, "FreightPayerName") + "   " + GetXMLValue(xmlDoc, "FreightPayerAddress"));
            SetCellValue(sheetWaybill, "D8", GetXMLValue(xmlDoc, "ShipperName")); //shipper
            SetCellValue(sheetWaybill2, "D19", GetXMLValue(xmlDoc, "ShipperName") + ", " + GetXMLValue(xmlDoc, "ShipperAddress"));
            SetCellValue(sheetWaybill, "I8", GetXMLValue(xmlDoc, "ReceiverName")); //receiver
            SetCellValue(sheetWaybill2, "D21", GetXMLValue(xmlDoc, "ReceiverName") + ", " + GetXMLValue(xmlDoc, "ReceiverAddress"));
            SetCellValue(sheetWaybill, "D12", FormatDate(GetXMLValue(xmlDoc, "DeliveryNoteDate"))); //delivery note date
            SetCellValue(sheetWaybill2, "D11", FormatDate(GetXMLValue(xmlDoc, "DeliveryNoteDate")));
            SetCellValue(sheetWaybill, "S12", GetXMLValue(xmlDoc, "OrderExternalNumber")); //order ext num
            SetCellValue(sheetWaybill2, "R11", GetXMLValue(xmlDoc, "OrderExternalNumber"));
            SetCellValue(sheetWaybill, "D6", GetXMLValue(xmlDoc, "ShipperVATRegistrationNumber")); //УНП shipper
            SetCellValue(sheetWaybill2, "I5", GetXMLValue(xmlDoc, "ShipperVATRegistrationNumber"));
            SetCellValue(sheetWaybill, "I6", GetXMLValue(xmlDoc, "ReceiverVATRegistrationNumber")); //УНП receiver
            SetCellValue(sheetWaybill2, "M5", GetXMLValue(xmlDoc, "ReceiverVATRegistrationNumber"));
            SetCellValue(sheetWaybill, "N6", GetXMLValue(xmlDoc, "FreightPayerVATRegistrationNumber")); //УНП payer
            SetCellValue(sheetWaybill2, "R5", GetXMLValue(xmlDoc, "FreightPayerVATRegistrationNumber"));
            MainWindow.SetProgress(30);
            SetCellValue(sheetWaybill, "D7", GetXMLValue(xmlDoc, "ShipperGLN")); //GLN shipper
            SetCellValue(sheetWaybill2, "I7", GetXMLValue(xmlDoc, "ShipperGLN"));
            SetCellValue(sheetWaybill, "I7", GetXMLValue(xmlDoc, "ReceiverGLN")); //GLN receiver
            SetCellValue(sheetWaybill2, "M7", GetXMLValue(xmlDoc, "ReceiverGLN"));
            SetCellValue(sheetWaybill, "N7", GetXMLValue(xmlDoc, "FreightPayerGLN")); //GLN payer
            SetCellValue(sheetWaybill2, "R7", GetXMLValue(xmlDoc, "FreightPayerGLN"));
            SetCellValue(sheetWaybill, "D10", GetXMLValue(xmlDoc, "DeliveryNoteID")); //delivery note id
            SetCellValue(sheetWaybill2, "D9", GetXMLValue(xmlDoc, "DeliveryNoteID"));
            SetCellValue(sheetWaybill2, "D13", GetXMLValue(xmlDoc, "TransportID"));
            SetCellValue(sheetWaybill2, "K13", GetXMLValue(xmlDoc, "TrailerID"));
            SetCellValue(sheetWaybill2, "AA13", GetXMLValue(xmlDoc, "WaybillID"));
            SetCellValue(sheetWaybill2, "D15", GetXMLValue(xmlDoc, "TransportContact"));
            // Codes that match no extra field write "" into their cells.
            SetCellValue(sheetWaybill2, "S13", GetXMLExtra(extrasXML, "PW0002"));
            SetCellValue(sheetWaybill2, "X15", GetXMLExtra(extrasXML, "PW0001"));
            SetCellValue(sheetWaybill2, "S23", GetXMLExtra(extrasXML, "PW0005"));
            SetCellValue(sheetWaybill2, "D25", GetXMLValue(xmlDoc, "ShipFromAddress"));
            // This cell collects every PW0007 value, not just the first.
            SetCellValue(sheetWaybill2, "A27", GetXMLExtraALL(extrasXML, "PW0007"));
            SetCellValue(sheetWaybill2, "D29", GetXMLValue(xmlDoc, "ShipToAddress"));
            MainWindow.SetProgress(35);

            // Only the first goods line is printed. First throws when there are no lines, and
            // PrintWaybill reports that as a print error.
            XmlNodeList offerXML = GetXMLOffers(xmlDoc).First();
            // Line-level extra fields, kept apart from the document-level ones because the same
            // codes can appear at both levels. PR0002, for example, is read here for AD43 and from
            // the document list for X51.
            List<XmlNode> offerExtrasXML = GetXMLChildNodes("LineItemExtraField", offerXML);

            SetCellValue(sheetWaybill2, "E36", GetXMLValue(xmlDoc, "LineItemName", offerXML));
            SetCellValue(sheetWaybill2, "E38", GetXMLValue(xmlDoc, "LineItemSupplierID", offerXML));
            SetCellValue(sheetWaybill2, "P38", GetXMLValue(xmlDoc, "LineItemBuyerID", offerXML));
            SetCellValue(sheetWaybill2, "O36", GetXMLValue(xmlDoc, "TaxRate", offerXML));
            SetCellValue(sheetWaybill2, "S36", GetXMLValue(xmlDoc, "LineItemPrice", offerXML));
            SetCellValue(sheetWaybill2, "AA38", GetXMLExtra(offerExtrasXML, "PR0020"));
            SetCellValue(sheetWaybill2, "AB36", GetXMLExtra(offerExtrasXML, "PW0008"));

            // Rows 42 and 43 each map one coded field of the goods line to each column.
            SetCellValue(sheetWaybill2, "C42", GetXMLExtra(offerExtrasXML, "PT0001"));
            SetCellValue(sheetWaybill2, "E42", GetXMLExtra(offerExtrasXML, "PT0002"));
            SetCellValue(sheetWaybill2, "I42", GetXMLExtra(offerExtrasXML, "PT0003"));
            MainWindow.SetProgress(40);
            SetCellValue(sheetWaybill2, "K42", GetXMLExtra(offerExtrasXML, "PT0004"));
            SetCellValue(sheetWaybill2, "M42", GetXMLExtra(offerExtrasXML, "PT0005"));
            SetCellValue(sheetWaybill2, "O42", GetXMLExtra(offerExtrasXML, "PT0006"));
            SetCellValue(sheetWaybill2, "S42", GetXMLExtra(offerExtrasXML, "PT0007"));
            SetCellValue(sheetWaybill2, "U42", GetXMLExtra(offerExtrasXML, "PT0008"));
            SetCellValue(sheetWaybill2, "V42", GetXMLExtra(offerExtrasXML, "PT0009"));
            SetCellValue(sheetWaybill2, "X42", GetXMLValue(xmlDoc, "DespatchUnitQuantityDespatched", offerXML));
            SetCellValue(sheetWaybill2, "Z42", GetXMLValue(xmlDoc, "GrossWeightValue", offerXML));
            SetCellValue(sheetWaybill2, "AB42", GetXMLExtra(offerExtrasXML, "PT0010"));
            SetCellValue(sheetWaybill2, "AD42", GetXMLValue(xmlDoc, "QuantityDespatched", offerXML));
            MainWindow.SetProgress(45);
            SetCellValue(sheetWaybill2, "AE42", GetXMLExtra(offerExtrasXML, "PT0011"));

            SetCellValue(sheetWaybill2, "C43", GetXMLExtra(offerExtrasXML, "PR0005"));
            SetCellValue(sheetWaybill2, "E43", GetXMLExtra(offerExtrasXML, "PR0006"));
            SetCellValue(sheetWaybill2, "I43", GetXMLExtra(offerExtrasXML, "PR0007"));
            SetCellValue(sheetWaybill2, "K43", GetXMLExtra(offerExtrasXML, "PR0008"));
            MainWindow.SetProgress(50);
            SetCellValue(sheetWaybill2, "M43", GetXMLExtra(offerExtrasXML, "PR0009"));
            SetCellValue(sheetWaybill2, "O43", GetXMLExtra(offerExtrasXML, "PR0010"));
            SetCellValue(sheetWaybill2, "S43", GetXMLExtra(offerExtrasXML, "PR0011"));
            SetCellValue(sheetWaybill2, "U43", GetXMLExtra(offerExtrasXML, "PR0012"));
            SetCellValue(sheetWaybill2, "V43", GetXMLExtra(offerExtrasXML, "PR0013"));
            MainWindow.SetProgress(55);
            SetCellValue(sheetWaybill2, "X43", GetXMLExtra(offerExtrasXML, "PR0015"));
            SetCellValue(sheetWaybill2, "Z43", GetXMLExtra(offerExtrasXML, "PR0016"));
            SetCellValue(sheetWaybill2, "AB43", GetXMLExtra(offerExtrasXML, "PR0014"));
            SetCellValue(sheetWaybill2, "AD43", GetXMLExtra(offerExtrasXML, "PR0002"));
            SetCellValue(sheetWaybill2, "AE43", GetXMLExtra(offerExtrasXML, "PR0021"));

            MainWindow.SetProgress(60);
            SetCellValue(sheetWaybill2, "E44", GetXMLValue(xmlDoc, "TotalAmountWithoutCharges"));
            SetCellValue(sheetWaybill2, "M44", GetXMLValue(xmlDoc, "TotalAmountCharges"));
            SetCellValue(sheetWaybill2, "X44", GetXMLValue(xmlDoc, "TotalAmount"));

            SetCellValue(sheetWaybill2, "E47", GetXMLExtra(extrasXML, "PR0017"));
            SetCellValue(sheetWaybill2, "M47", GetXMLExtra(extrasXML, "PR0018"));
            SetCellValue(sheetWaybill2, "X47", GetXMLExtra(extrasXML, "PR0019"));

            MainWindow.SetProgress(70);
            // TotalLineItemQuantity is divided by 1000 and passed to DoFloat with the "кг" unit.
            // For example, "1500" becomes "1.5".
            string temp = GetXMLValue(xmlDoc, "TotalLineItemQuantity");
            if (temp != "")
            {
                // The cloned invariant culture fixes "." as the decimal separator for both parsing
                // and formatting, whatever the machine's locale.
                var culture = (CultureInfo) CultureInfo.InvariantCulture.Clone();
                culture.NumberFormat.NumberDecimalSeparator = ".";
                // NumberStyles.AllowDecimalPoint allows only digits and a point. A sign, thousands
                // separators or surrounding spaces make Double.Parse throw, which fails the print.
                SetCellValue(sheetWaybill2, "D49", NumberUtils.NumberConverions.DoFloat((Double.Parse(temp, NumberStyles.AllowDecimalPoint, culture) / 1000).ToString(culture), true, "кг"));
            }
            temp = GetXMLValue(xmlDoc, "TotalDespatchUnitQuantity");
            if (temp != "")
                SetCellValue(sheetWaybill2, "E51", NumberUtils.NumberConverions.DoFloat(temp));
            // The document-level PR0002 value gets the same divide-by-1000 conversion into X51.
            temp = GetXMLExtra(extrasXML, "PR0002");
            if (temp != "")
            {
                var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                culture.NumberFormat.NumberDecimalSeparator = ".";
                SetCellValue(sheetWaybill2, "X51", NumberUtils.NumberConverions.DoFloat((Double.Parse(temp, NumberStyles.AllowDecimalPoint, culture) / 1000).ToString(culture), true, "кг"));
            }
            SetCellValue(sheetWaybill2, "D53", GetXMLValue(xmlDoc, "ShipperContact"));
            SetCellValue(sheetWaybill2, "V53", GetXMLExtra(extrasXML, "PR0003"));
            SetCellValue(sheetWaybill2, "E55", GetXMLValue(xmlDoc, "ShipFromContact"));
            SetCellValue(sheetWaybill2, "D57", GetXMLValue(xmlDoc, "SealID"));
            MainWindow.SetProgress(75);
            // As in the standard layout, the receiving contact comes only from a BLRWBR response.
            SetCellValue(sheetWaybill2, "V55", GetXMLValue(xmlDocResponse, "ShipToContact", xmlDocResponse.SelectNodes("BLRWBR")));
            SetCellValue(sheetWaybill2, "H59", GetXMLExtra(extrasXML, "PW0003"));
            SetCellValue(sheetWaybill2, "T57", GetXMLValue(xmlDoc, "ReceiverSealID"));
            SetCellValue(sheetWaybill2, "E61", GetXMLValue(xmlDoc, "DeliveryContact"));
            SetCellValue(sheetWaybill2, "V61", GetXMLExtra(extrasXML, "PR0001"));


            temp = GetXMLValue(xmlDoc, "ProxyID") + "   " + (GetXMLValue(xmlDoc, "ProxyDate") != "" ? FormatDate(GetXMLValue(xmlDoc, "ProxyDate")) : "");
            SetCellValue(sheetWaybill2, "D63", temp); 
            SetCellValue(sheetWaybill2, "K63", GetXMLValue(xmlDoc, "PartyIssuingProxyName"));
            MainWindow.SetProgress(80);

            List<XmlNode> documentsXML = GetXMLChildNodes("Document", xmlDoc.SelectNodes(xmlRoot + "/DeliveryNote"));
            List<string> docsList = new List<string>();
            foreach (XmlNode documentXML in documentsXML)
            {
                docsList.Add(GetXMLValue(xmlDoc, "DocumentName", documentXML.ChildNodes) +
                    (GetXMLValue(xmlDoc, "DocumentID", documentXML.ChildNodes) != "" ? " номер " + GetXMLValue(xmlDoc, "DocumentID", documentXML.ChildNodes) : "") +
                    (GetXMLValue(xmlDoc, "DocumentDate", documentXML.ChildNodes) != "" ? " от " + FormatDate(GetXMLValue(xmlDoc, "DocumentDate", documentXML.ChildNodes)) : ""));
            }
            string docsString = String.Join("; ", docsList);
            SetCellValue(sheetWaybill2, "G87", docsString);
            SetAutoHeight(sheetWaybill2.Cells["G87"], sheetWaybill2.Row(87), 1300);

            string extraString = "";
            // Unlike the other layouts, only extra fields not excluded by FilterMilkExtra are
            // listed here, because the excluded codes already have their own cells above.
            foreach (XmlNode node in FilterMilkExtra(extrasXML))
                extraString += GetXMLValue(xmlDoc, "FieldName", node.ChildNodes) + ": " + GetXMLValue(xmlDoc, "FieldValue", node.ChildNodes) + "; ";
            SetCellValue(sheetWaybill2, "G89", extraString);
            SetAutoHeight(sheetWaybill2.Cells["G89"], sheetWaybill2.Row(89), 1300);
            MainWindow.SetProgress(85);

            return true;
        }
        
        /// <summary>
        /// BLRDLN layout on three template sheets. It follows the same scheme as the standard
        /// layout but with a single goods-line sheet. Lines start at row 27 in two-row blocks and
        /// every later row is offset by the inserted rows. The receiver's contact is read from the
        /// note itself, not from the response.
        /// </summary>
        public static Boolean fillBLRDLN(string status)
        {
            // Ensures lookups start from the BLRDLN root.
            xmlRoot = "BLRDLN";
            ExcelWorksheet sheetWaybill = excelPackage.Workbook.Worksheets[1];
            ExcelWorksheet sheetWaybillContent = excelPackage.Workbook.Worksheets[2];
            ExcelWorksheet sheetDictionaries = excelPackage.Workbook.Worksheets[3];

            SetupWorksheet(sheetWaybill, false, false);
            SetupWorksheet(sheetWaybillContent, false, false);
            SetupWorksheet(sheetDictionaries, false, false);

            PrintSignatureInfoLocal(sheetWaybill);

            string currency = GetXMLValue(xmlDoc, "Currency");

            // The same currency rule as in the standard layout, applied to this template's header
            // cells at row 25 and on the third sheet.
            if (currency != "BYR" & currency != "BYN")
            {
                RemoveRub(sheetWaybillContent, "M25");
                RemoveRub(sheetWaybillContent, "O25");
                RemoveRub(sheetWaybillContent, "S25");
                RemoveRub(sheetWaybillContent, "U25");
                RemoveRub(sheetDictionaries, "F5");
                RemoveRub(sheetDictionaries, "G5");
                RemoveRub(sheetDictionaries, "I5");
                RemoveRub(sheetDictionaries, "J5");
            }

            SetCellValue(sheetWaybillContent, "E22", GetDictValue(PrintDictionary.DicHelpers.currencies, currency));
            SetCellValue(sheetWaybill, "D10", GetXMLValue(xmlDoc, "DeliveryNoteID")); // ID накладной
            SetCellValue(sheetWaybillContent, "E9", GetXMLValue(xmlDoc, "DeliveryNoteID"));
            SetCellValue(sheetWaybill, "D12", FormatDate(GetXMLValue(xmlDoc, "DeliveryNoteDate"))); //Delivery note date
            SetCellValue(sheetWaybillContent, "E11", FormatDate(GetXMLValue(xmlDoc, "DeliveryNoteDate")));
            SetCellValue(sheetWaybill, "S12", GetXMLValue(xmlDoc, "OrderExternalNumber")); //Order external number
            SetCellValue(sheetWaybillContent, "S11", GetXMLValue(xmlDoc, "OrderExternalNumber"));
            SetCellValue(sheetWaybillContent, "E19", GetXMLValue(xmlDoc, "ContractName") + " " +
                GetXMLValue(xmlDoc, "ContractID") + (GetXMLValue(xmlDoc, "ContractDate") != "" & (GetXMLValue(xmlDoc, "ContractName") != "" | GetXMLValue(xmlDoc, "ContractID") != "") ? " от " : "") +
                (GetXMLValue(xmlDoc, "ContractDate") != "" ? FormatDate(GetXMLValue(xmlDoc, "ContractDate")) : "")); //contract
            MainWindow.SetProgress(30);
            SetCellValue(sheetWaybill, "D8", GetXMLValue(xmlDoc, "ShipperName")); //Shipper name
            SetCellValue(sheetWaybillContent, "E13", GetXMLValue(xmlDoc, "ShipperName") + ", " + GetXMLValue(xmlDoc, "ShipperAddress"));
            SetCellValue(sheetWaybill, "I8", GetXMLValue(xmlDoc, "ReceiverName")); //Receiver name
            SetCellValue(sheetWaybillContent, "E16", GetXMLValue(xmlDoc, "ReceiverName") + ", " + GetXMLValue(xmlDoc, "ReceiverAddress"));
            SetCellValue(sheetWaybill, "D6", GetXMLValue(xmlDoc, "ShipperVATRegistrationNumber")); // Shipper VATRegistrationNumber
            SetCellValue(sheetWaybillContent, "I5", GetXMLValue(xmlDoc, "ShipperVATRegistrationNumber"));
            SetCellValue(sheetWaybill, "I6", GetXMLValue(xmlDoc, "ReceiverVATRegistrationNumber")); // Receiver VATRegistrationNumber
            SetCellValue(sheetWaybillContent, "M5", GetXMLValue(xmlDoc, "ReceiverVATRegistrationNumber"));
            SetCellValue(sheetWaybill, "D7", GetXMLValue(xmlDoc, "ShipperGLN")); // Shipper GLN
            SetCellValue(sheetWaybillContent, "I7", GetXMLValue(xmlDoc, "ShipperGLN"));
            SetCellValue(sheetWaybill, "I7", GetXMLValue(xmlDoc, "ReceiverGLN")); // Receiver GLN
            SetCellValue(sheetWaybillContent, "M7", GetXMLValue(xmlDoc, "ReceiverGLN"));
            MainWindow.SetProgress(35);


            List<XmlNodeList> offersXML = GetXMLOffers(xmlDoc);

            // Row 27 holds the template's data row and row 28 its information row.
            int firstOfferRowIndex = 27;
            int offersCount = offersXML.Count;

            // For each extra goods line, two rows are inserted after the previous block, copying
            // rows 27 and 28. The merges are then rebuilt up to column AD, the width of this
            // template.
            for (int i = 0; i < offersXML.Count - 1; i++)
            {
                int newRowIndex = firstOfferRowIndex + 2 + (2 * i);
                sheetWaybillContent.InsertRow(newRowIndex, 1, firstOfferRowIndex);
                sheetWaybillContent.InsertRow(newRowIndex + 1, 1, firstOfferRowIndex + 1);

                sheetWaybillContent.Cells["B" + newRowIndex + ":D" + newRowIndex].Merge = true;
                sheetWaybillContent.Cells["E" + newRowIndex + ":I" + newRowIndex].Merge = true;
                sheetWaybillContent.Cells["K" + newRowIndex + ":L" + newRowIndex].Merge = true;
                sheetWaybillContent.Cells["M" + newRowIndex + ":N" + newRowIndex].Merge = true;
                sheetWaybillContent.Cells["O" + newRowIndex + ":Q" + newRowIndex].Merge = true;
                sheetWaybillContent.Cells["S" + newRowIndex + ":T" + newRowIndex].Merge = true;
                sheetWaybillContent.Cells["U" + newRowIndex + ":W" + newRowIndex].Merge = true;
                sheetWaybillContent.Cells["X" + newRowIndex + ":AD" + newRowIndex].Merge = true;
                sheetWaybillContent.Cells["B" + (newRowIndex + 1) + ":AD" + (newRowIndex + 1)].Merge = true;
            }

            foreach (XmlNodeList offerXML in offersXML)
            {

                SetCellValue(sheetWaybillContent, "A" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemNumber", offerXML));
                SetCellValue(sheetWaybillContent, "B" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemID", offerXML));
                SetCellValue(sheetWaybillContent, "E" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemName", offerXML));
                SetCellValue(sheetWaybillContent, "J" + firstOfferRowIndex, GetDictValue(PrintDictionary.DicHelpers.measureUnits, GetXMLValue(xmlDoc, "LineItemQuantityUOM", offerXML)));
                SetCellValue(sheetWaybillContent, "K" + firstOfferRowIndex, GetXMLValue(xmlDoc, "QuantityDespatched", offerXML));
                SetCellValue(sheetWaybillContent, "M" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemPrice", offerXML));
                SetCellValue(sheetWaybillContent, "O" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemAmountWithoutCharges", offerXML));
                SetCellValue(sheetWaybillContent, "R" + firstOfferRowIndex, GetXMLValue(xmlDoc, "TaxRate", offerXML));
                SetCellValue(sheetWaybillContent, "S" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemAmountCharges", offerXML));
                SetCellValue(sheetWaybillContent, "U" + firstOfferRowIndex, GetXMLValue(xmlDoc, "LineItemAmount", offerXML));
                SetCellValue(sheetWaybillContent, "X" + firstOfferRowIndex, GetXMLValue(xmlDoc, "AdditionalInformation", offerXML));
                SetAutoHeight(sheetWaybillContent.Cells["E" + firstOfferRowIndex], sheetWaybillContent.Row(firstOfferRowIndex), 208);
                firstOfferRowIndex++;

                string addInfo = GetAdditionalInfo(offerXML);
                if (addInfo != "")
                {
                    SetCellValue(sheetWaybillContent, "B" + firstOfferRowIndex, addInfo);
                    SetAutoHeight(sheetWaybillContent.Cells["B" + firstOfferRowIndex], sheetWaybillContent.Row(firstOfferRowIndex), 1350);
                }
                else
                    sheetWaybillContent.Row(firstOfferRowIndex).Style.Hidden = true;
                // CustomHeight is cleared on the information row, whether it was filled or hidden.
                sheetWaybillContent.Row(firstOfferRowIndex).CustomHeight = false;
                firstOfferRowIndex++;
            }
            MainWindow.SetProgress(50);

            // Totals start at row 29 in the template. With two goods lines the shift is 2, so they
            // are written to row 31.
            int rowShift = (offersCount - 1) * 2;
            SetCellValue(sheetWaybillContent, "K" + (29 + rowShift), GetXMLValue(xmlDoc, "TotalLineItemQuantity"));
            SetCellValue(sheetWaybillContent, "O" + (29 + rowShift), GetXMLValue(xmlDoc, "TotalAmountWithoutCharges"));
            string totalAmountCharges = GetXMLValue(xmlDoc, "TotalAmountCharges");
            if (totalAmountCharges != "")
            {
                SetCellValue(sheetWaybillContent, "S" + (29 + rowShift), totalAmountCharges);
                string[] totalAmountChargesParts = totalAmountCharges.Split(new[] { '.' });
                SetCellValue(sheetWaybillContent, "F" + (32 + rowShift), NumberUtils.NumberConverions.DoInt(totalAmountChargesParts[0], true));
                SetCellValue(sheetWaybillContent, "Y" + (32 + rowShift), totalAmountChargesParts.Length > 1 ? totalAmountChargesParts[1] : "00");
            }
            MainWindow.SetProgress(55);
            string totalAmount = GetXMLValue(xmlDoc, "TotalAmount");
            if (totalAmount != "")
            {
                SetCellValue(sheetWaybillContent, "U" + (29 + rowShift), totalAmount);
                string[] totalAmountParts = totalAmount.Split(new[] { '.' });
                SetCellValue(sheetWaybillContent, "F" + (35 + rowShift), NumberUtils.NumberConverions.DoInt(totalAmountParts[0], true));
                SetCellValue(sheetWaybillContent, "Y" + (35 + rowShift), totalAmountParts.Length > 1 ? totalAmountParts[1] : "00");
            }
            MainWindow.SetProgress(60);
            SetCellValue(sheetWaybillContent, "F" + (38 + rowShift), GetXMLValue(xmlDoc, "ShipperContact"));
            SetCellValue(sheetWaybillContent, "F" + (41 + rowShift), GetXMLValue(xmlDoc, "ShipFromContact"));
            SetCellValue(sheetWaybillContent, "F" + (44 + rowShift), GetXMLValue(xmlDoc, "DeliveryContact"));
            SetCellValue(sheetWaybillContent, "Q" + (47 + rowShift), GetXMLValue(xmlDoc, "PartyIssuingProxyName"));
            // For BLRDLN the receiving contact is read from the note itself, not from a response
            // document.
            SetCellValue(sheetWaybillContent, "F" + (50 + rowShift), GetXMLValue(xmlDoc, "ShipToContact"));

            string doverennost = GetXMLValue(xmlDoc, "ProxyID") + "   " + (GetXMLValue(xmlDoc, "ProxyDate") != "" ? FormatDate(GetXMLValue(xmlDoc, "ProxyDate")) : "");
            SetCellValue(sheetWaybillContent, "F" + (47 + rowShift), doverennost);
            MainWindow.SetProgress(70);
            List<XmlNode> documentsXML = GetXMLChildNodes("Document", xmlDoc.SelectNodes(xmlRoot + "/DeliveryNote"));
            List<string> docsList = new List<string>();
            foreach (XmlNode documentXML in documentsXML)
            {
                docsList.Add(GetXMLValue(xmlDoc, "DocumentName", documentXML.ChildNodes) +
                    (GetXMLValue(xmlDoc, "DocumentID", documentXML.ChildNodes) != "" ? " номер " + GetXMLValue(xmlDoc, "DocumentID", documentXML.ChildNodes) : "") +
                    (GetXMLValue(xmlDoc, "DocumentDate", documentXML.ChildNodes) != "" ? " от " + FormatDate(GetXMLValue(xmlDoc, "DocumentDate", documentXML.ChildNodes)) : ""));
            }
            string docsString = String.Join("; ", docsList);
            SetCellValue(sheetWaybillContent, "H" + (53 + rowShift), docsString);

            SetAutoHeight(sheetWaybillContent.Cells["H" + (53 + rowShift)], sheetWaybillContent.Row(53 + rowShift), 1100);
            MainWindow.SetProgress(80);

            // Every document-level ExtraField is listed, with no filtering by code.
            List<XmlNode> extrasXML = GetXMLChildNodes("ExtraField", xmlDoc.SelectNodes(xmlRoot + "/DeliveryNote"));
            string extraString = "";
            foreach (XmlNode extraXML in extrasXML)
            {
                extraString += GetXMLValue(xmlDoc, "FieldName", extraXML.ChildNodes) + ": " + GetXMLValue(xmlDoc, "FieldValue", extraXML.ChildNodes) + "; ";
            }
            SetCellValue(sheetWaybillContent, "G" + (55 + rowShift), extraString);

            SetAutoHeight(sheetWaybillContent.Cells["G" + (55 + rowShift)], sheetWaybillContent.Row(55 + rowShift), 1140);
            MainWindow.SetProgress(85);
            return true;
        }
    }
}
