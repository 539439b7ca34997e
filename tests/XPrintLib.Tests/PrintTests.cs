/*
 * Prints templates built in the designer and checks where the ink lands. The first test prints to
 * the default printer and waits for a new PDF in ~/PDF. It then reads the page size and word boxes
 * with pdftotext -bbox and compares them with label positions converted by Pt. The second test
 * renders the print preview of the default template off screen and samples its pixels.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using XPrintLib.PrintCore;
using XPrintLib.Xml;
using Xunit;

namespace XPrintLib.Tests
{
    /// <summary>Prints on the default printer, the cups-pdf virtual printer that .ci/run sets up.</summary>
    public class PrintTests : DesignerFixture
    {
        private static readonly string PdfFolder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");

        /// <summary>
        /// Returns an empty list while the PDF folder does not exist yet.
        /// </summary>
        private static string[] Pdfs()
        {
            return Directory.Exists(PdfFolder) ? Directory.GetFiles(PdfFolder, "*.pdf") : new string[0];
        }

        /// <summary>
        /// Converts designer pixels to PDF points at 39 px per cm, the scale at which a 20 cm paper
        /// is 780 px wide; Pt(148) is 148 / 39 / 2.54 * 72 ≈ 107.6 pt.
        /// </summary>
        private static double Pt(double px)
        {
            return px / 39 / 2.54 * 72;
        }

        [Fact]
        public void TestPrintPutsTheLabelTextsAtTheirPlacesOnAPageOfThePaperSize()
        {
            // Snapshot of the existing PDFs, so that only a file created by this print is picked
            // up later.
            string[] before = Pdfs();
            // With no template, printing shows only the no-labels message and produces nothing.
            Assert.Equal(new[] { "模板中还没有标签, 请先添加标签." }, Click("bt_ToPrint"));
            NewTemplate();
            Menu("pop_AddNewLabel", f => Ui.Fill(f, "bt_OK", "Label3", "Total"));
            Ui.Grid(Label("Label3").Tag, "PointX", 500);
            Ui.Grid(Label("Label3").Tag, "PointY", 300);
            Assert.Empty(Click("bt_ToPrint"));

            string pdf = null;
            // Polls every half second for up to 30 s until a PDF that is not in the snapshot
            // appears.
            for (int i = 0; i < 60 && pdf == null; i++)
            {
                Thread.Sleep(500);
                pdf = Pdfs().Except(before).FirstOrDefault();
            }
            Assert.NotNull(pdf);
            Thread.Sleep(500);
            // The -bbox option writes each word with its box in points, here to standard output
            // ("-").
            Process text = Process.Start(new ProcessStartInfo("pdftotext", "-bbox \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string boxes = text.StandardOutput.ReadToEnd();
            text.WaitForExit();

            Match page = Regex.Match(boxes, "<page width=\"([0-9.]+)\" height=\"([0-9.]+)\"");
            // A 23 x 13.98 cm paper is about 652 x 396 pt, checked to within 1 pt.
            Assert.InRange(double.Parse(page.Groups[1].Value), 23 / 2.54 * 72 - 1, 23 / 2.54 * 72 + 1);
            Assert.InRange(double.Parse(page.Groups[2].Value), 13.98 / 2.54 * 72 - 1, 13.98 / 2.54 * 72 + 1);
            var words = Regex.Matches(boxes, "xMin=\"([0-9.]+)\" yMin=\"([0-9.]+)\"[^>]*>([^<]+)<").Cast<Match>()
                .Select(m => new { X = double.Parse(m.Groups[1].Value), Y = double.Parse(m.Groups[2].Value), Text = m.Groups[3].Value }).ToList();
            // The two default labels and Label3 must sit at their pixel positions, converted by
            // Pt, within 3 pt across and 5 pt down.
            Assert.Contains(words, w => w.Text.StartsWith("标签") && Math.Abs(w.X - Pt(148)) < 3 && Math.Abs(w.Y - Pt(59)) < 5);
            Assert.Contains(words, w => w.Text.StartsWith("标签") && Math.Abs(w.X - Pt(148)) < 3 && Math.Abs(w.Y - Pt(139)) < 5);
            Assert.Contains(words, w => w.Text == "Total" && Math.Abs(w.X - Pt(500)) < 3 && Math.Abs(w.Y - Pt(300)) < 5);
            // The digits only need to appear; their position is not checked.
            Assert.Contains(words, w => w.Text == "1");
            Assert.Contains(words, w => w.Text == "2");
        }

        [Fact]
        public void PrintViewPreviewsTheSamePage()
        {
            NewTemplate();
            SaveToXml xml = new SaveToXml();
            xml.LabelContainer_ = Container;
            XmlPrint print = new XmlPrint();
            print.XmlFile = File.ReadAllText(xml.Analyze(""));

            Bitmap shown = null;
            Ui.Run(print.PrintView, f =>
            {
                PrintDocument document = Assert.IsType<PrintPreviewDialog>(f).Document;
                // A PreviewPrintController makes Print draw the pages into images instead of
                // sending them to the printer.
                PreviewPrintController pages = new PreviewPrintController();
                document.PrintController = pages;
                document.Print();
                shown = new Bitmap(pages.GetPreviewPageInfo().Single().Image);
                f.Close();
            });
            // The page is in hundredths of an inch: 23 x 13.98 cm, label 1 at 148, 59 px on the paper.
            Assert.Equal(new Size(906, 550), shown.Size);
            // A pixel counts as ink when it is not transparent and its red channel is below 128.
            Func<int, int, int, int, bool> inked = (x, y, w, h) =>
                Enumerable.Range(x, w).Any(i => Enumerable.Range(y, h).Any(j => shown.GetPixel(i, j).A > 0 && shown.GetPixel(i, j).R < 128));
            Assert.True(inked(149, 59, 79, 36));
            Assert.True(inked(149, 140, 79, 36));
            Assert.False(inked(300, 0, 600, 550));
        }
    }
}
