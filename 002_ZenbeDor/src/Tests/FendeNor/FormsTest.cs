using System;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using FendeNor.Utils;

namespace ZenbeDor.Tests.Library
{
	[TestFixture]
	public class FormsTest
	{
		private class ChildForm : Form
		{
		}

		[Test]
		public void GetMdiChildFindsOrMakesTheChild()
		{
			Form parent = new Form();
			parent.IsMdiContainer = true;
			parent.Show();
			try
			{
				// With create false, nothing is made and null comes back.
				Assert.IsNull(WinFormsHelper.GetMdiChild(ref parent, typeof(ChildForm), false));
				Form child = WinFormsHelper.GetMdiChild(ref parent, typeof(ChildForm), true);
				Assert.IsInstanceOf<ChildForm>(child);
				Assert.AreSame(parent, child.MdiParent);
				Assert.IsTrue(child.Visible);
				// A second call returns the existing child instead of making another one.
				Assert.AreSame(child, WinFormsHelper.GetMdiChild(ref parent, typeof(ChildForm), true));
			}
			finally
			{
				parent.Close();
			}
		}

		// Raises an exception through the handler, reads the dialog it opens and answers with button.
		private string Answer(string button)
		{
			ExceptionHandler handler = new ExceptionHandler("http://support.test/help");
			string shown = "";
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			// OnThreadException returns only once the dialog is answered, so this tick does the
			// reading and the clicking.
			timer.Tick += delegate
			{
				Form dialog = null;
				foreach (Form f in Application.OpenForms)
					if (f is ExceptionForm) dialog = f;
				// The tick may come before the dialog is up; it then waits for the next one.
				if (dialog == null) return;
				// The timer is stopped before clicking so a later tick cannot answer twice.
				timer.Stop();
				foreach (Control c in dialog.Controls)
					shown += c.Text + "\n";
				foreach (Control c in dialog.Controls)
					if (c.Text == button) ((Button)c).PerformClick();
			};
			timer.Start();
			Exception e;
			try { throw new InvalidOperationException("disk full"); } catch (Exception ex) { e = ex; }
			handler.OnThreadException(this, new ThreadExceptionEventArgs(e));
			return shown;
		}

		[Test]
		public void ExceptionFormShowsErrorAndAbortEndsTheProgram()
		{
			Form other = new Form();
			other.Show();
			string shown = Answer("Continue");
			StringAssert.Contains("disk full\r\n", shown);
			StringAssert.Contains("FormsTest.Answer", shown);
			StringAssert.Contains("http://support.test/help", shown);
			// Continue leaves the other open forms alone.
			Assert.IsFalse(other.IsDisposed);
			// Application.Exit leaves a quit message in the queue of its thread: keep it off this one.
			Thread thread = new Thread(delegate() { Answer("Abort"); });
			// Forms need an STA thread.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			// Abort ended the program: even the form made on the test thread is disposed.
			Assert.IsTrue(other.IsDisposed);
		}
	}
}
