using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace FendeNor.Utils
{
	/// <summary>
	/// The error dialog of ExceptionHandler: shows the message and stack trace, offers the
	/// support url, and answers Abort (end the program) or Ignore (go on).
	/// </summary>
	public class ExceptionForm : Form
	{
		private TextBox txtError;
		private LinkLabel lnkUrl;
		private Button btnAbort;
		private Button btnContinue;
		private string url;

		public ExceptionForm(string errorMsg, string url)
		{
			this.url = url;
			InitializeComponent();
			this.txtError.Text = errorMsg;
			this.lnkUrl.Text = url;
		}

		/// <summary>
		/// Enter and Escape both answer Ignore, so only the Abort button ends the program.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtError = new TextBox();
			this.lnkUrl = new LinkLabel();
			this.btnAbort = new Button();
			this.btnContinue = new Button();
			this.SuspendLayout();
			// 
			// txtError
			// 
			this.txtError.Location = new System.Drawing.Point(8, 8);
			this.txtError.Multiline = true;
			this.txtError.Name = "txtError";
			this.txtError.ReadOnly = true;
			this.txtError.ScrollBars = ScrollBars.Both;
			this.txtError.Size = new System.Drawing.Size(456, 200);
			// 
			// lnkUrl
			// 
			this.lnkUrl.Location = new System.Drawing.Point(8, 216);
			this.lnkUrl.Name = "lnkUrl";
			this.lnkUrl.Size = new System.Drawing.Size(456, 20);
			this.lnkUrl.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkUrl_LinkClicked);
			// 
			// btnAbort
			// 
			this.btnAbort.DialogResult = DialogResult.Abort;
			this.btnAbort.Location = new System.Drawing.Point(296, 244);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Text = "Abort";
			// 
			// btnContinue
			// 
			this.btnContinue.DialogResult = DialogResult.Ignore;
			this.btnContinue.Location = new System.Drawing.Point(384, 244);
			this.btnContinue.Name = "btnContinue";
			this.btnContinue.Text = "Continue";
			// 
			// ExceptionForm
			// 
			this.AcceptButton = this.btnContinue;
			this.CancelButton = this.btnContinue;
			this.ClientSize = new System.Drawing.Size(472, 276);
			this.Controls.Add(this.txtError);
			this.Controls.Add(this.lnkUrl);
			this.Controls.Add(this.btnAbort);
			this.Controls.Add(this.btnContinue);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExceptionForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Error";
			this.ResumeLayout(false);
		}

		private void lnkUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(this.url);
		}
	}
}
