/*
 * Tests the waybill print helpers of PrintUtils: the template workbook copied into a folder, the
 * info row of a goods line, reading a zip entry and date formatting. Private members are reached
 * by reflection, and the template tests first load their note into PrintUtils' own static
 * document, so the tests share that state and sit in one class, which xUnit runs one test after
 * another. Each test writes only to its own new temporary folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Xml;
using OfficeOpenXml;
using PrintWayBill;
using Xunit;

namespace eInvoiceViewer.Tests
{
    /// <summary>
    /// What PrintWaybill rests on and runs here: the template copied out of the program's
    /// resources, the info row of a goods line, the zip entry and the dates. PrintUtils keeps its
    /// state in static fields, so these tests stay in one class and run one after another.
    /// </summary>
    public class PrintTests
    {
        /// <summary>
        /// PrintWaybill loads the note into PrintUtils' document before it calls prepareTemplate;
        /// PrintWaybill itself names MainWindow and cannot run here.
        /// </summary>
        private static void LoadNote(string xml)
        {
            // The field is private and static, so it is fetched by reflection and refilled in
            // place; the loaded note then holds for every later call until the next LoadNote.
            XmlDocument xmlDoc = (XmlDocument)typeof(PrintUtils).GetField("xmlDoc", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            xmlDoc.LoadXml(xml);
        }

        private static string NewFolder()
        {
            // A random name keeps each test's output apart, so Assert.Single below sees only the
            // file this test wrote.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Each case gives the note type, the note, the expected sheet count and space-separated
        /// "sheet:cell" pairs whose text holds "руб. коп."; the note with an extra field coded
        /// PT0001 gets 2 sheets and has no pairs to check.
        /// </summary>
        [Theory]
        [InlineData("BLRWBL", "<BLRWBL><DeliveryNote><DeliveryNoteID>ТН/1</DeliveryNoteID></DeliveryNote></BLRWBL>", 5,
            "2:M31 2:O31 2:S31 2:U31 3:M31 3:O31 3:S31 3:U31 5:F5 5:G5 5:I5 5:J5")]
        [InlineData("BLRWBL", "<BLRWBL><DeliveryNote><DeliveryNoteID>ТН/1</DeliveryNoteID><ExtraField><FieldCode>PT0001</FieldCode></ExtraField></DeliveryNote></BLRWBL>", 2, "")]
        [InlineData("BLRDLN", "<BLRDLN><DeliveryNote><DeliveryNoteID>ТН/1</DeliveryNoteID></DeliveryNote></BLRDLN>", 3,
            "2:M25 2:O25 2:S25 2:U25 3:F5 3:G5 3:I5 3:J5")]
        public void PrepareTemplateCopiesTheFormOfTheNote(string waybillType, string xml, int sheets, string rubCaptions)
        {
            LoadNote(xml);
            string folder = NewFolder();

            PrintUtils.prepareTemplate(waybillType, "", folder, xml);

            string file = Assert.Single(Directory.GetFiles(folder));
            // "/" cannot stand in a file name and is turned into "_".
            Assert.Matches(@"^ТН_1_\d{8}_\d{6}\.xlsx$", Path.GetFileName(file));
            using (ExcelPackage package = new ExcelPackage(new FileInfo(file)))
            {
                Assert.Equal(sheets, package.Workbook.Worksheets.Count);
                foreach (string caption in rubCaptions.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // For "2:M31" this opens sheet 2 of the workbook and checks cell M31.
                    ExcelWorksheet sheet = package.Workbook.Worksheets[int.Parse(caption.Split(':')[0])];
                    string cell = caption.Split(':')[1];
                    Assert.Contains("руб. коп.", sheet.Cells[cell].Text);

                    // RemoveRub must drop "руб." yet leave some text in the cell, which the two
                    // asserts below check.
                    PrintUtils.RemoveRub(sheet, cell);

                    Assert.DoesNotContain("руб.", sheet.Cells[cell].Text);
                    Assert.NotEqual("", sheet.Cells[cell].Text);
                }
            }
        }

        [Fact]
        public void PrepareTemplateReportsAFolderItCannotWriteTo()
        {
            LoadNote("<BLRDLN><DeliveryNote><DeliveryNoteID>1</DeliveryNoteID></DeliveryNote></BLRDLN>");

            // The "missing" folder inside the new one is never created, so the copy fails and the
            // error comes back in the user's wording.
            Exception e = Assert.Throws<Exception>(() => PrintUtils.prepareTemplate("BLRDLN", "", Path.Combine(NewFolder(), "missing"), ""));
            Assert.Equal("Ошибка записи", e.Message);
        }

        [Fact]
        public void GetAdditionalInfoWordsTheInfoRowOfAGoodsLine()
        {
            // The country code BY turns into its name through these tables, so they are filled
            // first.
            PrintDictionary.DicHelpers.FillDictionaries();
            XmlDocument line = new XmlDocument();
            line.LoadXml("<LineItem><LineItemNumber>1</LineItemNumber><LineItemSupplierID>S-7</LineItemSupplierID>" +
                "<CountryOfOrigin>BY</CountryOfOrigin><BestBeforeDate>20270101</BestBeforeDate>" +
                "<SGBY01><SertificateType>SBY</SertificateType><SertificateID>BY/1</SertificateID>" +
                "<BeginSertifDate>20260101</BeginSertifDate><EndSertifDate>20271231</EndSertifDate><Name>Орган</Name></SGBY01>" +
                "<SGBY01><SertificateID>2</SertificateID></SGBY01>" +
                "<LineItemExtraField><FieldName>Партия</FieldName><FieldCode>P1</FieldCode><FieldValue>77</FieldValue></LineItemExtraField>" +
                "<DiscountRate>5</DiscountRate></LineItem>");

            // The parts come in the order shown, each ending in "; "; the second certificate,
            // which has only an ID, still gives its "№" part.
            Assert.Equal("код поставщика: S-7; страна производства: Беларусь; срок реализации: 01.01.2027; " +
                "сертификаты: Сертификат соответствия на продукцию РБ № BY/1 с 01.01.2026 до 31.12.2027 выдан Орган;  № 2; " +
                "Партия: 77; Скидка, %: 5; ",
                PrintUtils.GetAdditionalInfo(line.DocumentElement.ChildNodes));
        }

        [Fact]
        public void GetXMLChildNodesGivesEachDocumentOfTheNote()
        {
            XmlDocument note = new XmlDocument();
            note.LoadXml("<BLRWBL><DeliveryNote><Document><DocumentID>1</DocumentID></Document>" +
                "<Document><DocumentID>2</DocumentID></Document></DeliveryNote></BLRWBL>");
            MethodInfo getXMLChildNodes = typeof(PrintUtils).GetMethod("GetXMLChildNodes", BindingFlags.NonPublic | BindingFlags.Static);

            // The method takes a child name and a node list and returns the matching children of
            // each node in it, here both Document elements of the one DeliveryNote.
            var documents = (System.Collections.Generic.List<XmlNode>)getXMLChildNodes.Invoke(null, new object[] { "Document", note.SelectNodes("BLRWBL/DeliveryNote") });

            Assert.Equal(new[] { "1", "2" }, documents.ConvertAll(document => document["DocumentID"].InnerText));
        }

        [Fact]
        public void GetWaybillXmlReadsAZipEntry()
        {
            MemoryStream zip = new MemoryStream();
            // With leaveOpen true the MemoryStream stays usable after the writing archive is
            // disposed, and that disposal writes the zip's directory so it can be read back below.
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry("BLRWBL_1.xml").Open(), Encoding.UTF8))
                writer.Write("<BLRWBL>накладная</BLRWBL>");

            ZipArchive read = new ZipArchive(zip, ZipArchiveMode.Read);
            ZipArchiveEntry entry = read.GetEntry("BLRWBL_1.xml");
            Assert.Equal("<BLRWBL>накладная</BLRWBL>", PrintUtils.GetWaybillXml(entry));

            // Once the archive is disposed the entry can no longer be opened, and GetWaybillXml
            // reports this with its own message.
            read.Dispose();
            Exception e = Assert.Throws<Exception>(() => PrintUtils.GetWaybillXml(entry));
            Assert.Equal("Ошибка чтения ZIP файла", e.Message);
        }

        [Fact]
        public void FormatDateTakesOnlyYyyyMMdd()
        {
            // yyyyMMdd becomes dd.MM.yyyy; any other shape, the empty string included, throws
            // FormatException.
            Assert.Equal("01.12.2026", PrintUtils.FormatDate("20261201"));
            Assert.Throws<FormatException>(() => PrintUtils.FormatDate("2026-12-01"));
            Assert.Throws<FormatException>(() => PrintUtils.FormatDate(""));
        }
    }
}
