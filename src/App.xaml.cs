/*
 * Starts the Silverlight app with MainPage as the root visual. When no debugger is attached, it
 * marks unhandled exceptions as handled and reports each one to the hosting page as a JavaScript
 * error on a later dispatcher pass.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Windows.Browser;

namespace TileViewAutoResize
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new MainPage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }
        
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // With a debugger attached, Handled stays false and the exception is left to the
            // runtime.
            if (!Debugger.IsAttached)
            {
                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                // Reporting is queued on the dispatcher, so it runs after this handler has
                // returned.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF pairs become a literal backslash-n,
                // so the text fits inside the double-quoted script string below. Lone CR or LF
                // characters are left as they are.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " 
                    + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
