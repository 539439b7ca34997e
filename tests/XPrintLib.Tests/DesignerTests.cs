/*
 * Each Fact drives a live designer that DesignerFixture builds afresh, because xUnit makes a new
 * test class instance for each test. The tests click menu items and buttons, raise mouse and key
 * handlers and set property-grid values. They then check bounds, colours, tag values and the
 * message texts the helpers return. Pixel expectations assume 39 pixels per centimetre: 2 cm is 78
 * px, 3 cm is 117 px and 10 cm is 390 px.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XPrintLib.Controls;
using XPrintLib.Controls.LabelContainer;
using Xunit;

namespace XPrintLib.Tests
{
    public class DesignerTests : DesignerFixture
    {
        [Fact]
        public void StartOpensMaximisedWithPaperGridAndButtons()
        {
            // Asked of the window manager when shown; Xvfb has none to grant it.
            using (PrintItemsSet unshown = new PrintItemsSet())
                Assert.Equal(FormWindowState.Maximized, unshown.WindowState);
            // This is the paper's size in pixels right after start, before any template exists.
            Assert.Equal(new Size(897, 545), Paper.Size);
            Assert.Equal("打印测试(&P)", ((Button)Ui.Field(Designer, "bt_ToPrint")).Text);
            Assert.Equal("保存(&S)", ((Button)Ui.Field(Designer, "bt_SaveModal")).Text);
            Assert.Equal("退出(&X)", ((Button)Ui.Field(Designer, "bt_Exit")).Text);
            Assert.False(((Button)Ui.Field(Designer, "bt_PrintView")).Visible);
        }

        [Fact]
        public void NewTemplateAsksToSaveThenClearsPaperAndBackground()
        {
            NewTemplate();
            // Creating a template puts exactly Label1 and Label2 on the paper. Sorting the names
            // keeps the check independent of the paper's control order.
            Assert.Equal(new[] { "Label1", "Label2" }, Paper.Controls.Cast<PrintText>().Select(l => l.Name).OrderBy(n => n));
            Assert.Equal("标签1", Label("Label1").Text);
            // Label1 starts at (148, 59) and is 78 by 35 pixels, 78 being 2 cm. The mouse and key
            // tests below count from these numbers.
            Assert.Equal(new Rectangle(148, 59, 78, 35), Label("Label1").Bounds);
            Assert.True(((ToolStripMenuItem)Ui.Field(Container, "pop_AddNewLabel")).Enabled);

            // This sets up an unsaved template with a background. Creating again must ask the one
            // save question, and with No as the answer it clears the background and rebuilds the
            // two labels.
            PaperTag.OpenStyle = false;
            PaperTag.BackGroundImage = new Bitmap(20, 10);
            Assert.NotNull(Paper.BackgroundImage);
            Assert.Equal(new[] { "当前打印模板还未保存,　是否保存 ?" }, Menu("pop_CreateNewModal"));
            Assert.Null(Paper.BackgroundImage);
            Assert.Equal(2, Paper.Controls.Count);

            // Yes to saving, then the name dialog cancelled: the paper is kept.
            Container.AddNewLabel("Label3", "x", 1, 1, 0, 0);
            // The finally puts Answer back to No even if the click throws, so later clicks see No
            // again. Label3, added just before, must survive to show the reset was abandoned when
            // the name dialog closed without a name.
            Ui.Answer = DialogResult.Yes;
            try { Menu("pop_CreateNewModal", f => f.Close()); }
            finally { Ui.Answer = DialogResult.No; }
            Assert.NotNull(Label("Label3"));
        }

        [Fact]
        public void AddLabelRefusesEmptyAndTakenNamesThenSelectsTheNewLabel()
        {
            NewTemplate();
            var said = Menu("pop_AddNewLabel",
                f => Ui.Fill(f, "bt_OK", " ", "x"),
                f => Ui.Fill(f, "bt_OK", "Label1", "x"),
                f => Ui.Fill(f, "bt_OK", "Label3", "金额"));
            // These are the texts AddLabel.bt_OK_Click shows for a name that trims to empty (" ")
            // and for a name already on the paper (Label1). Only the third try, Label3, closes the
            // dialog with OK.
            Assert.Equal(new[] { "请输入标签名称.", "名称已经存在, 请重新设置." }, said);
            PrintText added = Label("Label3");
            Assert.Equal("金额", added.Text);
            // The new label becomes the current one: it is yellow, and the grid shows its tag,
            // with PointX equal to its Left in pixels.
            Assert.Same(added, Container.CurPrintText);
            Assert.Equal(Color.Yellow, added.BackColor);
            PrintTextTag tag = Assert.IsType<PrintTextTag>(GridObject);
            Assert.Equal("Label3", tag.Name);
            Assert.Equal(added.Left, tag.PointX);
        }

        [Fact]
        public void GridEditsTheClickedLabelAndRefusesATakenName()
        {
            NewTemplate();
            PrintText label = Label("Label1");
            // A left press inside the label selects it. Only that label turns yellow, and the grid
            // edits the very tag object the label holds.
            Ui.Mouse(label, "OnMouseDown", MouseButtons.Left, 10, 10);
            Assert.Equal(Color.Yellow, label.BackColor);
            Assert.Equal(Color.Transparent, Label("Label2").BackColor);
            PrintTextTag tag = Assert.IsType<PrintTextTag>(GridObject);
            Assert.Same(label.Tag, tag);

            Ui.Grid(tag, "Text", "金额");
            // Width is in centimetres and PointY in pixels. 3.0 cm gives 3 × 39 = 117 px, while
            // PointY 100 moves Top straight to 100.
            Ui.Grid(tag, "Width", 3.0);
            Ui.Grid(tag, "PointY", 100);
            Assert.Equal("金额", label.Text);
            Assert.Equal(117, label.Width);
            Assert.Equal(100, label.Top);

            // A taken name is refused with the same text AddLabel uses, and the label keeps
            // Label1. A free name is applied to the control's Name.
            Assert.Equal(new[] { "名称已经存在, 请重新设置." }, Ui.Run(() => Ui.Grid(tag, "Name", "Label2")));
            Assert.Equal("Label1", label.Name);
            Ui.Grid(tag, "Name", "Amount");
            Assert.Equal("Amount", label.Name);
        }

        [Fact]
        public void MouseMovesAndResizesLabelsUnlessLocked()
        {
            NewTemplate();
            PrintText label = Label("Label1");
            // Inside: drag; the place follows into the tag on release.
            Ui.Mouse(label, "OnMouseMove", MouseButtons.None, 40, 17);
            Ui.Mouse(label, "OnMouseDown", MouseButtons.Left, 40, 17);
            Ui.Mouse(label, "OnMouseMove", MouseButtons.Left, 50, 27);
            Ui.Mouse(label, "OnMouseUp", MouseButtons.Left, 50, 27);
            // Pressing at (40, 17) and releasing at (50, 27) moves the label 10 pixels each way,
            // so (148, 59) becomes (158, 69).
            Assert.Equal(new Point(158, 69), label.Location);
            Assert.Equal(158, ((PrintTextTag)label.Tag).PointX);
            Assert.Equal(69, ((PrintTextTag)label.Tag).PointY);

            // Bottom-right corner: resize, never below the smallest size.
            Ui.Mouse(label, "OnMouseMove", MouseButtons.None, 76, 33);
            // The point (76, 33) lies in the bottom-right corner of the 78×35 label, so this press
            // resizes. Dragging to (86, 43) adds 10 each way, giving 88×45. The tag height becomes
            // 45 / 39 = 1.1538, rounded to 1.15 cm.
            Ui.Mouse(label, "OnMouseDown", MouseButtons.Left, 76, 33);
            Ui.Mouse(label, "OnMouseMove", MouseButtons.Left, 86, 43);
            Assert.Equal(new Size(88, 45), label.Size);
            Assert.Equal(1.15, ((PrintTextTag)label.Tag).Height);
            // Dragging the corner to (0, 0) would leave no size at all; 18×16 is the floor where
            // the label stops.
            Ui.Mouse(label, "OnMouseMove", MouseButtons.Left, 0, 0);
            Assert.Equal(new Size(18, 16), label.Size);
            // Top-left corner dragged inward past the smallest size: the other edges stay.
            Ui.Mouse(label, "OnMouseMove", MouseButtons.None, 1, 1);
            // This presses at (1, 1) in the top-left corner of the 18×16 label. Moving 10 pixels
            // inward would need an 8×6 label, so the bounds stay at (158, 69, 18, 16).
            Ui.Mouse(label, "OnMouseDown", MouseButtons.Left, 1, 1);
            Ui.Mouse(label, "OnMouseMove", MouseButtons.Left, 11, 11);
            Assert.Equal(new Rectangle(158, 69, 18, 16), label.Bounds);

            // After locking, a corner drag is tried on both labels, including the untouched
            // Label2, and neither size may change.
            Menu("pop_Lock");
            Assert.True(((ToolStripMenuItem)Ui.Field(Container, "pop_Lock")).Checked);
            foreach (PrintText locked in new[] { label, Label("Label2") })
            {
                Size before = locked.Size;
                Ui.Mouse(locked, "OnMouseMove", MouseButtons.None, locked.Width - 1, locked.Height - 1);
                Ui.Mouse(locked, "OnMouseDown", MouseButtons.Left, locked.Width - 1, locked.Height - 1);
                Ui.Mouse(locked, "OnMouseMove", MouseButtons.Left, locked.Width + 30, locked.Height + 30);
                Assert.Equal(before, locked.Size);
            }
        }

        [Fact]
        public void ArrowKeysMoveTheSelectedLabelAndDeleteRemovesIt()
        {
            NewTemplate();
            PrintText label = Label("Label1");
            Ui.Mouse(label, "OnMouseDown", MouseButtons.Left, 10, 10);
            // Keys reach the designer through textBox1, which is enabled once a label is selected.
            TextBox keys = (TextBox)Ui.Field(Designer, "textBox1");
            Assert.True(keys.Enabled);

            Ui.Raise(keys, "OnKeyDown", new KeyEventArgs(Keys.Right));
            // Right moves the label 1 pixel, from 148 to 149. Ctrl+Down moves it 10 pixels, from
            // 59 to 69. Both moves reach the tag too.
            Ui.Raise(keys, "OnKeyDown", new KeyEventArgs(Keys.Down | Keys.Control));
            Assert.Equal(new Point(149, 69), label.Location);
            Assert.Equal(149, ((PrintTextTag)label.Tag).PointX);
            Assert.Equal(69, ((PrintTextTag)label.Tag).PointY);

            // Delete removes only the selected label.
            Ui.Raise(keys, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Assert.Null(Label("Label1"));
            Assert.NotNull(Label("Label2"));
        }

        [Fact]
        public void DeleteWarnsWhenNoLabelIsSelected()
        {
            // With no template yet, nothing is selected, so the menu warns. After Label1 is
            // deleted, the selection is gone and the same warning returns; the expected text keeps
            // its trailing space.
            Assert.Equal(new[] { "请先选中标签后再删除. " }, Menu("pop_DeleteLabel"));
            NewTemplate();
            Ui.Mouse(Label("Label1"), "OnMouseDown", MouseButtons.Left, 10, 10);
            Assert.Empty(Menu("pop_DeleteLabel"));
            Assert.Equal(new[] { "Label2" }, Paper.Controls.Cast<Control>().Select(c => c.Name));
            Assert.Equal(new[] { "请先选中标签后再删除. " }, Menu("pop_DeleteLabel"));
        }

        [Fact]
        public void BordersHideAndShowForEveryLabelIncludingNewOnes()
        {
            NewTemplate();
            // Hiding switches the menu item's text to its show counterpart. Label3, added while
            // borders are hidden, must come without a border too.
            Menu("pop_HideShowLabelBorder");
            Assert.Equal("显示标签边框", ((ToolStripMenuItem)Ui.Field(Container, "pop_HideShowLabelBorder")).Text);
            Container.AddNewLabel("Label3", "x", 1, 1, 0, 0);
            Assert.All(Paper.Controls.Cast<PrintText>(), l => Assert.Equal(BorderStyle.None, l.BorderStyle));
            Menu("pop_HideShowLabelBorder");
            Assert.All(Paper.Controls.Cast<PrintText>(), l => Assert.Equal(BorderStyle.FixedSingle, l.BorderStyle));
        }

        [Fact]
        public void RubberBandMarksTheLabelsInsideAndShowsTheRectangle()
        {
            NewTemplate();
            // Label3 is placed where it stays outside the band. All labels are reset to
            // transparent first, so only the band can make one yellow.
            Container.AddNewLabel("Label3", "x", 300, 500, 0, 0);
            foreach (PrintText l in Paper.Controls) l.BackColor = Color.Transparent;
            // Dragged from bottom-right to top-left.
            Ui.Mouse(Paper, "OnMouseDown", MouseButtons.Left, 300, 200);
            Ui.Mouse(Paper, "OnMouseMove", MouseButtons.Left, 200, 100);
            // The band runs from the press at (300, 200) to the release at (100, 40). That gives
            // X=100, Y=40, Width=200, Height=160, the rectangle the designer's title must end
            // with. Label1, at (148, 59) and 78×35, lies inside it.
            Ui.Mouse(Paper, "OnMouseUp", MouseButtons.Left, 100, 40);
            Assert.Equal(Color.Yellow, Label("Label1").BackColor);
            Assert.Equal(Color.Yellow, Label("Label2").BackColor);
            Assert.Equal(Color.Transparent, Label("Label3").BackColor);
            Assert.EndsWith("{X=100,Y=40,Width=200,Height=160}", Designer.Text);
            // There are still three controls, so drawing the band adds nothing to the paper.
            Assert.Equal(3, Paper.Controls.Count);
        }

        [Fact]
        public void PaperSizeInCentimetresResizesAndCentresThePaper()
        {
            NewTemplate();
            // A click on blank paper selects the paper itself. Its tag goes to the grid, the key
            // box is disabled and no label stays yellow.
            Ui.Mouse(Paper, "OnMouseClick", MouseButtons.Left, 5, 5);
            Assert.Same(PaperTag, GridObject);
            Assert.False(((TextBox)Ui.Field(Designer, "textBox1")).Enabled);
            Assert.All(Paper.Controls.Cast<PrintText>(), l => Assert.Equal(Color.Transparent, l.BackColor));

            Ui.Grid(PaperTag, "Width", 10.0);
            Ui.Grid(PaperTag, "Height", 5.0);
            // DoEvents lets queued window messages run before the size and place are read. 10 cm
            // by 5 cm gives 390×195 pixels, centred in the container.
            Application.DoEvents();
            Assert.Equal(new Size(390, 195), Paper.Size);
            Assert.Equal(390, PaperTag.PixelWidth);
            Assert.Equal(new Point((Container.Width - 390) / 2, (Container.Height - 195) / 2), Paper.Location);

            // Too large to fit: pinned near the container's corner.
            Ui.Grid(PaperTag, "Width", 60.0);
            Application.DoEvents();
            // 60 cm is 2340 px, more than the container's width, so instead of a negative centred
            // Left the paper sits 2 pixels from the edge.
            Assert.Equal(2, Paper.Left);
        }

        [Fact]
        public void BackgroundPictureIsEditedAppliedOrCancelledAndNeedsTwoLabels()
        {
            NewTemplate();
            // This is a red 1440×900 scan. The edit window must show it at 720×450, half each way,
            // and applying it must give a background the size of the paper.
            Bitmap scan = new Bitmap(1440, 900);
            using (Graphics g = Graphics.FromImage(scan)) g.Clear(Color.Red);
            Size edited = Size.Empty;
            Ui.Run(() => Ui.Grid(PaperTag, "BackGroundImage", scan), f =>
            {
                edited = Ui.Find<PictureBox>(f, p => true).Size;
                Assert.Equal(2, f.Controls.OfType<Panel>().Single().Controls.OfType<Label>().Count());
                Ui.Find<Button>(f, b => b.Name == "bt_use").PerformClick();
            });
            Assert.Equal(new Size(720, 450), edited);
            Image shown = Paper.BackgroundImage;
            Assert.NotNull(shown);
            Assert.Equal(Paper.Size, shown.Size);
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)shown).GetPixel(400, 300).ToArgb());
            // The pixel at Label1's corner (148, 59) must differ from the scan's red, while (400,
            // 300) stays red.
            Assert.NotEqual(Color.Red.ToArgb(), ((Bitmap)shown).GetPixel(148, 59).ToArgb());

            Ui.Run(() => Ui.Grid(PaperTag, "BackGroundImage", scan), f => Ui.Find<Button>(f, b => b.Name == "bt_Cancel").PerformClick());
            // Cancelling the edit window leaves the very same image object on the paper.
            Assert.Same(shown, Paper.BackgroundImage);

            // With one label left, choosing a picture is refused with a message and the background
            // is kept.
            Paper.Controls.Remove(Label("Label1"));
            Assert.Equal(new[] { "请先添加标签！\n\n说明：模板中至少包含两个标签才允许加载图片." }, Ui.Run(() => Ui.Grid(PaperTag, "BackGroundImage", scan)));
            Assert.Same(shown, Paper.BackgroundImage);
        }

        [Fact]
        public void HelpExplainsTheTemplateSettings()
        {
            string help = null;
            // The link opens the help form. Its title and text together must start with the title
            // and mention adding labels and the print test.
            Ui.Run(() => Ui.Raise((Control)Ui.Field(Designer, "linkLabel1"), "OnClick", System.EventArgs.Empty), f =>
            {
                help = f.Text + f.Controls.OfType<TextBox>().Single().Text;
                f.Close();
            });
            Assert.StartsWith("模板设置说明", help);
            Assert.Contains("添加新标签", help);
            Assert.Contains("打印测试", help);
        }

        [Fact]
        public void ExitClosesTheDesigner()
        {
            // Exit disposes the designer, which is why the fixture's Dispose checks IsDisposed
            // before closing.
            Click("bt_Exit");
            Assert.True(Designer.IsDisposed);
        }

        [Fact]
        public void RoundHalvesAwayFromZero()
        {
            // 1.26 gives 1.3, 2.5 gives 3 and −1.25 gives −1.3, so halves round away from zero.
            // Math.Round's default would give 2 for 2.5.
            Assert.Equal(1.3, Tools.Round(1.26, 1));
            Assert.Equal(3, Tools.Round(2.5, 0));
            Assert.Equal(-1.3, Tools.Round(-1.25, 1));
            // With 39 pixels per centimetre, 80 / 39 = 2.0513, which rounds to 2.05.
            Assert.Equal(2.05, Tools.Round(80 / Tools.GetAbValue(), 2));
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under a culture with a decimal comma, the result must not change.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { Assert.Equal(1.3, Tools.Round(1.26, 1)); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
