using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Form1 keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsApplication5.Tests
{
	/// <summary>
	/// Drives Form1 through its own buttons and menu items, as a user does. Each test starts a
	/// fresh Form1 as Main does, from the folder that holds japan.csv and the sounds.
	/// </summary>
	public class Form1Tests : IDisposable
	{
		private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		private readonly Form1 form;

		public Form1Tests()
		{
			Environment.CurrentDirectory = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
			form = new Form1();
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		private object Field(string name)
		{
			return typeof(Form1).GetField(name, Hidden).GetValue(form);
		}

		private void Press(string button)
		{
			((Button)Field("button_" + button)).PerformClick();
		}

		private void Keys(string digits)
		{
			foreach (char digit in digits)
				Press(digit.ToString());
		}

		private void Menu(string item)
		{
			((MenuItem)Field(item)).PerformClick();
		}

		private void Tick(string timer)
		{
			typeof(Form1).GetMethod(timer + "_Tick", Hidden).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		/// <summary>
		/// Waits for the next modal dialog, hands it to look, and closes it with OK. Returns what
		/// the dialog showed: its title and the text of every control on it.
		/// </summary>
		private static Func<string> WhenDialog(Action<Form> look)
		{
			string seen = null;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms)
				{
					if (!dialog.Modal)
						continue;
					timer.Dispose();
					seen = dialog.Text + "|" + Texts(dialog);
					look(dialog);
					dialog.DialogResult = DialogResult.OK;
					return;
				}
			};
			timer.Start();
			return delegate { return seen; };
		}

		private static string Texts(Control parent)
		{
			string all = "";
			foreach (Control control in parent.Controls)
				all += control.Text + "|" + Texts(control);
			return all;
		}

		[Fact]
		public void Start_LoadsTheSoundsAndDrawsTheTitleRow()
		{
			Assert.Equal("歴卓", ((string[])Field("tb_year"))[0]);
			Assert.Equal("日本史年表", ((string[])Field("tb_deki"))[0]);
			Assert.Equal("Ver1.1", ((string[])Field("tb_gen"))[0]);
			Assert.Equal(File.ReadAllLines("japan.csv").Length, (int)Field("rtb_line"));
			Assert.Equal(new FileInfo("pikoon.wav").Length, ((byte[])Field("buffer1")).Length);
			Assert.Equal(new FileInfo("buuu.wav").Length, ((byte[])Field("buffer2")).Length);
			Assert.Equal(0, Form1.modetype);
			Assert.Equal("", Form1.kei_fou);
		}

		[Fact]
		public void Search_ShowsTheEventOfAYearAndSteps()
		{
			Press("Kei");
			Keys("1600");
			Assert.Equal("1600", Form1.kei_fou);
			Press("ken");
			Assert.Equal("1600年", Form1.kei_fou);
			Assert.Equal("関ヶ原の戦い", Form1.zen_fou);
			Press("down");
			Assert.Equal("1603年", Form1.kei_fou);
			Press("up");
			Assert.Equal("1600年", Form1.kei_fou);
			Press("ken");
			Assert.Equal("1603年", Form1.kei_fou);

			Press("ac");
			Assert.Equal("", Form1.zen_fou + Form1.kei_fou);
			Keys("16");
			Press("del");
			Assert.Equal("1", Form1.kei_fou);
			Press("ken");
			Assert.Equal("57年", Form1.kei_fou);
		}

		[Fact]
		public void Search_HarmlessMistakesBeepAndChangeNothing()
		{
			Press("ken");
			Assert.Equal("", Form1.zen_fou + Form1.kei_fou);
			Keys("12345");
			Assert.Equal("1234", Form1.kei_fou);

			Press("ac");
			Keys("1");
			Press("ken");
			Press("up");
			Assert.Equal("57年", Form1.kei_fou);

			Press("ac");
			Keys("9999");
			Press("ken");
			Assert.Equal("2019年", Form1.kei_fou);
			Press("down");
			Assert.Equal("2019年", Form1.kei_fou);
		}
	}
}
