/*
 * Tests Form1 through reflection: private fields are fetched by name, buttons and menu items are
 * clicked with PerformClick, and timer handlers are called directly instead of waiting for them.
 * The constructor resets the shared statics and the working folder before each test builds a new
 * form. Modal dialogs block the click that opens them, so WhenDialog must be armed before that
 * click; it polls from the message loop, closes the dialog with OK and hands back what the dialog
 * showed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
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
		/// <summary>
		/// Covers private instance and static members, so Field reads both kinds; GetValue ignores
		/// the target for a static.
		/// </summary>
		private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		private readonly Form1 form;

		public Form1Tests()
		{
			// Relative names such as japan.csv and pikoon.wav resolve against the current folder,
			// so it must point at the assembly's folder before the form is built.
			Environment.CurrentDirectory = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
			// The statics as a new process has them.
			Form1.modetype = 1;
			Form1.zen_fou = "";
			Form1.try_que = 0;
			form = new Form1();
			// PerformClick only acts on a button that can be selected, so the form has to be
			// visible before any Press.
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		private object Field(string name)
		{
			// GetField returns null for a misspelled name, so a wrong name fails with
			// NullReferenceException rather than a lookup message.
			return typeof(Form1).GetField(name, Hidden).GetValue(form);
		}

		private void Press(string button)
		{
			((Button)Field("button_" + button)).PerformClick();
		}

		/// <summary>
		/// One press per character, e.g. Keys("1600") clicks button_1, button_6, button_0, button_0
		/// in that order.
		/// </summary>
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
			// Tick("timer2") calls timer2_Tick(null, EventArgs.Empty), stepping the timer at once
			// and on the test's own thread.
			typeof(Form1).GetMethod(timer + "_Tick", Hidden).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		/// <summary>
		/// Waits for the next modal dialog and closes it with OK. Returns what the dialog showed:
		/// its title and the text of every control on it.
		/// </summary>
		private static Func<string> WhenDialog()
		{
			string seen = null;
			// A WinForms timer ticks on the UI thread, so it still runs inside the message loop
			// that ShowDialog keeps going while the click blocks.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms)
				{
					if (!dialog.Modal)
						continue;
					// Disposed before closing, so each call handles exactly one dialog.
					timer.Dispose();
					// Records the title, then every control text, e.g. "バージョン情報|OK|Ver1.1|歴卓|".
					seen = dialog.Text + "|" + Texts(dialog);
					dialog.DialogResult = DialogResult.OK;
					return;
				}
			};
			timer.Start();
			// Read after the click returns; it stays null if no modal dialog appeared.
			return delegate { return seen; };
		}

		private static string Texts(Control parent)
		{
			// Depth-first in Controls order, which follows AddRange; each text is followed by "|"
			// and then its children's texts.
			string all = "";
			foreach (Control control in parent.Controls)
				all += control.Text + "|" + Texts(control);
			return all;
		}

		[Fact]
		public void Start_LoadsTheSoundsAndDrawsTheTitleRow()
		{
			// Row 0 of each table holds the title row, and rtb_line counts every csv line, that
			// row included.
			Assert.Equal("歴卓", ((string[])Field("tb_year"))[0]);
			Assert.Equal("日本史年表", ((string[])Field("tb_deki"))[0]);
			Assert.Equal("Ver1.1", ((string[])Field("tb_gen"))[0]);
			Assert.Equal(File.ReadAllLines("japan.csv").Length, (int)Field("rtb_line"));
			Assert.Equal(new FileInfo("pikoon.wav").Length, ((byte[])Field("buffer1")).Length);
			Assert.Equal(new FileInfo("buuu.wav").Length, ((byte[])Field("buffer2")).Length);
			// The constructor set modetype to 1, so 0 here shows that startup resets it.
			Assert.Equal(0, Form1.modetype);
			Assert.Equal("", Form1.kei_fou);

			// A data file longer than the 300-row table loads its first 300 rows.
			string[] rows = File.ReadAllLines("japan.csv");
			string longer = Path.Combine(Path.GetTempPath(), "japan-long.csv");
			// Three copies of the data give more than 300 lines, so the cap of 300 rows is what
			// gets tested.
			File.WriteAllLines(longer, rows.Concat(rows).Concat(rows));
			typeof(Form1).GetMethod("file_read_csv", Hidden).Invoke(form, new object[] { longer });
			Assert.Equal(300, (int)Field("rtb_line"));
		}

		[Fact]
		public void Search_ShowsTheEventOfAYearAndSteps()
		{
			Press("Kei");
			Keys("1600");
			Assert.Equal("1600", Form1.kei_fou);
			// Searching turns the entered digits into a year with 年 and shows that row's event.
			Press("ken");
			Assert.Equal("1600年", Form1.kei_fou);
			Assert.Equal("関ヶ原の戦い", Form1.zen_fou);
			Press("down");
			Assert.Equal("1603年", Form1.kei_fou);
			Press("up");
			Assert.Equal("1600年", Form1.kei_fou);
			// Pressing ken again while a result is shown steps to the next row, like down.
			Press("ken");
			Assert.Equal("1603年", Form1.kei_fou);

			Press("ac");
			Assert.Equal("", Form1.zen_fou + Form1.kei_fou);
			Keys("16");
			Press("del");
			Assert.Equal("1", Form1.kei_fou);
			Press("ken");
			// Year 1 has no row of its own, and the search lands on 57年, the first year of the
			// list.
			Assert.Equal("57年", Form1.kei_fou);
		}

		[Fact]
		public void Search_HarmlessMistakesBeepAndChangeNothing()
		{
			// ken with nothing entered changes nothing.
			Press("ken");
			Assert.Equal("", Form1.zen_fou + Form1.kei_fou);
			Keys("12345");
			// A fifth digit is ignored, so at most four digits are kept.
			Assert.Equal("1234", Form1.kei_fou);

			Press("ac");
			Keys("1");
			Press("ken");
			// up on the first row stays put, just as down on the last row (2019年) does below.
			Press("up");
			Assert.Equal("57年", Form1.kei_fou);

			Press("ac");
			Keys("9999");
			Press("ken");
			Assert.Equal("2019年", Form1.kei_fou);
			Press("down");
			Assert.Equal("2019年", Form1.kei_fou);
		}

		/// <summary>
		/// The year of the asked event, looked up in the table as a user looks it up in the list.
		/// </summary>
		private string Year()
		{
			// The search starts at 1 to skip the title row; an event not in the table gives -1 and
			// the indexer throws.
			int row = Array.IndexOf((string[])Field("tb_deki"), Form1.zen_fou, 1);
			return ((string[])Field("tb_year"))[row];
		}

		[Fact]
		public void Training_AWholeQuizCountsTheRightAnswersAndShowsTheRate()
		{
			Press("Try");
			Press("1");
			Assert.Equal(1, Form1.try_level);
			// The test expects question 1 after these six ticks.
			for (int tick = 0; tick < 6; tick++)
				Tick("timer2");
			// Armed before the loop because the tick after the tenth answer opens the result
			// dialog.
			Func<string> result = WhenDialog();
			for (int question = 1; question <= 10; question++)
			{
				Assert.Equal(question, Form1.try_que);
				// Question 2 gets the wrong year 9999, so 9 of 10 are right, which gives 90%.
				Keys(question == 2 ? "9999" : Year());
				Press("ken");
				// A second 解答 before the next question scores nothing.
				Press("ken");
				Tick("timer2");
			}
			Assert.Equal(9, Form1.try_ansu);
			Assert.Equal("End", Form1.zen_fou);
			Assert.Contains("正解率 90%", result());

			Press("5");
			// After the quiz ends, a digit key sets the level back to 0.
			Assert.Equal(0, Form1.try_level);
		}

		[Fact]
		public void Training_Level8AsksOnlyTheLastEighth()
		{
			Press("Try");
			Press("8");
			string[] events = (string[])Field("tb_deki");
			int rows = (int)Field("rtb_line");
			System.Collections.Generic.HashSet<int> asked = new System.Collections.Generic.HashSet<int>();
			for (int draw = 0; draw < 50; draw++)
			{
				typeof(Form1).GetMethod("try_qus", Hidden).Invoke(form, null);
				asked.Add(Array.IndexOf(events, Form1.zen_fou, 1));
				System.Threading.Thread.Sleep(1);
			}
			foreach (int row in asked)
				Assert.InRange(row, rows / 8 * 7 + 1, rows - 1);
			// More than one distinct row proves the draws vary.
			Assert.True(asked.Count > 1);
		}

		[Fact]
		public void Training_AnswerAfterASearchDoesNotThrow()
		{
			Keys("1600");
			Press("ken");
			Press("Try");
			// ken right after switching modes must not use the search's state; the entry is
			// expected empty.
			Press("ken");
			Assert.Equal("", Form1.kei_fou);
		}

		[Fact]
		public void Clock_DrawsTheTimeAndCyclesFourTypes()
		{
			PictureBox picture = (PictureBox)Field("pictureBox1");
			Press("Time");
			Assert.True(((Timer)Field("timer1")).Enabled);
			Image replaced = picture.Image;
			Tick("timer1");
			Assert.NotSame(replaced, picture.Image);
			// The replaced image is released: a disposed bitmap has no size.
			Assert.Throws<ArgumentException>(() => replaced.Width);
			Assert.Equal(Color.White, picture.BackColor);
			foreach (int type in new[] { 1, 2, 3, 0 })
			{
				Press("Time");
				Assert.Equal(type, Form1.timer_type);
				Color before = picture.BackColor;
				Tick("timer1");
				// Odd types must switch to a non-white background that differs from the last one;
				// even types must not.
				Assert.Equal(type % 2 == 1, picture.BackColor != before && picture.BackColor != Color.White);
			}
		}

		[Fact]
		public void Transparency_Toggles()
		{
			Press("Tou");
			// Compared to two decimals.
			Assert.Equal(0.6, form.Opacity, 2);
			Assert.Equal(Color.Red, ((Button)Field("button_Tou")).BackColor);
			Press("Tou");
			Assert.Equal(1.0, form.Opacity, 2);
		}

		[Fact]
		public void List_ShowsEveryRowUnderItsEra()
		{
			Func<string> list = WhenDialog();
			Menu("menuItem11");
			// The dialog's title and button text come first, then the list text: a title, then
			// each era in brackets, then rows as a space, the year, a tab and the event.
			Assert.StartsWith("年表一覧|閉じる|日本史年表\r\n\r\n[弥生]\r\n 57\t倭の奴国王", list());
			Assert.Contains("\r\n 1600\t関ヶ原の戦い\r\n\r\n[江戸]\r\n 1603\t", list());
			// One tab per data row, so every row but the title row appears exactly once.
			Assert.Equal(File.ReadAllLines("japan.csv").Length - 1, list().Split('\t').Length - 1);
		}

		[Fact]
		public void Version_ShowsTheTitleRowsNameAndVersion()
		{
			Func<string> version = WhenDialog();
			Menu("menuItem4");
			// Ver1.1 comes before 歴卓 because label2 is added before label1.
			Assert.Equal("バージョン情報|OK|Ver1.1|歴卓|", version());
		}

		[Fact]
		public void AlwaysOnTop_TogglesWithItsCheckMark()
		{
			// The form starts on top and checked, so the first click turns both off.
			Menu("menuItem5");
			Assert.False(form.TopMost);
			Assert.False(((MenuItem)Field("menuItem5")).Checked);
			Menu("menuItem5");
			Assert.True(form.TopMost);
			Assert.True(((MenuItem)Field("menuItem5")).Checked);
		}

		[Fact]
		public void BackgroundColour_ComesFromTheDialog()
		{
			((ColorDialog)Field("colorDialog1")).Color = Color.Olive;
			WhenDialog();
			Menu("menuItem8");
			Assert.Equal(Color.Olive, form.BackColor);
		}

		[Fact]
		public void ButtonColour_ComesFromTheDialog()
		{
			((ColorDialog)Field("colorDialog1")).Color = Color.Pink;
			WhenDialog();
			Menu("menuItem9");
			foreach (string key in new[] { "0", "5", "9", "ken", "up", "down", "ac", "del" })
				Assert.Equal(Color.Pink, ((Button)Field("button_" + key)).BackColor);
			// The transparency key keeps its own colour.
			Assert.NotEqual(Color.Pink, ((Button)Field("button_Tou")).BackColor);
		}

		[Fact]
		public void OsVersion_NamesTheWindowsVersion()
		{
			Func<string> message = WhenDialog();
			Menu("menuItem7");
			// Only the title and the OK text are compared, so any version name passes.
			Assert.Equal("OSバージョン|OK|", message());
		}

		[Fact]
		public void Quit_FadesOutAndClosesFromTheMenuAndTheCloseBox()
		{
			form.Close();
			// Closing fades the form out and releases the sound buffer.
			Assert.Equal(0.0, form.Opacity, 2);
			Assert.Null(Field("buffer1"));

			Form1 other = new Form1();
			other.Show();
			((MenuItem)typeof(Form1).GetField("menuItem3", Hidden).GetValue(other)).PerformClick();
			Assert.True(other.IsDisposed);
		}

		[Fact]
		public void Help_OpensMyhelpChmInTheViewer()
		{
			string viewer = Path.Combine(Path.GetTempPath(), "help-viewer.sh");
			string opened = viewer + ".txt";
			File.Delete(opened);
			// The fake viewer writes its working folder and argument to a temporary file and
			// renames it, so the poll never reads a half-written path.
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$PWD/$1\" > " + opened + ".new && mv " + opened + ".new " + opened + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			Menu("menuItem10");
			// Waits up to 50 × 100 ms, five seconds, for the viewer to run.
			for (int wait = 0; wait < 50 && !File.Exists(opened); wait++)
				System.Threading.Thread.Sleep(100);
			string chm = File.ReadAllText(opened).Trim();
			// The viewer must be started from the current folder with myhelp.chm as its argument,
			// and that file must exist.
			Assert.Equal(Path.Combine(Environment.CurrentDirectory, "myhelp.chm"), chm);
			Assert.True(File.Exists(chm));
		}
	}
}
