/*
 * Base class for the designer tests. Each instance builds one designer against its own temporary
 * store folder and keeps its label container. Helpers reach the paper, its tag, the property
 * grid's object and labels by name, and click paper menu items and designer buttons. Dispose
 * closes the designer and deletes the store folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XPrintLib.Controls;
using XPrintLib.Controls.LabelContainer;

namespace XPrintLib.Tests
{
    /// <summary>A designer as Program.Main opens it, with its template store in a new folder.</summary>
    public abstract class DesignerFixture : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps each store apart from other tests and earlier runs;
        /// Path.Combine only builds the name.
        /// </summary>
        protected readonly string Store = Path.Combine(Path.GetTempPath(), "xprint-" + Guid.NewGuid().ToString("N"));
        protected readonly PrintItemsSet Designer;
        protected readonly LabelContainer Container;

        protected DesignerFixture()
        {
            Designer = Ui.Designer(Store);
            Container = (LabelContainer)Ui.Field(Designer, "labelContainer1");
        }

        protected Panel Paper { get { return Container.TopPanel1; } }
        protected LabelContainerTag PaperTag { get { return (LabelContainerTag)Container.Tag; } }
        protected object GridObject { get { return ((PropertyGrid)Ui.Field(Designer, "propertyGrid1")).SelectedObject; } }

        protected PrintText Label(string name)
        {
            // Returns null when no label has the name. It throws if two labels share the name, or
            // if the paper holds a control that is not a PrintText.
            return Paper.Controls.Cast<PrintText>().SingleOrDefault(l => l.Name == name);
        }

        /// <summary>Clicks an item of the paper's right-click menu.</summary>
        protected System.Collections.Generic.List<string> Menu(string item, params Action<Form>[] dialogs)
        {
            return Ui.Run(() => ((ToolStripMenuItem)Ui.Field(Container, item)).PerformClick(), dialogs);
        }

        protected System.Collections.Generic.List<string> Click(string button, params Action<Form>[] dialogs)
        {
            return Ui.Run(() => ((Button)Ui.Field(Designer, button)).PerformClick(), dialogs);
        }

        protected void NewTemplate()
        {
            Menu("pop_CreateNewModal");
        }

        public void Dispose()
        {
            // Closing is skipped when the test has already disposed the designer, as the exit test
            // does.
            if (!Designer.IsDisposed) Designer.Close();
            if (Directory.Exists(Store)) Directory.Delete(Store, true);
        }
    }
}
