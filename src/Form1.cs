/*
 * Drives a calculator-style window that loads a comma-separated chronology into three parallel
 * arrays (year, event, era) and offers three modes from the top buttons: year lookup with up/down
 * browsing, a timed year quiz, and an animated clock. Digit, DEL, AC and 検索 presses all act on the
 * shared static strings kei_fou (typed digits or shown year) and zen_fou (current event or
 * question text), and modetype decides how each press is read. Every screen is drawn into the
 * bitmap held by pictureBox1: a printstyle of 0 starts a fresh image and other values draw over
 * it. timer1 repaints the clock, and timer2 runs the quiz countdown and the step to the next
 * question. Form1_Load must read the data file and the two sound files before any mode is used,
 * and Form1_Closed stops sound before releasing the pinned sound buffers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;
using System.Text;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace WindowsApplication5
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Background colour for the animated clock styles. Each of R, G and B has a current value
		/// and a signed step, and timer1_Tick bounces them inside 0..254 like an odometer, stepping
		/// G only when R turns and B only when G turns.
		/// </summary>
		public static int Rpiccolor  =10 ;
		public static int Rdorpcolor =20 ;
		public static int Gpiccolor  =10 ;
		public static int Gdorpcolor =35 ;
		public static int Bpiccolor  =10 ;
		public static int Bdorpcolor =50 ;
		/// <summary>
		/// Clock style, cycled 0→1→2→3→0 by pressing 現在の時刻 again while the clock is shown. Styles 0
		/// and 1 use the small date with plain time, 2 and 3 use the large outlined time, and 1 and
		/// 3 also animate the background.
		/// </summary>
		public static int timer_type =0;

		/// <summary>
		/// Starts at 1 so that the mode_chage(-1) call in Form1_Load sees a different mode and
		/// draws the title screen; mode_chage then sets this to 0.
		/// </summary>
		public static int modetype=1 ;
		//				0歴史  	 1トレ  2時刻
		public static string kei_fou = "";
		/// <summary>
		/// Holds the event text being shown or the question being asked. It is "" when nothing is
		/// shown, so digit presses start new input, and "End" after the quiz results; several
		/// buttons branch on these three states.
		/// </summary>
		public static string zen_fou = "";
		public static string sym="";
		/// <summary>
		/// Quiz level 1..10, or 0 while no level has been picked, in which case the next digit
		/// press chooses the level instead of being an answer.
		/// </summary>
		public static int try_level  = 0;
		/// <summary>
		/// Number of questions shown so far in the round. It passes try_all by one when the results
		/// appear, and ken_try uses that to restart.
		/// </summary>
		public static int try_que    = 0;
		/// <summary>
		/// Correct answers in the round. During the pre-quiz countdown it is reused as the index
		/// into the countdown text and reset to 0 before the first question.
		/// </summary>
		public static int try_ansu   = 0;
		/// <summary>
		/// Year of the current question, compared with the typed digits as a double.
		/// </summary>
		private static double try_ans    = 0;
		/// <summary>
		/// Questions per round, set by try_qus to try_dis for levels 9 and 10 and to try_easy for
		/// lower levels.
		/// </summary>
		private static int try_all     =try_dis;
		private const int try_dis     = 20;
		private const int try_easy    = 10;
		private const int SND_SYNC 	= 0;  	// play synchronously (default)
		private const int SND_ASYNC 	= 1;  	// play asynchronously
		private const int SND_MEMORY 	= 4;  	// pszSound points to a memory file
		private const int SND_LOOP 	  = 8;  	// loop the sound until next sndPlaySound
		private const int SND_NOSTOP  = 16; 	// don't stop any currently playing sound
		private const int SND_NOWAIT	= 8192; // don't wait if the driver is busy
		/// <summary>
		/// 0 while a question waits for an answer; 1 once it is answered and timer2 should advance
		/// to the next one.
		/// </summary>
		private static double try_ti = 0;

		/// <summary>
		/// Maximum number of digits that may be typed for a year.
		/// </summary>
		private static int line_limit=4;
		private static string filename = "japan.csv";
		/// <summary>
		/// Last answer parsed by ken_try.
		/// </summary>
		public static double mem;
		public static double ent;

		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.Button button_3;
		private System.Windows.Forms.Button button_2;
		private System.Windows.Forms.Button button_Time;
		private System.Windows.Forms.Button button_Try;
		private System.Windows.Forms.Button button_Kei;
		private System.Windows.Forms.Button button_Tou;
		private System.Windows.Forms.Button button_0;
		private System.Windows.Forms.Button button_1;
		private System.Windows.Forms.Timer timer2;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.Button button_ken;
		private System.Windows.Forms.Button button_5;
		private System.Windows.Forms.Button button_6;
		private System.Windows.Forms.Button button_4;
		private System.Windows.Forms.Button button_7;
		private System.Windows.Forms.Button button_ac;
		private System.Windows.Forms.Button button_down;
		private System.Windows.Forms.Button button_up;
		private System.Windows.Forms.Button button_8;
		private System.Windows.Forms.Button button_9;
		private System.Windows.Forms.Button button_del;
		private System.Windows.Forms.MenuItem menuItem11;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Contents of pikoon.wav and buuu.wav, pinned by the handles below so the native player
		/// can read them after PlaySound returns.
		/// </summary>
		private byte[] buffer1;
		private byte[] buffer2;
		private GCHandle pin_buffer1;
		private GCHandle pin_buffer2;
		/// <summary>
		/// Number of rows read from the CSV. Valid indices are 0..rtb_line-1, and row 0 is the
		/// header.
		/// </summary>
		private static int rtb_line   = 0;
		/// <summary>
		/// Row shown in lookup mode, moved by ↑/↓ between 1 and rtb_line-1.
		/// </summary>
		private static int rtb_point  = 0;
		/// <summary>
		/// Parallel arrays filled from CSV columns 0, 1 and 2. Row 0 supplies the title, the about
		/// dialog and the list heading; searches and questions use rows 1 onward.
		/// </summary>
		private static string[] tb_year = null ;
		private static string[] tb_deki = null ;
		private static string[] tb_gen  = null;

		[DllImport("user32.dll")]
		private static extern int MessageBeep(uint n);

		/// <summary>
		/// The string overload is called with null to stop playback; the byte[] overload with
		/// SND_MEMORY plays a whole WAV image from memory.
		/// </summary>
		[DllImport("winmm.dll")]
		private static extern int PlaySound(
			[MarshalAs( UnmanagedType.LPStr )] string pszSound, int hModule, int dwFlags);
		
		[DllImport("winmm.dll")]
		private static extern int PlaySound (
			[MarshalAs( UnmanagedType.LPArray )] byte[] pszSound, int hModule, int dwFlags);

	
		public Form1()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof(Form1));
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.button_Try = new System.Windows.Forms.Button();
			this.button_down = new System.Windows.Forms.Button();
			this.button_3 = new System.Windows.Forms.Button();
			this.button_2 = new System.Windows.Forms.Button();
			this.button_0 = new System.Windows.Forms.Button();
			this.button_Tou = new System.Windows.Forms.Button();
			this.button_Time = new System.Windows.Forms.Button();
			this.button_Kei = new System.Windows.Forms.Button();
			this.button_1 = new System.Windows.Forms.Button();
			this.button_ken = new System.Windows.Forms.Button();
			this.button_up = new System.Windows.Forms.Button();
			this.button_5 = new System.Windows.Forms.Button();
			this.button_ac = new System.Windows.Forms.Button();
			this.button_6 = new System.Windows.Forms.Button();
			this.button_4 = new System.Windows.Forms.Button();
			this.button_8 = new System.Windows.Forms.Button();
			this.button_9 = new System.Windows.Forms.Button();
			this.button_del = new System.Windows.Forms.Button();
			this.button_7 = new System.Windows.Forms.Button();
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem11,
																					  this.menuItem3});
			this.menuItem1.Text = "ファイル(&F)";
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 0;
			this.menuItem11.Text = "年表一覧表示（&Y)）";
			this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "終了(&Q)";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem2,
																					  this.menuItem6});
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem5,
																					  this.menuItem8,
																					  this.menuItem9});
			this.menuItem2.Text = "表示(&V) ";
			// 
			// menuItem5
			// 
			this.menuItem5.Checked = true;
			this.menuItem5.Index = 0;
			this.menuItem5.Text = "表示を常に手前にする(&F)";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 1;
			this.menuItem8.Text = "背景色の変更(&B) ";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 2;
			this.menuItem9.Text = "ボタン色の変更(&V)";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 2;
			this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem10,
																					  this.menuItem7,
																					  this.menuItem4});
			this.menuItem6.Text = "ヘルプ(&H)";
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 0;
			this.menuItem10.Text = "目次とキーワード";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			this.menuItem7.Text = "OSのバージョン(&O)";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "歴卓バージョン(&V)";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// richTextBox1
			// 
			this.richTextBox1.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.richTextBox1.ForeColor = System.Drawing.SystemColors.WindowFrame;
			this.richTextBox1.Location = new System.Drawing.Point(8, 8);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.richTextBox1.Size = new System.Drawing.Size(460, 56);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = "";
			this.richTextBox1.TabStop = false;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Location = new System.Drawing.Point(10, 10);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(456, 52);
			this.pictureBox1.TabIndex = 52;
			this.pictureBox1.TabStop = false;
			// 
			// button_Try
			// 
			this.button_Try.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_Try.Location = new System.Drawing.Point(152, 80);
			this.button_Try.Name = "button_Try";
			this.button_Try.TabIndex = 20;
			this.button_Try.Text = "トレーニング";
			this.button_Try.Click += new System.EventHandler(this.button_Try_Click);
			// 
			// button_down
			// 
			this.button_down.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_down.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(0)));
			this.button_down.Location = new System.Drawing.Point(304, 256);
			this.button_down.Name = "button_down";
			this.button_down.Size = new System.Drawing.Size(48, 40);
			this.button_down.TabIndex = 13;
			this.button_down.Text = "↓";
			this.button_down.Click += new System.EventHandler(this.button_down_Click);
			// 
			// button_3
			// 
			this.button_3.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_3.Location = new System.Drawing.Point(224, 208);
			this.button_3.Name = "button_3";
			this.button_3.Size = new System.Drawing.Size(48, 40);
			this.button_3.TabIndex = 3;
			this.button_3.Text = "３";
			this.button_3.Click += new System.EventHandler(this.button_3_Click);
			// 
			// button_2
			// 
			this.button_2.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_2.Location = new System.Drawing.Point(160, 208);
			this.button_2.Name = "button_2";
			this.button_2.Size = new System.Drawing.Size(48, 40);
			this.button_2.TabIndex = 2;
			this.button_2.Text = "２";
			this.button_2.Click += new System.EventHandler(this.button_2_Click);
			// 
			// button_0
			// 
			this.button_0.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_0.Location = new System.Drawing.Point(96, 256);
			this.button_0.Name = "button_0";
			this.button_0.Size = new System.Drawing.Size(48, 40);
			this.button_0.TabIndex = 0;
			this.button_0.Text = "0";
			this.button_0.Tag = "";
			this.button_0.Click += new System.EventHandler(this.button_0_Click);
			// 
			// button_Tou
			// 
			this.button_Tou.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_Tou.Location = new System.Drawing.Point(328, 80);
			this.button_Tou.Name = "button_Tou";
			this.button_Tou.TabIndex = 22;
			this.button_Tou.Text = "透視切替";
			this.button_Tou.Click += new System.EventHandler(this.button_Tou_Click);
			// 
			// button_Time
			// 
			this.button_Time.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_Time.Location = new System.Drawing.Point(240, 80);
			this.button_Time.Name = "button_Time";
			this.button_Time.TabIndex = 21;
			this.button_Time.Text = "現在の時刻";
			this.button_Time.Click += new System.EventHandler(this.button_Time_Click);
			// 
			// button_Kei
			// 
			this.button_Kei.BackColor = System.Drawing.SystemColors.Control;
			this.button_Kei.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_Kei.Location = new System.Drawing.Point(64, 80);
			this.button_Kei.Name = "button_Kei";
			this.button_Kei.TabIndex = 19;
			this.button_Kei.Text = "歴史検索";
			this.button_Kei.Click += new System.EventHandler(this.button_Kei_Click);
			// 
			// button_1
			// 
			this.button_1.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_1.Location = new System.Drawing.Point(96, 208);
			this.button_1.Name = "button_1";
			this.button_1.Size = new System.Drawing.Size(48, 40);
			this.button_1.TabIndex = 1;
			this.button_1.Text = "１";
			this.button_1.Tag = "";
			this.button_1.Click += new System.EventHandler(this.button_1_Click);
			// 
			// button_ken
			// 
			this.button_ken.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_ken.Location = new System.Drawing.Point(224, 256);
			this.button_ken.Name = "button_ken";
			this.button_ken.Size = new System.Drawing.Size(48, 40);
			this.button_ken.TabIndex = 23;
			this.button_ken.Text = "検索";
			this.button_ken.Click += new System.EventHandler(this.button_ken_Click_1);
			// 
			// button_up
			// 
			this.button_up.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_up.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(0)));
			this.button_up.Location = new System.Drawing.Point(304, 208);
			this.button_up.Name = "button_up";
			this.button_up.Size = new System.Drawing.Size(48, 40);
			this.button_up.TabIndex = 12;
			this.button_up.Text = "↑";
			this.button_up.Click += new System.EventHandler(this.button_up_Click);
			// 
			// button_5
			// 
			this.button_5.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_5.Location = new System.Drawing.Point(160, 160);
			this.button_5.Name = "button_5";
			this.button_5.Size = new System.Drawing.Size(48, 40);
			this.button_5.TabIndex = 5;
			this.button_5.Text = "５";
			this.button_5.Click += new System.EventHandler(this.button_5_Click);
			// 
			// button_ac
			// 
			this.button_ac.Font = new System.Drawing.Font("ＭＳ ゴシック", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_ac.ForeColor = System.Drawing.Color.Red;
			this.button_ac.Location = new System.Drawing.Point(304, 112);
			this.button_ac.Name = "button_ac";
			this.button_ac.Size = new System.Drawing.Size(48, 40);
			this.button_ac.TabIndex = 16;
			this.button_ac.Text = "AC";
			this.button_ac.Click += new System.EventHandler(this.button_ac_Click);
			// 
			// button_6
			// 
			this.button_6.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_6.Location = new System.Drawing.Point(224, 160);
			this.button_6.Name = "button_6";
			this.button_6.Size = new System.Drawing.Size(48, 40);
			this.button_6.TabIndex = 6;
			this.button_6.Text = "６";
			this.button_6.Click += new System.EventHandler(this.button_6_Click);
			// 
			// button_4
			// 
			this.button_4.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_4.Location = new System.Drawing.Point(96, 160);
			this.button_4.Name = "button_4";
			this.button_4.Size = new System.Drawing.Size(48, 40);
			this.button_4.TabIndex = 4;
			this.button_4.Text = "４";
			this.button_4.Click += new System.EventHandler(this.button_4_Click);
			// 
			// button_8
			// 
			this.button_8.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_8.Location = new System.Drawing.Point(160, 112);
			this.button_8.Name = "button_8";
			this.button_8.Size = new System.Drawing.Size(48, 40);
			this.button_8.TabIndex = 8;
			this.button_8.Text = "８";
			this.button_8.Click += new System.EventHandler(this.button_8_Click);
			// 
			// button_9
			// 
			this.button_9.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_9.Location = new System.Drawing.Point(224, 112);
			this.button_9.Name = "button_9";
			this.button_9.Size = new System.Drawing.Size(48, 40);
			this.button_9.TabIndex = 9;
			this.button_9.Text = "９";
			this.button_9.Click += new System.EventHandler(this.button_9_Click);
			// 
			// button_del
			// 
			this.button_del.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_del.ForeColor = System.Drawing.Color.Blue;
			this.button_del.Location = new System.Drawing.Point(304, 160);
			this.button_del.Name = "button_del";
			this.button_del.Size = new System.Drawing.Size(48, 40);
			this.button_del.TabIndex = 17;
			this.button_del.Text = "DEL";
			this.button_del.Click += new System.EventHandler(this.button_del_Click);
			// 
			// button_7
			// 
			this.button_7.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.button_7.Location = new System.Drawing.Point(96, 112);
			this.button_7.Name = "button_7";
			this.button_7.Size = new System.Drawing.Size(48, 40);
			this.button_7.TabIndex = 7;
			this.button_7.Text = "７";
			this.button_7.Tag = "1";
			this.button_7.Click += new System.EventHandler(this.button_7_Click);
			// 
			// timer2
			// 
			this.timer2.Interval = 1000;
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(478, 319);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pictureBox1,
																		  this.richTextBox1,
																		  this.button_4,
																		  this.button_3,
																		  this.button_del,
																		  this.button_7,
																		  this.button_1,
																		  this.button_ac,
																		  this.button_8,
																		  this.button_2,
																		  this.button_Tou,
																		  this.button_up,
																		  this.button_6,
																		  this.button_Try,
																		  this.button_Time,
																		  this.button_9,
																		  this.button_down,
																		  this.button_ken,
																		  this.button_Kei,
																		  this.button_0,
																		  this.button_5});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Text = "歴卓　Ver1.1";
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.Color.Gainsboro;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Closed += new System.EventHandler(this.Form1_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			//アプリケーションの多重起動を防止する
			System.Threading.Mutex mutex = new System.Threading.Mutex(false, "check");
			// A named mutex taken with a zero timeout lets only one instance run; if another
			// instance owns it, the warning below is shown and Main returns.
			if (mutex.WaitOne(0, false))
			{
				// All three data files are checked before the form is created; if one is missing,
				// a message is shown and Application.Run is skipped.
				if (!File.Exists(filename))
				{
						MessageBox.Show("japan.csv \r\n がありません\r\n\r\n　終了します", "ファイルがありません");
						Application.Exit();
				}
				else if (!File.Exists("pikoon.wav"))
				{
						MessageBox.Show("pikoon.wav \r\n がありません\r\n\r\n　終了します", "ファイルがありません");
						Application.Exit();
				}
				else if (!File.Exists("buuu.wav"))
				{
					MessageBox.Show("buuu.wav \r\n がありません\r\n\r\n　終了します", "ファイルがありません");
					Application.Exit();
				}
				else
				{
					// Run blocks until the main form closes, and the mutex is released only after
					// that.
					Application.Run(new Form1());
					mutex.ReleaseMutex();
				}

			}
			else
			{
				MessageBox.Show("このアプリケーションはすでに起動しています。\n" +
					"重複して起動することはできません。",
					"メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			mutex.Close();
		}

		public static void Beep()
		{
			MessageBeep(0);
		}
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			// Fades the window from 100% to 0% opacity in 10% steps, then calls Close, which
			// raises Form1_Closing and fades again in 5% steps.
			for(int i=100; i>=0 ; i-=10)
			{
				this.Opacity=(double)i/100;
			}
			this.Close();
		}

		/// <summary>
		/// Creates the blank drawing bitmap, loads both sounds, loads the chronology, then draws
		/// the title screen. The order matters because mode_chage(-1) reads tb_year[0] and draws
		/// into pictureBox1.Image.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			pictureBox1.Image=new Bitmap(pictureBox1.Width,pictureBox1.Height);
			FileStream fs1 = new FileStream("pikoon.wav", FileMode.Open, FileAccess.Read);
			BinaryReader br1 = new BinaryReader(fs1);
			buffer1=br1.ReadBytes((int)fs1.Length);
			br1.Close();fs1.Close();
			// Pinning keeps the garbage collector from moving the arrays while an asynchronous
			// PlaySound is still reading them.
			pin_buffer1 = GCHandle.Alloc(buffer1, GCHandleType.Pinned);
		
			FileStream fs2 = new FileStream("buuu.wav", FileMode.Open, FileAccess.Read);
			BinaryReader br2 = new BinaryReader(fs2);
			buffer2=br2.ReadBytes((int)fs2.Length);
			br2.Close();fs2.Close();
			pin_buffer2 = GCHandle.Alloc(buffer2, GCHandleType.Pinned);
			button_Tou.BackColor =Color.Lavender;
			file_read_csv(filename);
			mode_chage(-1);
		}
		private void file_read(string file_name)
		{
			StreamReader sr = new StreamReader(file_name, Encoding.Default); 
			string target = "";
			while(sr.Peek() != -1) 
			{
				string rbuf = sr.ReadLine();
				target += rbuf+"\r\n";
			}
			sr.Close();
		}
		/// <summary>
		/// Returns 1 without loading anything if the file is missing, otherwise 0; Form1_Load
		/// ignores the result.
		/// </summary>
		private int file_read_csv(string file_name)
		{
			if (! File.Exists(file_name))
			{
				MessageBox.Show(file_name+" \r\n "+
					"\r\nのファイルががありません"+
					"\r\n\r\n　終了します", "ファイルがありません");
				return 1;
			}
			// At most 300 lines are read, and any lines after that are ignored.
			tb_year = new string[300] ;
			tb_deki = new string[300] ;
			tb_gen  = new string[300] ;

			StreamReader sr = new StreamReader(file_name, Encoding.Default); 
			string target = "";
			string buf    ;
			int i=0;
			// Lines are read with the system ANSI code page. Each line needs at least three
			// comma-separated fields or the row[1] and row[2] accesses throw; extra fields are
			// ignored and quoting is not handled.
			while(sr.Peek() != -1 && i < tb_year.Length) 
			{
				buf = sr.ReadLine();
				target += buf+"\r\n";
				string[] row = buf.Split(',') ;
				tb_year[i] = row[0];
				tb_deki[i] = row[1];
				tb_gen[i]  = row[2] ;
				i++;
			}
			sr.Close();
			// For example, a 120-line file gives rtb_line = 120 with rows 0..119.
			rtb_line = i;
			return 0;
		}

		private void Form1_Closed(object sender, System.EventArgs e)
		{
			// Stops any sound still playing before unpinning, because an asynchronous SND_MEMORY
			// play may still be reading the buffers.
			PlaySound((string)null, 0, 0);
			pin_buffer1.Free();
			pin_buffer2.Free();
			buffer1 = null;
			buffer2 = null;
		}

		/// <summary>
		/// Fades out in 5% steps while closing; the close is never cancelled.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			for(int i=100; i>=0 ; i-=5)
			{
				this.Opacity=(double)i/100;
			}
		}
		/// <summary>
		/// Plays feedback: 1 is the correct-answer sound, 2 the wrong-answer sound, and 0 or any
		/// other value gives a system beep.
		/// </summary>
		public void set_sound(int sound)
		{
			switch (sound)
			{
				case 0:
					Form1.Beep();
					break ;
				case 1:
					// SND_MEMORY plays from the byte array and SND_ASYNC returns at once, so
					// buffer1 and buffer2 stay pinned from Form1_Load to Form1_Closed.
					PlaySound(buffer1, 0,SND_ASYNC |  SND_MEMORY);
					break ;
				case 2:
					PlaySound(buffer2, 0,SND_ASYNC |  SND_MEMORY);
					break ;
				default :
					MessageBeep(0);
					break ;
			}
			return;
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			this.TopMost = !this.TopMost;
			menuItem5.Checked = ! menuItem5.Checked ;
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			string version = Environment.OSVersion.Version.ToString();
			// Only the leading major.minor is matched, e.g. "5.1.2600.0" gives Windows XP and
			// "4.10.2222" gives Windows 98. Any version not listed, such as 6.x, shows "???".
			string os_name =	(0==version.IndexOf("5.1")) ?	"Windows XP" :
				(0==version.IndexOf("5.0")) ? "Windows 2000" :
				(0==version.IndexOf("4.0")) ? "Windows NT 4.0" :
				(0==version.IndexOf("4.9")) ? "Windows Me" :
				(0==version.IndexOf("4.1")) ? "Windows 98" : "???";
			MessageBox.Show("このWindowsのバージョンは、"+os_name+" です", "OSバージョン");
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			// Passes the header row's year and era fields to the about dialog.
			Form4 form4=new Form4(tb_year[0],tb_gen[0]);
			form4.ShowDialog();
			form4.Dispose();
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			// Cancel leaves colorDialog1.Color as it was, and that colour is still applied. The
			// dialog is shared with menuItem9_Click, so it keeps the last colour picked in either
			// menu.
			colorDialog1.ShowDialog();
			this.BackColor=colorDialog1.Color;
		}

		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			// Recolours the digit keys and the arrow, AC, DEL and 検索 keys, but not the four mode
			// buttons.
			colorDialog1.ShowDialog();
			this.button_up.BackColor=colorDialog1.Color;
			this.button_down.BackColor=colorDialog1.Color;
			this.button_ac.BackColor=colorDialog1.Color;
			this.button_del.BackColor=colorDialog1.Color;
			this.button_ken.BackColor=colorDialog1.Color;
			this.button_0.BackColor=colorDialog1.Color;
			this.button_1.BackColor=colorDialog1.Color;
			this.button_2.BackColor=colorDialog1.Color;
			this.button_3.BackColor=colorDialog1.Color;
			this.button_4.BackColor=colorDialog1.Color;
			this.button_5.BackColor=colorDialog1.Color;
			this.button_6.BackColor=colorDialog1.Color;
			this.button_7.BackColor=colorDialog1.Color;
			this.button_8.BackColor=colorDialog1.Color;
			this.button_9.BackColor=colorDialog1.Color;
		}
		private void button_Kei_Click(object sender, System.EventArgs e)
		{
			mode_chage(0);
		}

		private void button_Try_Click(object sender, System.EventArgs e)
		{
			mode_chage (1);
		}
		private void button_Time_Click(object sender, System.EventArgs e)
		{
			mode_chage (2);
		}

		/// <summary>
		/// Switches mode: -1 draws the title row and lands in lookup mode, 0 is lookup, 1 is the
		/// quiz and 2 is the clock. Choosing the mode already active only restores 検索 on
		/// button_ken, so callers restart the quiz by setting modetype to 0 and then calling
		/// mode_chage(1).
		/// </summary>
		private void mode_chage(int cmode)
		{
			button_ken.Text = "検索";
			// Pressing the clock button again while the clock is shown cycles the clock style
			// instead of resetting the mode.
			if(modetype ==2 && cmode==2)
			{
				timer_type++;
				if(timer_type>3)
					timer_type =0;
				return ;
			}
			if(modetype != cmode)
			{
				modetype = cmode;
				this.button_Kei.BackColor=Color.Lavender ;
				this.button_Try.BackColor=Color.Lavender ;
				this.button_Time.BackColor=Color.Lavender;
				// Leaving a mode stops both timers and clears the quiz level, so an unfinished
				// countdown or quiz is abandoned.
				try_level = 0 ;
				this.timer1.Enabled = false;
				this.timer2.Enabled = false;
				switch (cmode)
				{
					case -1:
						this.button_Kei.BackColor=Color.Aqua;
						pictureBox1.BackColor=Color.FromArgb(255,255,255);
						// Each text is drawn twice: first offset by about two pixels in darker
						// colours, then on top, giving a drop shadow. The first call, with
						// printstyle 0, clears the image.
						printgrd_string (tb_year[0],13,3,"DarkRed","Olive",48,0);
						printgrd_string (tb_year[0],11,1,"Red","Orange ",48,1);
						printgrd_string (tb_gen[0],142,17,"DarkRed","Olive",32,1);
						printgrd_string (tb_gen[0],140,15,"Red","Orange ",32,1);

						printbrush_string(tb_deki[0],292,23,"Green","DarkGreen",20,1);
						printbrush_string(tb_deki[0],290,21,"GreenYellow","Green",20,1);
						kei_fou = "";
						// Case -1 is only a start-up entry; after drawing, the form behaves as in
						// lookup mode.
						modetype = 0;
						break;

					case 0:
						this.button_Kei.BackColor=Color.Aqua;
						pictureBox1.BackColor=Color.FromArgb(255,255,255);
						printgrd_string ("歴史検索モード",18,3,"DarkCyan","BlueViolet",48,0);
						printgrd_string ("歴史検索モード",17,1,"Aquamarine","BlueViolet",48,1);
						zen_fou = "";
						kei_fou = "";
						break;

					case 1:
						this.button_Try.BackColor=Color.Chartreuse;
						pictureBox1.BackColor=Color.FromArgb(255,255,255);
						printgrd_string (" トレーニング",3,3,"DarkGreen","Blue",48,0);
						printgrd_string (" トレーニング",1,1,"Chartreuse","Blue",48,1);
						printbrush_string("Level",342,2,"Crimson","Brown",13,1);
						printbrush_string("Level",340,1,"Fuchsia","DarkOrchid",13,1);

						printbrush_string("(0～9)",342,20,"OrangeRed","OrangeRed",18,1);
						printbrush_string("(0～9)",340,19,"SandyBrown","Orange",18,1);
						zen_fou = "";
						kei_fou = "";
						// In quiz mode button_ken submits the answer, so its label changes.
						button_ken.Text = "解答";
						break;

					case 2:
						this.button_Time.BackColor=Color.Orange;
						// Clock mode draws nothing here; the first timer1 tick clears and paints
						// the image.
						timer1.Enabled = true;
						break;

					default:
						break;
				}
			}
		}

		private void button_Tou_Click(object sender, System.EventArgs e)
		{
			// Toggles between fully opaque and 60% opacity, and the button colour shows which
			// setting is active.
			if (this.Opacity==1.0)
			{
				this.Opacity=0.60;
				button_Tou.BackColor = Color.Red;
			}
			else
			{
				this.Opacity=1.0;
				button_Tou.BackColor=Color.Lavender;
			}
		}
//  printstyle = 0 は清掃	印刷する	　其の他は追加で印刷
		private void printgrd_string(string printstr,
			int curx,int cury,string piccolor,
			string piccolor2,int fsize,int printstyle)
		{
			// printstyle 0 replaces the bitmap with a new blank one and disposes the old one, so
			// the call starts a fresh screen; any other value draws on top of what is already
			// there.
			if(printstyle==0)
			{
				Image old = pictureBox1.Image;
				pictureBox1.Image=new Bitmap(pictureBox1.Width,pictureBox1.Height);
				old.Dispose();
			}

			// ColorTranslator.FromHtml accepts colour names such as "DarkRed" as well as #RRGGBB
			// values.
			Color colorLT = ColorTranslator.FromHtml (piccolor );//文字の内部左右
			Color colorRB = ColorTranslator.FromHtml (piccolor2);

			Graphics gra = Graphics.FromImage(pictureBox1.Image);
			Rectangle recta = new Rectangle(curx,cury,fsize, fsize);
			// The gradient runs diagonally across an fsize-by-fsize square at the text origin.
			LinearGradientBrush LGB = new LinearGradientBrush(
				recta, colorLT, colorRB, LinearGradientMode.ForwardDiagonal);
			GraphicsPath GP = new GraphicsPath();
			FontFamily arial = new FontFamily("Arial");
			// The text becomes an Arial outline at fsize pixels, is filled with the gradient and
			// is then stroked in black, which gives the large display text an edge.
			GP.AddString(
				printstr,
				arial,
				(int)FontStyle.Regular,
				fsize ,
				new Point(curx, cury), StringFormat.GenericDefault);
			gra.FillPath(LGB, GP);
			gra.DrawPath(Pens.Black, GP);
			gra.Dispose();
			LGB.Dispose();
			GP.Dispose();
			arial.Dispose();
		}

		//  printstyle = 0 は清掃	印刷する	　其の他は追加で印刷
		private void printbrush_string(string printstr,
			int curx,int cury,
			string piccolor,string piccolor2,int fsize,
			int printstyle)
		{
			if(printstyle==0)
			{
				Image old = pictureBox1.Image;
				pictureBox1.Image=new Bitmap(pictureBox1.Width,pictureBox1.Height);
				old.Dispose();
			}

			Graphics gra = Graphics.FromImage(pictureBox1.Image);
			Color colorLT = ColorTranslator.FromHtml (piccolor );//文字の内部左右
			Color colorRB = ColorTranslator.FromHtml (piccolor2);

			Font font = new Font("ＭＳ Ｐ ゴシック", fsize,FontStyle.Bold);
			// The gradient box starts at 1.1 times cury and is 1.65 times the font size tall. For
			// example, cury 15 and size 25 give a box from y 16 that is 41 pixels high.
			Rectangle rect = new Rectangle(curx,(int)(cury * 1.1),fsize,(int)(fsize * 1.65));
			LinearGradientBrush brush = new LinearGradientBrush(
				rect, colorLT, colorRB, LinearGradientMode.ForwardDiagonal);

			gra.DrawString(printstr, font, brush, curx, cury);
			gra.Dispose();
			font.Dispose();
			brush.Dispose();
		}




		/// <summary>
		/// Repaints the clock on each tick. The weekday name picks the colour pair, timer_type
		/// picks the layout, and the first draw of each layout uses printstyle 0 to clear the
		/// previous frame. The weekday is compared with Japanese names, so under another culture
		/// every day takes the green pair.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			string cwyd ;
			string pwday,ptime,piccolor,piccolor2 ;

			cwyd = DateTime.Now.ToString("dddd");				// 曜日 
			pwday = DateTime.Now.ToLongDateString()+" ("+cwyd+")";						// 年月日
			ptime = DateTime.Now.ToLongTimeString();
			switch(cwyd)
			{
				case "日曜日":
					piccolor ="DarkRed";
					piccolor2 ="LightSalmon";
					break ;
				case "土曜日":
					piccolor ="DarkBlue";
					piccolor2="LightBlue";
					break ;
				default :
					piccolor ="Green";
					piccolor2="LightGreen";
					break ;
			}
			if(timer_type==0 || timer_type == 1)
			{
				printbrush_string(pwday,4,20,piccolor,piccolor,14,0);
				printbrush_string(pwday,2,19,piccolor2,piccolor,14,1);
				printbrush_string(ptime,273,11,"HotPink","DarkRed",27,1);
				printbrush_string(ptime,270,9,"LightPink","Red",27,1);
			}
			else
			{
				printbrush_string(DateTime.Now.ToLongDateString(),3,21,piccolor,piccolor,15,0);
				printbrush_string(DateTime.Now.ToLongDateString(),4,22,piccolor,piccolor,15,1);
				printbrush_string(DateTime.Now.ToLongDateString(),2,23,piccolor2,piccolor,15,1);

				printgrd_string(ptime,212,3,"HotPink","DarkRed",47,1);
				printgrd_string(ptime,210,1,"LightPink","Red",47,1);
			}
			// Traced from the starting values: R climbs 10, 30, … 250. The next step would give
			// 270, so R's step becomes -20, R stays at 250 and G moves from 10 to 45. R then
			// descends to 10, and the next turn moves G to 80.
			if (timer_type==1 || timer_type ==3)
			{
				Rpiccolor = Rpiccolor +Rdorpcolor ;
				if (Rpiccolor >254 || Rpiccolor <0)
				{
					Rdorpcolor = -Rdorpcolor ;
					Rpiccolor = Rpiccolor +Rdorpcolor ;
					Gpiccolor = Gpiccolor +Gdorpcolor ;
					if (Gpiccolor >254 || Gpiccolor <0)
					{
						Gdorpcolor = -Gdorpcolor ;
						Gpiccolor = Gpiccolor +Gdorpcolor ;
						Bpiccolor = Bpiccolor +Bdorpcolor ;
						if (Bpiccolor >254 || Bpiccolor <0)
						{
							Bdorpcolor = -Bdorpcolor ;
							Bpiccolor = Bpiccolor +Bdorpcolor ;
						}
					}
				}
				pictureBox1.BackColor = Color.FromArgb(Rpiccolor,Gpiccolor,Bpiccolor) ;
			}
			else
				pictureBox1.BackColor = Color.White;
		}

		private void groupBox1_Enter_1(object sender, System.EventArgs e)
		{
		}
		

		/// <summary>
		/// Handles a digit key. In lookup mode it appends to kei_fou; in quiz mode it picks the
		/// level, restarts a finished quiz or appends to the answer.
		/// </summary>
		private void pro_fou(string inkey)				// 入力キーから	数値を連結と実行
		{
			int l_fou = kei_fou.Length ;
			if(modetype == 0)
			{
				// A fifth digit is refused with a beep, unless a result is on screen, in which
				// case the press starts new input.
				if(l_fou+1 > line_limit && zen_fou=="")
				{
					Form1.Beep();
					return ;
				}
				// After a lookup result is shown, the next digit replaces the displayed year
				// instead of extending it. DEL also passes through here with "".
				if(zen_fou!="")
				{
					zen_fou = "";
					kei_fou="";
				}
				kei_fou = kei_fou+inkey;
				printbrush_string(kei_fou,10,16,"DimGray","DimGray",25,0);
				printbrush_string(kei_fou,8,15,"Black","Black",25,1);
			}
			else if(modetype == 1)
			{
				if (try_level == 0 )
				{
					if(	inkey=="1"||inkey=="2"||inkey=="3"||
							inkey=="4"||inkey=="5"||inkey=="6"||
							inkey=="7"||inkey=="8"||inkey=="9"||inkey=="0")
					{
						// Key 0 selects level 10, so the ten keys map to levels 1..10.
						if(inkey=="0")
							inkey="10";
						try_start(inkey);
					}
					else
						Form1.Beep();
					return ;
				}
				// After the results screen, any digit restarts the quiz by forcing a mode change.
				if (zen_fou == "End")
				{
					modetype = 0;
					mode_chage(1);
				}
				else if(l_fou+1 > line_limit)
					Form1.Beep();
				else
				{
					// Digits are ignored during the countdown, before any question has been asked.
					if (try_que!=0)
					{
						kei_fou = kei_fou + inkey ;
						try_queset("");
					}
				}
			}
			return ;
		}
		/// <summary>
		/// Redraws the question screen from scratch: question text, level, typed answer, progress
		/// such as "3/10", and a ○ or Χ mark when handan is one of those.
		/// </summary>
		private void try_queset(string handan)
		{
			string level_text = "Level "+try_level;
			string progress = try_que+"/"+try_all;

			printbrush_string(zen_fou,1,1,"DarkGreen","Black",12,0);
			printbrush_string(zen_fou,0,0,"PaleGreen","Green",12,1);
			printbrush_string(level_text,252,29,"Crimson","Brown",13,1);
			printbrush_string(level_text,250,28,"Fuchsia","DarkOrchid",13,1);

			printbrush_string(kei_fou,10,16,"DimGray","DimGray",25,1);
			printbrush_string(kei_fou,8,15,"Black","Black",25,1);
			printbrush_string(progress,352,16,"Transparent","MidnightBlue",25,1);
			printbrush_string(progress,350,15,"Blue","MidnightBlue",25,1);

			if(handan=="○")
			{
				printbrush_string("○",32,14,"LightGreen","DarkGreen",25,1);
				printbrush_string("○",30,13,"GreenYellow","Lime ",25,1);
			}
			if(handan=="×")
			{
				printbrush_string("Χ",28,13,"IndianRed","DarkRed",29,1);
				printbrush_string("Χ",26,12,"Red ","Red",28,1);
			}

		}


		/// <summary>
		/// Shows the round's score and percentage, e.g. 7 correct out of 10 gives 70, then opens
		/// Form2 with that rounded percentage.
		/// </summary>
		private void try_anser()
		{
			string score,level_text;
			level_text =  "Level "+try_level;
			// try_ansu is cast to double before dividing, so the rate is not truncated by integer
			// division.
			double rate = (double)try_ansu/ try_all;
			rate *= 100;
			score = "正解数　"+try_ansu;
			printbrush_string(score,12,16,"LightGreen","DarkGreen",25,0);
			printbrush_string(score,10,15,"GreenYellow","Lime ",25,1);
			printbrush_string(level_text,342,2,"Crimson","Brown",13,1);
			printbrush_string(level_text,340,1,"Fuchsia","DarkOrchid",13,1);
			printbrush_string("正解率 "+ rate.ToString("f0")+"%",212,16,"Transparent","MidnightBlue",25,1);
			printbrush_string("正解率 "+ rate.ToString("f0")+"%",210,15,"Blue","MidnightBlue",25,1);
			Form2 form2=new Form2(rate.ToString("f0"));
			form2.ShowDialog();
			form2.Dispose();
		}
		
		/// <summary>
		/// Resets the counters and starts timer2, which runs the countdown first because try_ti is
		/// 0.
		/// </summary>
		private void try_start(string sel_level)
		{
			try_level = int.Parse(sel_level);
			try_que = 0;
			try_ansu = 0;
			try_ti = 0 ;
			this.timer2.Enabled = true;
		}		

		/// <summary>
		/// Fires once a second while enabled. With try_ti 0 it runs the countdown: ticks one to
		/// five show ３, ２, １, ０ and START, and the sixth asks the first question. With try_ti 1 it
		/// follows an answer by asking the next question or, once try_que reaches try_all, by
		/// showing the results.
		/// </summary>
		private void timer2_Tick(object sender, System.EventArgs e)
		{
			string[] countdown = new string[]{"    ３",
						"    ２ ",
						"    １ ",
						"    ０",
						"START"};
			if (try_ti == 1)
			{
				if (try_que>=try_all)
				{
					WaitSec(5);
					if (zen_fou!="End")
					{
						// Pushing try_que past try_all and setting zen_fou to "End" marks the
						// round as finished, so the results are shown once and the next key press
						// restarts.
						try_que++;
						zen_fou = "End";
						try_anser();
					}
				}
				else
				{
					// Draws the next question and stops timer2 until the next answer; try_ti
					// returns to 0 so the new answer can be scored.
					try_qus();
					try_que++;
					try_queset("");
					timer2.Enabled =false;
					try_ti = 0;
					WaitSec(5);
				}
			}
			else
			{
				if (try_ansu < 5 )
				{
					printbrush_string(countdown[try_ansu],202,2,"LightGreen","DarkGreen",30,0);
					printbrush_string(countdown[try_ansu],200,1,"GreenYellow","Lime",30,1);
					printbrush_string("Level "+try_level,33,11,"Crimson","Brown",25,1);
					printbrush_string("Level "+try_level,30,10,"Fuchsia","DarkOrchid",25,1);
					try_ansu ++;
				}
				else
				{
					timer2.Enabled =false;
					try_ansu = 0;
					try_qus();
					try_que++;
					try_queset("");
				}
			}
		}
		/// <summary>
		/// Picks a random question row and sets zen_fou to its event, try_ans to its year and
		/// kei_fou to the starting input.
		/// </summary>
		private void try_qus()
		{
			System.Random rand = new Random((int)System.DateTime.Now.Ticks);
			double tkei=0 ;
			switch (try_level)
			{
				// Levels 9 and 10 draw from the whole table and run 20 questions. Levels 1 to 8
				// draw from that level's eighth of the table and run 10, so lower levels use
				// earlier rows.
				case 9:
				case 10:
					tkei = rand.NextDouble() * rtb_line;
					tkei = System.Math.Ceiling(tkei); 
					kei_fou = "";
					try_all = try_dis;
					break;
				default :
					tkei = rand.NextDouble() * rtb_line/8;
					tkei = System.Math.Ceiling(tkei);
					// Worked example: with rtb_line = 200 the band is 25 rows. At level 3, Ceiling
					// gives 1 to 25, and adding 50 gives rows 51 to 75.
					tkei += (rtb_line/8)*(try_level-1) ;
					try_all = try_easy;
					break;
			}
			
			// Clamping keeps header row 0 out of the quiz and keeps the index inside the table.
			// Levels 9 and 10 can otherwise produce rtb_line itself when NextDouble is close to 1.
			int row = (int)tkei;
			if (row > rtb_line-1)
				row = rtb_line-1;
			if (row < 1 )
				row = 1;
			zen_fou = tb_deki[row];
			try_ans = double.Parse(tb_year[row]);
			kei_fou = "";

			// Level 10 pre-fills all but the last two digits, e.g. 1868 shows 18 and the player
			// types 68. Years shorter than three characters get no hint.
			if (try_level ==10)
			{
				int len =  tb_year[row].Length;
				if (len>=3)
					kei_fou = tb_year[row].Substring(0,len-2);//Left(year(row),len(year(row))-2)
			}
		}

		/// <summary>
		/// AC clears the input in lookup mode. In the quiz it clears the typed answer, or restarts
		/// once the results are shown.
		/// </summary>
		private void button_ac_Click(object sender, System.EventArgs e)
		{
			switch (modetype)
			{
				case 0 :
					zen_fou = "";
					kei_fou = "";
					// An empty string with printstyle 0 simply blanks the display.
					this.printbrush_string("",0,0,"DarkRed","DarkRed",8,0);
					break ;
				case 1 :
					if(zen_fou == "End")
					{
						modetype=0;
						mode_chage(1);
					}
					else
					{
						kei_fou = "";
						try_queset("");
					}
					break ;
				default :
					break ;
			}
			return ;
		}

		private void button_del_Click(object sender, System.EventArgs e)
		{
			int l_fou = kei_fou.Length ;
			switch (modetype)
			{
				case 0 :
					if(l_fou != 0)
					{
						// Removes the last character, then pro_fou("") redraws. A shown result
						// leaves zen_fou set, so DEL on "1600年" clears the whole input instead of
						// leaving "1600".
						kei_fou  = kei_fou.Remove(l_fou-1,1);
						pro_fou("");
					}
					break ;
				case 1 :
					if(zen_fou == "End")
					{
						modetype=0;
						mode_chage(1);
					}
					else if(l_fou>0)
					{
						kei_fou  = kei_fou.Remove(l_fou-1,1);
						try_queset("");
					}
					break ;
				default :
					break;
			}
		}
		private void button_0_Click(object sender, System.EventArgs e)
		{
			pro_fou("0");
		}
		
		private void button_1_Click(object sender, System.EventArgs e)
		{
			pro_fou("1");
		}

		private void button_2_Click(object sender, System.EventArgs e)
		{
			pro_fou("2");
		}

		private void button_3_Click(object sender, System.EventArgs e)
		{
			pro_fou("3");
		}

		private void button_4_Click(object sender, System.EventArgs e)
		{
			pro_fou("4");
		}

		private void button_5_Click(object sender, System.EventArgs e)
		{
			pro_fou("5");
		}

		private void button_6_Click(object sender, System.EventArgs e)
		{
			pro_fou("6");
		}

		private void button_7_Click(object sender, System.EventArgs e)
		{
			pro_fou("7");
		}

		private void button_8_Click(object sender, System.EventArgs e)
		{
			pro_fou("8");
		}

		private void button_9_Click(object sender, System.EventArgs e)
		{
			pro_fou("9");
		}
		/// <summary>
		/// ↑ and ↓ work only in lookup mode with a result shown, and stay within rows
		/// 1..rtb_line-1; print_fou uses the same limits for its arrow marks.
		/// </summary>
		private void button_up_Click(object sender, System.EventArgs e)
		{
			if(modetype  != 0 || rtb_point <= 1 || zen_fou == "")
			{
				Form1.Beep();
			}
			else
			{
				rtb_point--;
				print_fou(rtb_point);
			}
		}

		private void button_down_Click(object sender, System.EventArgs e)
		{
			if (modetype != 0 || rtb_point+1>=rtb_line || zen_fou== "" )
			{
				Form1.Beep();
			}
			else
			{
				rtb_point++;
				print_fou(rtb_point);
			}

		}
		/// <summary>
		/// The same key looks up a year in lookup mode and submits the answer in quiz mode; in
		/// clock mode it does nothing.
		/// </summary>
		private void button_ken_Click_1(object sender, System.EventArgs e)
		{
			switch (modetype)
			{
				case 0 :
					ken_reki();
					break;
				case 1 :
					ken_try();
					break;
				default :
					break ;
			}
			return ;
		}

		private void ken_reki()
		{
			int	l_fou     = kei_fou.Length ;
			if( modetype  != 0)
			{
				Form1.Beep();
				return ;
			}
			else if ( l_fou == 0)
			{
				Form1.Beep();
				return ;
			}
			else if ( zen_fou != "")
			{
				// When a result is already shown, the key acts as ↓ and moves to the next row.
				button_down.PerformClick();
			}
			else if ( zen_fou == "")
			{
				// Finds the first row from 1 whose year is at or after the typed year, which is
				// the nearest later entry when rows are in ascending year order. For example,
				// typing 1600 with rows 1590 and 1603 shows 1603; if no row matches, the last row
				// is shown. Years in rows 1..rtb_line-2 must parse as int.
				int sk_fou = int.Parse(kei_fou);
				int year   = 0;
				rtb_point = rtb_line-1;
				for(int i = 1;i<rtb_line-1;i++)
				{
					year = int.Parse(tb_year[i]);
					if( year >= sk_fou)
					{
						rtb_point = i ;
						break;
					}
				}
				print_fou(rtb_point);
			}

			return ;
		}

		private void  ken_try()
		{
			int l_fou = kei_fou.Length;
			if ( l_fou == 0)
			{
				Form1.Beep();
			}
			else if(try_que >try_all)
			{
				// Once the results are shown, try_que exceeds try_all, so 解答 restarts the quiz.
				modetype = 0;
				mode_chage(1);
			}
			else if(zen_fou !="" && try_ti == 0)
			{
				// Only an answer to a shown, unscored question is judged. Input and year are
				// compared as numbers, so leading zeros do not matter.
				mem = double.Parse(kei_fou);
				if (mem == try_ans)
				{
					try_ansu++;
					try_queset("○");
					set_sound(1);
				}
				else
				{
					// The correct year is appended to zen_fou only for this redraw; the plain
					// question text is then restored for later screens.
					string question = zen_fou;
					zen_fou = question+"  "+try_ans;
					try_queset("×");
					zen_fou = question;
					set_sound(2);
				}
				// try_ti = 1 tells the next timer2 tick to move to the next question instead of
				// running the countdown, and keeps a second 解答 from scoring this question again.
				try_ti = 1;
				this.timer2.Enabled = true;
				if (try_que>try_all)
				{}
				else
					try_ti = 1;
			}
			return ;

		}


		/// <summary>
		/// Shows row tb_found in lookup mode and sets zen_fou and kei_fou to its event and its year
		/// with 年, so later keys treat it as a shown result.
		/// </summary>
		private void print_fou(int tb_found)			// 表示用
		{
			zen_fou = tb_deki[tb_found];
			kei_fou = tb_year[tb_found]+"年";

			printbrush_string(zen_fou,1,1,"DarkGreen","Black",12,0);
			printbrush_string(zen_fou,0,0,"PaleGreen","Green",12,1);

			printbrush_string(kei_fou,10,16,"DimGray","DimGray",25,1);
			printbrush_string(kei_fou,8,15,"Black","Black",25,1);
			printbrush_string(" ・・・  "+tb_gen[tb_found] ,151,20,"Blue ","Navy",18,1);
			printbrush_string(" ・・・  "+tb_gen[tb_found] ,150,21,"SlateBlue","DarkBlue",18,1);

			// Each arrow mark appears only when ↑ or ↓ has a row to move to.
			if (tb_found > 1)
			{
				printbrush_string("↑",400,16,"Crimson","DarkRed",10,1);
				printbrush_string("↑",401,16,"LightCoral","Red",10,1);
			}
			if(tb_found +1 < rtb_line)
			{
				printbrush_string("↓",400,35,"Crimson","DarkRed",10,1);
				printbrush_string("↓",401,35,"LightCoral","Red",10,1);
			}
			return ;
		}

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}


		/// <summary>
		/// Busy-waits on the UI thread for secd×1,000,000 ticks. At 100 ns per tick, WaitSec(5)
		/// lasts half a second, and the form handles no messages meanwhile.
		/// </summary>
		public  void WaitSec(int secd)
		{
			DateTime dt=System.DateTime.Now;
			do{
			}while( System.DateTime.Now < dt.AddTicks(secd*1000*1000L));
		}

		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			// The help file path is relative to the current directory.
			System.Windows.Forms.Help.ShowHelp(richTextBox1,"myhelp.chm");
		}

		/// <summary>
		/// Builds the whole chronology as text for Form3: the header event, then one tab-separated
		/// line per row, with an [era] heading wherever the era differs from the row before.
		/// </summary>
		private void menuItem11_Click(object sender, System.EventArgs e)
		{
			string target = tb_deki[0]+"\r\n";
			for (int i = 1 ; i< rtb_line; i++)
			{
				if (tb_gen[i-1] != tb_gen[i] )
				{
					target += "\r\n["+tb_gen[i]+"]\r\n";
				}
				target +=" "+tb_year[i]+"\t"+tb_deki[i]+"\r\n";
			}
			Form3 form3=new Form3(target);
			form3.ShowDialog();
			form3.Dispose();
		}
	}
}
