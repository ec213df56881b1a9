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
        /// Runs the action while a timer answers every message box with the given result, and
        /// returns the texts of the boxes in the order they opened.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action, DialogResult answer = DialogResult.OK)
        {
            var texts = new List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(IsMessageBox).ToList())
                    {
                        FieldInfo text = box.GetType().GetField("msgbox_text", Private);
                        texts.Add(text == null ? box.Text : Convert.ToString(text.GetValue(box)));
                        box.DialogResult = answer;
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

        private static bool IsMessageBox(Form form)
        {
            return form.GetType().FullName.Contains("MessageBox");
        }
    }
}
