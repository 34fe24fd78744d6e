using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The forms share one screen, one list file and one NFC reader: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NFCALA.Tests
{
    /// <summary>Drives the forms as a person would: finds controls and answers dialogs.</summary>
    static class Ui
    {
        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Pumps this thread's messages until the condition holds, or fails after the timeout.</summary>
        public static void WaitFor(Func<bool> condition, int milliseconds = 8000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>The open window with this caption, or null; a message box's text is read too.</summary>
        public static Form Window(string caption, string text = null)
        {
            return Application.OpenForms.Cast<Form>().ToArray()
                .FirstOrDefault(f => f.Text == caption && (text == null || TextOf(f) == text));
        }

        public static string TextOf(Form form)
        {
            var field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field != null ? (string)field.GetValue(form) : form.Controls.OfType<Label>().First().Text;
        }

        /// <summary>Answers the next modal window with this caption, from a timer started before the click.</summary>
        public static void Answer(string caption, Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var window = Window(caption);
                if (window == null || !window.Visible)
                    return;
                timer.Stop();
                answer(window);
            };
            timer.Start();
        }

        /// <summary>Answers OK to the next message box without a caption, checking its text.</summary>
        public static void AnswerMessage(string text)
        {
            Answer("", f => { Assert.Equal(text, TextOf(f)); f.DialogResult = DialogResult.OK; });
        }

        /// <summary>Closes a window that runs on a thread of its own.</summary>
        public static void Close(Form window)
        {
            window.Invoke(new Action(window.Close));
        }

        public static void Raise(Control control, string onEvent, EventArgs args)
        {
            control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null)
                .Invoke(control, new object[] { args });
        }
    }
}
