using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace GALVEFEN.Tests
{
	/// <summary>
	/// One main window for the whole test run, made as Main makes it (new Form1(), Init(), shown)
	/// on the shared test home, with its handlers called as their events would call them.
	/// </summary>
	public static class TestMainWindow
	{
		static Form1 s_form;

		public static Form1 Form
		{
			get
			{
				if (s_form == null)
				{
					string home = TestHome.Dir;
					// The pointer is kept off the window, so no control under it shows a tooltip over what a test reads off the screen.
					Cursor.Position = Point.Empty;
					Form1 form = new Form1();
					form.Init();
					form.Show();
					// Form1_Load fills the lists and starts the portfolio load, which ends with firstLoad false.
					Pump(() => Field<ComboBox>(form, "watchLists").Items.Count == 2 && !Field<bool>(form, "firstLoad"));
					s_form = form;
				}
				return s_form;
			}
		}

		public static T Field<T>(Form1 form, string name)
		{
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>Calls a handler or method of the main window by name.</summary>
		public static object Call(string method, params object[] args)
		{
			return typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(Form, args);
		}

		/// <summary>Runs the window's messages until done() holds (at most 30 s).</summary>
		public static void Pump(Func<bool> done)
		{
			for (int i = 0; i < 600 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			Assert.True(done());
		}
	}

	/// <summary>
	/// A job test of the shared main window: the shared configuration is given back as it was when
	/// the test ends; message boxes are read into m_messages and closed; dialogs are answered
	/// through their controls from a timer while the program waits in ShowDialog.
	/// </summary>
	public abstract class WindowJobTests : IDisposable
	{
		protected readonly MasterConfig m_config = TestHome.Config;
		protected readonly List<string> m_messages = new List<string>();
		/// <summary>The button that closes the message boxes; the first one where a box has no such button.</summary>
		protected string m_messageButton = "OK";
		readonly object[] m_saved;
		readonly List<Timer> m_timers = new List<Timer>();

		static FieldInfo[] ConfigFields
		{
			get { return typeof(MasterConfig).GetFields(BindingFlags.Public | BindingFlags.Instance); }
		}

		protected WindowJobTests()
		{
			m_saved = ConfigFields.Select(f => f.GetValue(m_config)).ToArray();
			Every(delegate
			{
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToArray())
				{
					BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
					m_messages.Add((string)box.GetType().GetField("msgbox_text", flags).GetValue(box));
					Button[] buttons = (Button[])box.GetType().GetField("buttons", flags).GetValue(box);
					buttons.Where(b => b != null).OrderBy(b => b.Text.Replace("&", "") == m_messageButton ? 0 : 1).First().PerformClick();
				}
			});
		}

		public virtual void Dispose()
		{
			foreach (Timer timer in m_timers)
				timer.Dispose();
			FieldInfo[] fields = ConfigFields;
			for (int i = 0; i < fields.Length; i++)
				fields[i].SetValue(m_config, m_saved[i]);
			m_config.save();
		}

		/// <summary>A timer of its own for each task, as a timer does not tick again while its own handler runs.</summary>
		Timer Every(EventHandler tick)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += tick;
			m_timers.Add(timer);
			timer.Start();
			return timer;
		}

		protected static Form1 Window { get { return TestMainWindow.Form; } }

		protected static T Field<T>(string name)
		{
			return TestMainWindow.Field<T>(Window, name);
		}

		protected static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		protected static void Click(Form form, string button)
		{
			Find<Button>(form, button).PerformClick();
		}

		/// <summary>Calls the window's handler as its menu item or button would, then Idle.</summary>
		protected static void Call(string handler)
		{
			TestMainWindow.Call(handler, Window, EventArgs.Empty);
			Idle();
		}

		/// <summary>
		/// Mono raises Idle only inside a message loop; the main window's Idle handler enables the
		/// windows a closed dialog left disabled.
		/// </summary>
		protected static void Idle()
		{
			typeof(Application).GetMethod("RaiseIdle").Invoke(null, new object[] { EventArgs.Empty });
		}

		/// <summary>The next modal window of type T (and of the named type, if given) that the program shows gets this answer.</summary>
		protected void Answer<T>(Action<T> answer, string typeName = null) where T : Form
		{
			Timer timer = null;
			timer = Every(delegate
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal && (typeName == null || f.GetType().Name == typeName));
				if (form != null)
				{
					timer.Stop();
					answer(form);
				}
			});
		}
	}
}
