/*
 * Appends details of otherwise unhandled exceptions to error_log.txt in the application's base
 * directory. Initialize hooks three sources: the AppDomain, the main window's dispatcher and
 * unobserved task exceptions. Each handler passes its exception and a source label to
 * LogException, which writes one timestamped entry.
 */
using System.IO;

namespace SL_Anim_Toggle_Tool.Services
{
    public class CrashLogger
    {
        private static readonly string logFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "error_log.txt");

        public static void Initialize(MainWindow mainWindow)
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            mainWindow.Dispatcher.UnhandledException += Dispatcher_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
        }

        private static void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            LogException(e.Exception, "DispatcherUnhandledException");
            e.Handled = false; // set to true to prevent app crash
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, so anything that is not an Exception is not
            // logged.
            if (e.ExceptionObject is Exception ex)
            {
                LogException(ex, "AppDomain UnhandledException");
            }
        }

        private static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            LogException(e.Exception, "TaskScheduler UnobservedTaskException");
            // Unlike the other two handlers, this one marks the exception as observed.
            e.SetObserved();
        }

        private static void LogException(Exception ex, string source)
        {
            try
            {
                // Only the innermost exception is logged. For example, a TargetInvocationException
                // wrapping an IOException is recorded as the IOException.
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }

                string message = $"[{DateTime.Now}] {source}\n{ex.GetType()}: {ex.Message}\n{ex.StackTrace}\n\n";
                // AppendAllText creates the file if it does not exist. Any failure while writing
                // is swallowed by the empty catch, so logging never throws from inside a crash
                // handler.
                File.AppendAllText(logFilePath, message);
            }
            catch 
            {}
        }
    }
}
