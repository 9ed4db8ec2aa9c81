namespace ZenbeDor
{
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using FendeNor.Utils;

    public class Program
    {
        [STAThread]
        public static void Main()
        {
            // An exception a UI handler does not catch shows FendeNor's error dialog.
            ExceptionHandler handler = new ExceptionHandler(String.Empty);
            Application.ThreadException += new ThreadExceptionEventHandler(handler.OnThreadException);
            Application.Run(new MainForm());
        }
    }
}
