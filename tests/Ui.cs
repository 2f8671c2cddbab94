using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;

namespace JalvaTor.Tests
{
	/// <summary>Runs program code that opens modal dialogs: each dialog's texts are recorded and it is closed.</summary>
	public static class Ui
	{
		/// <summary>A file dialog among them is answered with file, typed in and opened as the user does.</summary>
		public static List<string> AnswerDialogs(Action action, DialogResult answer = DialogResult.OK, string file = null)
		{
			var seen = new List<string>();
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
				{
					seen.Add(form.GetType().Name + ": " + Texts(form));
					if (file == null || !OpenFile(form, file)) form.DialogResult = answer;
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			return seen;
		}

		/// <summary>The main window as the program opens it after login: shown, so its Load opens the list (or the settings of a
		/// first start, closed here) and, the workstation's key having expired, the synchronization form in mode 1 over it.</summary>
		public static FrmMainForm OpenMain()
		{
			var main = new FrmMainForm();
			AnswerDialogs(() => { main.Show(); Pump(); });
			return main;
		}

		/// <summary>Lets the form's queued events (Load, Shown, timers) run.</summary>
		public static void Pump(int times = 20)
		{
			for (int i = 0; i < times; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
		}

		/// <summary>A private field of a form (its controls are private fields).</summary>
		public static T Get<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(owner);
		}

		/// <summary>Calls a form's event handler, as a click on its control does.</summary>
		public static void Click(object owner, string handler)
		{
			owner.GetType().GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
				.Invoke(owner, new object[] { owner, EventArgs.Empty });
		}

		/// <summary>The list's posting requests are recorded in ids instead of being sent (the main window's handler is replaced).</summary>
		public static void RecordPosting(FrmCertificates list, List<int> ids)
		{
			typeof(FrmCertificates).GetField("SyncCertificate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.SetValue(list, (FrmCertificates.SyncCertificateEventHandler)((s, e) => ids.AddRange(e.Ids)));
		}

		/// <summary>Types file into a file dialog's name box and opens it, as the user does; false if form is no file dialog.</summary>
		public static bool OpenFile(Form form, string file)
		{
			Button open = All(form).OfType<Button>().FirstOrDefault(b => b.Text == "Open");
			Control name = All(form).FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.Text == "");
			if (open == null || name == null) return false;
			name.Text = file;
			open.PerformClick();
			return true;
		}

		/// <summary>A control and every control inside it.</summary>
		public static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));

		static string Texts(Control control)
		{
			return string.Join(" | ", new[] { control.Text }.Concat(control.Controls.Cast<Control>().Select(Texts)).Where(t => !string.IsNullOrEmpty(t)));
		}
	}
}
