using System;
using System.Windows.Forms;

namespace TopicPicker
{
	/// <summary>
	/// メイン画面です。設定値を保持し、設定画面を開きます。
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		// 設定値（設定画面で読み書きします）
		public static int iMaxCnt;
		public static int iChkLen;
		public static int iChkCnt;
		public static int iVolume;
		public static int iDisp;
		public static int iSound;
		public static int iSound2;
		public static int iRemove;
		public static int iDispCnt;
		public static int iDispKeyword;
		public static int iUpdate;
		public static int iStartDisp;
		public static string strKeyword;
		public static string strmp3name;
		public static string strAccessToken;

		/// <summary>
		/// プログラムのフォルダです（末尾の区切り文字は付きません）。
		/// </summary>
		public static string curdir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar);

		/// <summary>
		/// 実行中のメイン画面です。
		/// </summary>
		public static MainForm mainForm;

		private System.Windows.Forms.Button cmdConfig;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public MainForm()
		{
			mainForm = this;
			this.cmdConfig = new System.Windows.Forms.Button();
			this.cmdConfig.Location = new System.Drawing.Point(12, 12);
			this.cmdConfig.Name = "cmdConfig";
			this.cmdConfig.Text = "設定";
			this.cmdConfig.Click += new System.EventHandler(this.cmdConfig_Click);
			this.Controls.Add(this.cmdConfig);
			this.Text = "TopicPicker";
		}

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new MainForm());
		}

		private void cmdConfig_Click(object sender, System.EventArgs e)
		{
			new ConfigForm().ShowDialog();
		}

		/// <summary>
		/// Twitter連携の認証を行います。
		/// </summary>
		public void OAuthFunc()
		{
		}
	}
}
