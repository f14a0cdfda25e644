/*
 * Window contract for showing, focusing, modal display and close notification, where ShowDialog
 * returns a Windows Forms DialogResult while Owner is a WPF Window.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace SyreVik.Pages
{
    internal interface IWindow
    {
        event EventHandler Closed;

        Window Owner { get; set; }

        void Show();

        bool Focus();

        DialogResult ShowDialog();
    }
}
