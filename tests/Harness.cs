using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NCOM_CONFIG;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NCOM_CONFIG.Tests
{
    /// <summary>
    /// Form_main as the program runs it: shown, first search done by itself. Private members are
    /// reached through reflection; modal dialogs are answered from a WinForms timer.
    /// </summary>
    public sealed class App : IDisposable
    {
        public readonly Form_main Form = new Form_main();
        public readonly List<string> Messages = new List<string>();
        readonly Queue<Func<Form, bool>> answers = new Queue<Func<Form, bool>>();
        readonly Timer answerer = new Timer { Interval = 100 };

        /// <summary>
        /// Mono compiles its web stack on first use, which here takes most of the 500 ms that the
        /// program gives a request; one request before the first test keeps that out of them.
        /// </summary>
        static App()
        {
            using (var web = new System.Net.WebClient()) web.DownloadString("http://10.77.0.3/");
        }

        public App()
        {
            answerer.Tick += (s, e) => AnswerDialogs();
            answerer.Start();
            Form.Show();
            WaitFor(() => Field<Button>("button_search").Enabled && Field<Timer>("timer1").Enabled == false && Rows.Count > 0);
        }

        public T Field<T>(string name)
        {
            return (T)typeof(Form_main).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(Form);
        }

        public object Call(string name, params object[] args)
        {
            var m = typeof(Form_main).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            try { return m.Invoke(Form, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        public void Click(string handler)
        {
            Call(handler, Form, EventArgs.Empty);
        }

        public List<DeviceList> Devices { get { return Field<List<DeviceList>>("DevicesList"); } }
        public ListView.ListViewItemCollection Rows { get { return Field<ListView>("listView_server").Items; } }
        public string Text(string control) { return Field<Control>(control).Text; }
        public bool Enabled(string control) { return Field<Control>(control).Enabled; }
        public void Type(string control, string text) { Field<Control>(control).Text = text; }

        public void Choose(string combo, string item)
        {
            var box = Field<ComboBox>(combo);
            box.SelectedIndex = box.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(item);
            Assert.NotEqual(-1, box.SelectedIndex);
        }

        /// <summary>Selects the device row whose name starts with name, as a click would.</summary>
        public void Select(string name)
        {
            Rows.Cast<ListViewItem>().First(i => i.Text.StartsWith(name)).Selected = true;
            WaitFor(() => Text("text_NAME").StartsWith(name), 3000);
        }

        public void Search()
        {
            Click("button_search_Click");
        }

        /// <summary>Waits for the search that a handler started through timer1.</summary>
        public void WaitForTimerSearch()
        {
            WaitFor(() => !Field<Timer>("timer1").Enabled && Field<Button>("button_search").Enabled);
        }

        public DeviceList Device(string name)
        {
            return Devices.First(d => d.Name == name);
        }

        /// <summary>Answers the next modal dialog: the handler gets the open form, true when done.</summary>
        public void Answer(Func<Form, bool> handler)
        {
            answers.Enqueue(handler);
        }

        /// <summary>Presses the button with this text on the next message box, keeping its text.</summary>
        public void Press(string button)
        {
            Answer(f => f.GetType().Name == "MessageBoxForm" && PressButton(f, button));
        }

        /// <summary>Fills the next login dialog with this login and presses OK, or Cancel with none.</summary>
        public void Login(string user, string pass)
        {
            Answer(f =>
            {
                if (f.GetType().Name != "Form_httpAuth") return false;
                if (user == null) return PressButton(f, "Cancel");
                var boxes = All(f).OfType<TextBox>().ToList();
                boxes[0].Text = user;
                boxes[1].Text = pass;
                return PressButton(f, "OK");
            });
        }

        /// <summary>Types path into the next file dialog and presses its Save or Open button.</summary>
        public void ChooseFile(string path)
        {
            Answer(f =>
            {
                if (f.GetType().Name != "DialogForm") return false;
                All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                return PressButton(f, "Save") || PressButton(f, "Open");
            });
        }

        public bool PressButton(Form f, string text)
        {
            var b = All(f).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == text);
            if (b == null) return false;
            if (f.GetType().Name == "MessageBoxForm")
                Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
            b.PerformClick();
            return true;
        }

        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (var y in All(x)) yield return y;
            }
        }

        int unanswered;

        /// <summary>An answer that fits no open dialog for 5 s is dropped, so a test fails, not hangs.</summary>
        void AnswerDialogs()
        {
            if (answers.Count == 0) return;
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f == Form || !f.Visible) continue;
                if (answers.Peek()(f))
                {
                    answers.Dequeue();
                    unanswered = 0;
                    return;
                }
            }
            if (++unanswered > 50)
            {
                answers.Dequeue();
                unanswered = 0;
            }
        }

        public void WaitFor(Func<bool> done, int ms = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < ms, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>Back to the device's factory state through the Default button.</summary>
        public void RestoreFactory(string name)
        {
            Select(name);
            Press("Yes");
            Click("button_default_Click");
        }

        /// <summary>The stand-in's request log, one line a request.</summary>
        public static string[] DeviceLog()
        {
            return System.IO.File.ReadAllLines(Environment.GetEnvironmentVariable("NCOM_LOG"));
        }

        public void Dispose()
        {
            answerer.Stop();
            Form.Dispose();
        }
    }
}
