using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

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
}
