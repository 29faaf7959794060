using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Tests.Support
{
    /// <summary>
    /// Answers the modal windows a call opens: a WinForms timer looks for a new open form, records it,
    /// and hands it to the answer (which clicks a button or closes it), so that no test hangs.
    /// </summary>
    internal sealed class ModalAnswerer : IDisposable
    {
        private readonly Timer m_objTimer = new Timer();
        private readonly HashSet<Form> m_lstKnown;
        private readonly Func<Form, bool> m_objAnswer;

        /// <summary>The texts of every label and the caption of each answered form, in order.</summary>
        internal readonly List<string> Seen = new List<string>();

        /// <param name="p_objAnswer">Answers a form; returns false to leave it for a later tick.</param>
        internal ModalAnswerer(Func<Form, bool> p_objAnswer)
        {
            m_objAnswer = p_objAnswer;
            // Forms already open at construction are treated as known, so only windows opened
            // afterwards are ever answered.
            m_lstKnown = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A WinForms timer ticks on the UI thread, so it keeps firing inside a modal dialog's
            // own message loop.
            m_objTimer.Interval = 100;
            m_objTimer.Tick += delegate
            {
                // Iterate over a copy, because answering a form can close it and change OpenForms
                // mid-loop.
                foreach (Form l_objForm in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (m_lstKnown.Contains(l_objForm) || !l_objForm.Visible)
                        continue;
                    // Only answered forms become known, so a false answer is retried every 100 ms.
                    if (m_objAnswer(l_objForm))
                    {
                        // Entry layout: caption|alert text|non-button control texts.
                        Seen.Add(l_objForm.Text + "|" + string.Join("|", AllTexts(l_objForm)));
                        m_lstKnown.Add(l_objForm);
                    }
                }
            };
            m_objTimer.Start();
        }

        /// <summary>Closes every alert with the button of the given text (for example "OK", "Yes", "No").</summary>
        internal static ModalAnswerer Click(string p_strButton)
        {
            // The "&" mnemonic markers are stripped, so "&Yes" matches "Yes".
            return new ModalAnswerer(f => { Button l_objButton = AllControls(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == p_strButton); if (l_objButton == null) return false; l_objButton.PerformClick(); return true; });
        }

        internal static IEnumerable<Control> AllControls(Control p_objParent)
        {
            foreach (Control l_objChild in p_objParent.Controls)
            {
                yield return l_objChild;
                foreach (Control l_objGrandChild in AllControls(l_objChild))
                    yield return l_objGrandChild;
            }
        }

        /// <summary>The message of an alert: Mono's MessageBox draws it itself and keeps it in its field msgbox_text.</summary>
        internal static string AlertText(Form p_objForm)
        {
            System.Reflection.FieldInfo l_objText = p_objForm.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // Without that field, the caption stands in for the message.
            return null == l_objText ? p_objForm.Text : (string)l_objText.GetValue(p_objForm);
        }

        private static IEnumerable<string> AllTexts(Form p_objForm)
        {
            return new[] { AlertText(p_objForm) }.Concat(AllControls(p_objForm).Where(c => !(c is Button) && !string.IsNullOrEmpty(c.Text)).Select(c => c.Text));
        }

        public void Dispose()
        {
            m_objTimer.Stop();
            m_objTimer.Dispose();
        }
    }
}
