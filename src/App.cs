/*
 * Starts the WPF application on an STA thread and runs it with Window1 shown.
 */
using System;
using System.Windows;

namespace WpfApplication2
{
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            new App().Run(new Window1());
        }
    }
}
