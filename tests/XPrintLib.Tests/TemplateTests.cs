/*
 * Drives the template designer through its view-code, save and open commands, and drives the XML
 * file loader, answering each modal dialog with the helpers below. Templates are saved in Store as
 * name.xml, with name.jpg only when the paper has a background image. The tests reopen the saved
 * templates and compare the rebuilt paper, labels and background, or they read the files directly.
 * In the XML, paper and label sizes are in centimetres; on screen they are 39 px per cm.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using XPrintLib.Controls;
using XPrintLib.Xml;
using Xunit;

namespace XPrintLib.Tests
{
    public class TemplateTests : DesignerFixture
    {
        private static void Name(Form dialog, string name)
        {
            Ui.Fill(dialog, "bt_OK", name);
        }

        /// <summary>
        /// Selects the template in the dialog's only list box, then clicks OK.
        /// </summary>
        private static void Choose(Form dialog, string name)
        {
            ListBox list = dialog.Controls.OfType<ListBox>().Single();
            list.SelectedItem = name;
            Ui.Find<Button>(dialog, b => b.Name == "bt_OK").PerformClick();
        }

        /// <summary>
        /// Read by reflection from the designer's private label that shows the current template
        /// name.
        /// </summary>
        private string ShownName { get { return ((Label)Ui.Field(Designer, "lb_MadalName")).Text; } }

        [Fact]
        public void ViewCodeShowsTheXmlOfThePaper()
        {
            Assert.Equal(new[] { "模板中还没有标签, 请先添加标签." }, Menu("pop_ViewCode"));
            NewTemplate();
            string xml = null;
            Menu("pop_ViewCode", f =>
            {
                // The code window must hold exactly one text box, and that box must be read-only.
                TextBox box = f.Controls.OfType<TextBox>().Single();
                Assert.True(box.ReadOnly);
                xml = box.Text;
                f.Close();
            });
            Assert.Contains("<Width width=\"23\" />", xml);
            Assert.Contains("<Height height=\"13.98\" />", xml);
            Assert.Contains("<Label1 Text=\"标签1\" PointX=\"148\" PointY=\"59\" Width=\"2\" Height=\"0.9\" />", xml);
            Assert.Contains("<Label2 Text=\"标签2\" PointX=\"148\" PointY=\"139\" Width=\"2\" Height=\"0.9\" />", xml);
        }

        [Fact]
        public void SaveAsksANameThenUpdatesAndRefusesATakenName()
        {
            Assert.Equal(new[] { "模板中还没有标签, 请先添加标签." }, Click("bt_SaveModal", f => Name(f, "发票")));
            NewTemplate();
            // A blank name is refused with a message and the dialog asks again; the second name is
            // trimmed before use.
            Assert.Equal(new[] { "请输入模板名称." }, Click("bt_SaveModal", f => Name(f, "  "), f => Name(f, " 发票 ")));
            Assert.Equal("发票", ShownName);
            Assert.True(File.Exists(Path.Combine(Store, "发票.xml")));
            Assert.False(File.Exists(Path.Combine(Store, "发票.jpg")));

            Ui.Grid(Label("Label1").Tag, "Text", "金额");
            // Once the template is named, saving again asks nothing and overwrites the same file.
            Assert.Empty(Click("bt_SaveModal"));
            Assert.Contains("Text=\"金额\"", File.ReadAllText(Path.Combine(Store, "发票.xml")));

            NewTemplate();
            // A new template may not take an existing name: the save is refused, the template
            // stays unnamed and the stored file is left as it was.
            Assert.Equal(new[] { "模板名称已经存在, 请重新输入." }, Click("bt_SaveModal", f => Name(f, "发票")));
            Assert.Equal(string.Empty, ShownName);
            Assert.Contains("Text=\"金额\"", File.ReadAllText(Path.Combine(Store, "发票.xml")));
        }

        [Fact]
        public void OpenRebuildsPaperLabelsAndBackground()
        {
            NewTemplate();
            Menu("pop_AddNewLabel", f => Ui.Fill(f, "bt_OK", "Label3", "金额"));
            Ui.Grid(Label("Label3").Tag, "PointX", 300);
            Ui.Grid(Label("Label3").Tag, "Width", 4.0);
            Bitmap scan = new Bitmap(400, 300);
            using (Graphics g = Graphics.FromImage(scan)) g.Clear(Color.Blue);
            Ui.Run(() => Ui.Grid(PaperTag, "BackGroundImage", scan), f => Ui.Find<Button>(f, b => b.Name == "bt_use").PerformClick());
            Ui.Grid(PaperTag, "Width", 20.0);
            Click("bt_SaveModal", f => Name(f, "发票"));
            Assert.True(File.Exists(Path.Combine(Store, "发票.jpg")));

            NewTemplate();
            // These differ from the saved values, so the checks after opening show what the file
            // restored.
            Ui.Grid(PaperTag, "Width", 23.0);
            Assert.Null(Paper.BackgroundImage);
            // OK with nothing selected gives a message, and the list opens again for the real
            // choice.
            Assert.Equal(new[] { "请先选择一个模板." }, Menu("pop_OpenModal",
                f => Ui.Find<Button>(f, b => b.Name == "bt_OK").PerformClick(),
                f => Choose(f, "发票")));

            Assert.Equal("发票", ShownName);
            Assert.Equal(20.0, PaperTag.Width);
            Assert.Equal(780, Paper.Width);
            Assert.Equal(3, Paper.Controls.Count);
            PrintText third = Label("Label3");
            Assert.Equal("金额", third.Text);
            // A width of 4 cm is 156 px and a height of 0.9 cm is 35 px; X stays at 300.
            Assert.Equal(new Rectangle(300, 1, 156, 35), third.Bounds);
            Assert.Equal(new Point(148, 139), Label("Label2").Location);
            Assert.NotNull(Paper.BackgroundImage);
            Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)Paper.BackgroundImage).GetPixel(250, 200).ToArgb());

            // The opened template can be edited and saved again under its name.
            Ui.Grid(third.Tag, "Text", "合计");
            // The opened template keeps its name, so saving asks for none.
            Assert.Empty(Click("bt_SaveModal"));
            NewTemplate();
            Menu("pop_OpenModal", f => Choose(f, "发票"));
            Assert.Equal("合计", Label("Label3").Text);
            Assert.NotNull(Paper.BackgroundImage);
        }

        [Fact]
        public void OpenXmlFileLoadsTheChosenFileAndReportsABadOne()
        {
            Directory.CreateDirectory(Store);
            string good = Path.Combine(Store, "good.xml");
            // A minimal well-formed template; bad.xml below never closes its root, so parsing it
            // fails.
            File.WriteAllText(good, "<Setup><PaperSetup /></Setup>");
            string bad = Path.Combine(Store, "bad.xml");
            File.WriteAllText(bad, "<Setup>");

            OpenXmlFile opener = new OpenXmlFile();
            XmlDocument doc = null;
            Ui.Run(() => doc = opener.LoadXmlFile(), f => PickFile(f, good));
            Assert.NotNull(doc["Setup"]["PaperSetup"]);
            Assert.Equal(Store + Path.DirectorySeparatorChar, opener.FilePath);

            // A bad file gives null and exactly one message, which starts with the load-failure
            // text.
            var said = Ui.Run(() => doc = new OpenXmlFile().LoadXmlFile(), f => PickFile(f, bad));
            Assert.Null(doc);
            Assert.StartsWith("加载打印模板失败.", Assert.Single(said));
        }

        /// <summary>
        /// Types the full path into the dialog's editable combo box and presses Open to pick that
        /// file.
        /// </summary>
        private static void PickFile(Form dialog, string path)
        {
            Ui.Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            Ui.Find<Button>(dialog, b => b.Text == "Open").PerformClick();
        }
    }
}
