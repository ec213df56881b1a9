using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belmeTec.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would: calls their own event handlers, pumps the
    /// message loop, and answers the message boxes they open (Mono shows them as modal forms).
    /// </summary>
    internal static class FormDriver
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Private).GetValue(target);
        }

        public static void Call(object target, string handler, params object[] arguments)
        {
            MethodInfo method = target.GetType().GetMethod(handler, Private);
            object[] all = arguments.Length > 0 ? arguments : new object[] { target, EventArgs.Empty };
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? new object[0] : all);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Runs the action while a timer answers every message box with the given result and accepts
        /// every file dialog (with fileName typed in, when given), and returns the texts of the
        /// boxes in the order they opened.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action, DialogResult answer = DialogResult.Yes, string fileName = null)
        {
            var texts = new List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    List<Form> open = Application.OpenForms.Cast<Form>().ToList();
                    List<Form> boxes = open.Where(box => box.GetType().GetField("msgbox_text", Private) != null).ToList();
                    foreach (Form box in boxes)
                    {
                        texts.Add(Convert.ToString(box.GetType().GetField("msgbox_text", Private).GetValue(box)));
                        box.DialogResult = answer;
                    }
                    // A file dialog takes the file name the form put into it; its own questions
                    // (such as overwriting) are message boxes, answered first.
                    foreach (Form dialog in boxes.Count > 0 ? new List<Form>() : open.Where(form => form.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm").ToList())
                    {
                        if (fileName != null)
                        {
                            Descendants(dialog).OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                        }
                        // Clicked after this tick returns, so that the timer answers what the click opens.
                        Button accept = Descendants(dialog).OfType<Button>().First(button => button.Text == "Save" || button.Text == "Open");
                        dialog.BeginInvoke(new Action(accept.PerformClick));
                    }
                };
                timer.Start();
                action();
                Application.DoEvents();
                timer.Stop();
            }
            return texts;
        }

        /// <summary>
        /// Pumps the message loop, as the program's own loop would, until the condition holds.
        /// </summary>
        public static void PumpUntil(Func<bool> condition, int timeoutMilliseconds = 60000)
        {
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < deadline, "timed out waiting for the form");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Async handlers continue on the form's thread through its synchronization context, as
        /// under Application.Run.
        /// </summary>
        public static void UseFormsContext()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
