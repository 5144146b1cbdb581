/*
 * Test data paths point into a Data folder beside the test assembly, and Copy and Write place
 * uniquely named temporary files. Dismissing starts a 200 ms Windows Forms timer, then runs the
 * action; the ticks run when the action pumps messages, as a modal window's loop does, and each
 * tick closes every modal form after recording its texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LORDETRA.Tests
{
    internal static class TestFiles
    {
        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        public static string Copy(string name)
        {
            // Only the extension is kept and a new Guid names the file, so File.Copy never meets
            // an existing target.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Path.GetExtension(name));
            File.Copy(Data(name), file);
            return file;
        }

        public static string Write(string name, string content)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Path.GetExtension(name));
            File.WriteAllText(file, content);
            return file;
        }
    }

    /// <summary>Closes every modal window that the action shows and returns the texts they showed.</summary>
    internal static class Dialogs
    {
        public static List<string> Dismissing(Action action)
        {
            var shown = new List<string>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // The list is copied first because closing a form removes it from
                    // Application.OpenForms during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Modal)
                        {
                            shown.Add(Text(form));
                            form.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        /// <summary>The caption and every text a window shows.</summary>
        public static string Text(Form form)
        {
            // Mono's message box draws its text, which it keeps in msgbox_text.
            var message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            // On forms without msgbox_text the field is null, so ?. yields null and that line
            // stays empty.
            return form.Text + "\n" + message?.GetValue(form) + "\n" + Texts(form);
        }

        private static string Texts(Control control)
        {
            string text = "";
            foreach (Control child in control.Controls)
            {
                // Depth first: each child's text, then all its descendants' texts.
                text += child.Text + "\n" + Texts(child);
            }
            return text;
        }
    }
}
