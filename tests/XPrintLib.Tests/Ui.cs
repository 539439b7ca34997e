using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XPrintLib.Tests
{
    /// <summary>
    /// Drives the designer as a user does: the real controls' own handlers, through the protected
    /// On... methods a click or key press ends in, and the modal windows that open meanwhile.
    /// </summary>
    static class Ui
    {
        /// <summary>The answer Run gives each message box.</summary>
        public static DialogResult Answer = DialogResult.No;

        /// <summary>
        /// Runs the action. Each message box that opens meanwhile is recorded and answered with
        /// Answer; every other modal window goes to the next handler, in order.
        /// </summary>
        public static List<string> Run(Action action, params Action<Form>[] handlers)
        {
            List<string> said = new List<string>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(handlers);
            bool running = false;
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (top == null) return;
                    if (top.GetType().FullName.Contains("MessageBox"))
                    {
                        said.Add((string)Field(top, "msgbox_text"));
                        top.DialogResult = Answer;
                    }
                    else if (!running)
                    {
                        Action<Form> next = queue.Count > 0 ? queue.Dequeue() : (f => { said.Add("unexpected " + f.Text); f.Close(); });
                        running = true;
                        // Posted, so that a message box the handler opens runs outside this tick.
                        top.BeginInvoke((MethodInvoker)delegate
                        {
                            try { next(top); }
                            catch (Exception e) { said.Add("failed: " + e.Message); top.Close(); }
                            finally { running = false; }
                        });
                    }
                };
                timer.Start();
                action();
            }
            Assert.Empty(queue);
            return said;
        }

        public static PrintItemsSet Designer(string store)
        {
            PrintItemsSet designer = new PrintItemsSet();
            designer.SaveTarPath = store;
            designer.Show();
            Application.DoEvents();
            return designer;
        }

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T && match((T)c)) return (T)c;
                T inner = Find(c, match);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>Calls a control's protected On... method, as a mouse or key event does.</summary>
        public static void Raise(Control c, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        public static void Mouse(Control c, string method, MouseButtons button, int x, int y)
        {
            Raise(c, method, new MouseEventArgs(button, 1, x, y, 0));
        }

        /// <summary>Sets a property as the property grid does.</summary>
        public static void Grid(object tag, string property, object value)
        {
            System.ComponentModel.TypeDescriptor.GetProperties(tag)[property].SetValue(tag, value);
        }

        /// <summary>Types into a dialog's text boxes, in tab order, then clicks the named button.</summary>
        public static void Fill(Form dialog, string button, params string[] texts)
        {
            TextBox[] boxes = dialog.Controls.OfType<TextBox>().OrderBy(b => b.TabIndex).ToArray();
            for (int i = 0; i < texts.Length; i++) boxes[i].Text = texts[i];
            Find<Button>(dialog, b => b.Name == button).PerformClick();
        }
    }
}
