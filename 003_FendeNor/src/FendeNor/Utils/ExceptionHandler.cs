/*
 * Shows unhandled UI-thread exceptions in an ExceptionForm that carries the message, the stack
 * trace and the url given to the constructor. The application exits when the user picks Abort.
 */
using System;
using System.Threading; 
using System.Windows.Forms; 
namespace FendeNor.Utils {
	public class ExceptionHandler {
		private string url;
		public ExceptionHandler(string url)
		{
			this.url = url;
		}
	  public void OnThreadException(object sender, ThreadExceptionEventArgs t)  
	  {  
	    DialogResult result = DialogResult.Cancel;  
	    try  
	    {  
	      result = this.ShowThreadExceptionDialog(t.Exception);  
	    }  
	    catch  
	    {  
			// If the dialog itself fails, a fallback box is shown and the application exits
			// whichever button is pressed.
			try  
			{  
				MessageBox.Show("Fatal Error", "Fatal Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);  
			}  
			finally  
			{  
				Application.Exit();  
			}  
	    }  
	    // Exits the program when the user clicks Abort.  
	    if (result == DialogResult.Abort)  
	      Application.Exit();  
	  }  

	  // Creates the error message and displays it.  
	  public DialogResult ShowThreadExceptionDialog(System.Exception e)  
	  {  
	    string errorMsg = e.Message + "\r\n" + e.StackTrace;  
	    ExceptionForm errorform = new ExceptionForm(errorMsg, this.url);
		errorform.TopMost = true;
	    return errorform.ShowDialog();  
	  }  
	}
}
