/*
 * Traces focus changes across a whole control tree to the Trace listeners. Register hooks GotFocus
 * and LostFocus on a control and, recursively, on every descendant. It also hooks ControlAdded and
 * ControlRemoved, so children added later are tracked and removed ones are released. Unregister
 * walks the same tree removing the handlers. No state is kept, so registering a control twice
 * doubles its trace output.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace NORREFEN
{
    public static class FocusTracker
    {
        static void GotFocus(object sender, EventArgs e)
        {
            Trace.WriteLine($"{sender} got focus");
        }

        static void LostFocus(object sender, EventArgs e)
        {
            Trace.WriteLine($"{sender} lost focus");
        }

        static void ControlAdded(object sender, ControlEventArgs e)
        {
            // A control added to any tracked container has its whole subtree hooked, not just
            // itself.
            InstallChangeNotifications(e.Control);
        }

        static void ControlRemoved(object sender, ControlEventArgs e)
        {
            DeinstallChangeNotifications(e.Control);
        }

        static void InstallChangeNotifications(Control control)
        {
            control.GotFocus += GotFocus;
            control.LostFocus += LostFocus;

            control.ControlAdded += ControlAdded;
            control.ControlRemoved += ControlRemoved;

            // Recursion covers every nested level of the tree that exists at the time of the call.
            foreach (Control nestedControl in control.Controls)
            {
                InstallChangeNotifications(nestedControl);
            }
        }

        static void DeinstallChangeNotifications(Control control)
        {
            control.GotFocus -= GotFocus;
            control.LostFocus -= LostFocus;

            control.ControlAdded -= ControlAdded;
            control.ControlRemoved -= ControlRemoved;

            foreach (Control nestedControl in control.Controls)
            {
                DeinstallChangeNotifications(nestedControl);
            }
        }

        public static void Register(Control control)
        {
            InstallChangeNotifications(control);
        }

        public static void Unregister(Control control)
        {
            DeinstallChangeNotifications(control);
        }
    }
}
