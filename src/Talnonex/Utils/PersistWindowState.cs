/*
 * Saves a form's bounds and window state as registry strings under RegistryPath when the form
 * closes, and puts them back when it next loads. Setting Parent hooks both events, so RegistryPath
 * must already be set before the form loads. If no Bounds value is stored, nothing is restored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talnonex.RegistryKit;

namespace Talnonex.Utils
{
    /// <summary>
    /// Keeps a form's place, size and state under a registry path: restored when the form loads,
    /// saved when it closes.
    /// </summary>
    public class PersistWindowState
    {
        private Form m_Parent;

        public string RegistryPath { get; set; }

        public Form Parent
        {
            get { return m_Parent; }
            set
            {
                m_Parent = value;
                m_Parent.Load += new EventHandler(Parent_Load);
                m_Parent.FormClosing += new FormClosingEventHandler(Parent_FormClosing);
            }
        }

        private void Parent_Load(object sender, EventArgs e)
        {
            string bounds = RegistryWorker.GetRegistryStringValue(RegistryPath, "Bounds");
            if (string.IsNullOrEmpty(bounds))
                return;
            // StartPosition is switched to Manual so the form takes the stored Bounds as its
            // place.
            m_Parent.StartPosition = FormStartPosition.Manual;
            // Bounds are held as four comma-separated numbers, X, Y, Width and Height, in
            // invariant format.
            m_Parent.Bounds = (Rectangle)new RectangleConverter().ConvertFromInvariantString(bounds);
            m_Parent.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), RegistryWorker.GetRegistryStringValue(RegistryPath, "WindowState"));
        }

        private void Parent_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A maximised or minimised form saves RestoreBounds, so that it returns to its
            // previous normal size. A minimised state is stored as Normal, so the form never
            // reopens minimised.
            Rectangle bounds = m_Parent.WindowState == FormWindowState.Normal ? m_Parent.Bounds : m_Parent.RestoreBounds;
            RegistryWorker.SetRegistryStringValue(RegistryPath, "Bounds", new RectangleConverter().ConvertToInvariantString(bounds), true);
            RegistryWorker.SetRegistryStringValue(RegistryPath, "WindowState", (m_Parent.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : m_Parent.WindowState).ToString(), true);
        }
    }
}
