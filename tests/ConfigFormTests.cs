/*
 * Drives the settings dialog through a real MainForm: each test clicks its settings button and
 * acts on the dialog from timer ticks, because ShowDialog runs a modal loop that blocks the test
 * until the dialog closes. A second timer answers windows opened over the dialog, such as message
 * boxes or the PIN prompt. Settings are staged in and read back from MainForm's static fields. The
 * authentication test swaps the browser for a script and talks to a stub server run with python3.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace TopicPicker
{
	/// <summary>
	/// MainForm の 設定 ボタンから開いた ConfigForm を操作するテストです。
	/// </summary>
	public class ConfigFormTests
	{
		private MainForm mainForm = new MainForm();

		/// <summary>
		/// xUnit creates a new instance for every test, so each test gets its own shown MainForm,
		/// which also becomes MainForm.mainForm.
		/// </summary>
		public ConfigFormTests()
		{
			mainForm.Show();
		}

		/// <summary>
		/// 設定 ボタンで ConfigForm を開き、開いている間に action を実行します。
		/// action の例外を返し、画面がまだ開いていればキャンセルで閉じます。
		/// </summary>
		private Exception OpenConfig(Action<Form> action, out bool bOpen)
		{
			Exception ex = null;
			bool bStillOpen = false;
			Timer timer = new Timer();
			timer.Interval = 50;
			// Ticks run inside the modal loop of ShowDialog; polling every 50 ms covers the gap
			// before the dialog becomes visible.
			timer.Tick += delegate
			{
				Form frm = Application.OpenForms.OfType<ConfigForm>().FirstOrDefault(f => f.Visible);
				if(frm == null) return;
				// Stopped before the action so a nested modal loop started by the action, such as
				// a message box, cannot run it twice.
				timer.Stop();
				// The exception is kept rather than thrown so the caller can assert on it, as the
				// bad-number test does.
				try{ action(frm); }
				catch(Exception e){ ex = e; }
				bStillOpen = frm.Visible;
				// Cancelling a dialog left open ends ShowDialog; otherwise the Click below would
				// never return.
				if(bStillOpen) Click(frm, "cmdCancel");
			};
			timer.Start();
			Click(mainForm, "cmdConfig");
			timer.Dispose();
			bOpen = bStillOpen;
			return ex;
		}

		private Exception OpenConfig(Action<Form> action)
		{
			bool bOpen;
			return OpenConfig(action, out bOpen);
		}

		/// <summary>
		/// ConfigForm の上に開いた画面（メッセージボックスなど）を answer に渡すタイマーを始めます。
		/// </summary>
		private static Timer Answer(Action<Form> answer)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// Copied to an array because answer may close a form, which changes
				// Application.OpenForms during enumeration.
				foreach(Form frm in Application.OpenForms.Cast<Form>().ToArray())
				{
					// Runs on every tick for each visible extra window, so answer must close or
					// settle the window or it is called again 50 ms later.
					if(frm.Visible && !(frm is MainForm) && !(frm is ConfigForm)) answer(frm);
				}
			};
			timer.Start();
			return timer;
		}

		private static T Find<T>(Form frm, string strName) where T : Control
		{
			return (T)frm.Controls.Find(strName, true)[0];
		}

		private static void Click(Form frm, string strName)
		{
			Find<Button>(frm, strName).PerformClick();
		}

		private static string[] Shown(Form frm)
		{
			// Eight entries: six text boxes, a seven-digit 0/1 string for the check boxes in fixed
			// order, and the checked start radio button, "none" when neither is.
			return new string[]{
				Find<TextBox>(frm, "txtMaxCnt").Text, Find<TextBox>(frm, "txtChkLen").Text, Find<TextBox>(frm, "txtChkCnt").Text,
				Find<TextBox>(frm, "txtKeyword").Text, Find<TextBox>(frm, "txtmp3name").Text, Find<TextBox>(frm, "txtVolume").Text,
				string.Concat(new string[]{ "chkDisp", "chkSound", "chkSound2", "chkRemove", "chkDispCnt", "chkDispKeyword", "chkUpdate" }
					.Select(s => Find<CheckBox>(frm, s).Checked ? "1" : "0")),
				Find<RadioButton>(frm, "radTray").Checked ? "tray" : Find<RadioButton>(frm, "radDisp").Checked ? "disp" : "none" };
		}

		private static void Store(int iStartDisp)
		{
			MainForm.iMaxCnt = 11; MainForm.iChkLen = 22; MainForm.iChkCnt = 3;
			MainForm.strKeyword = "鍵"; MainForm.strmp3name = "a.mp3"; MainForm.iVolume = 40;
			MainForm.iDisp = 1; MainForm.iSound = 2; MainForm.iSound2 = 0; MainForm.iRemove = 1;
			MainForm.iDispCnt = 1; MainForm.iDispKeyword = 0; MainForm.iUpdate = 1;
			MainForm.iStartDisp = iStartDisp;
		}

		private static string Stored()
		{
			// Fourteen values in a fixed order, so one string comparison checks every setting.
			return string.Join(",", MainForm.iMaxCnt, MainForm.iChkLen, MainForm.iChkCnt, MainForm.strKeyword, MainForm.strmp3name,
				MainForm.iVolume, MainForm.iDisp, MainForm.iSound, MainForm.iSound2, MainForm.iRemove, MainForm.iDispCnt,
				MainForm.iDispKeyword, MainForm.iUpdate, MainForm.iStartDisp);
		}

		[Fact]
		public void StartOpensConfigAsDialog()
		{
			Assert.Same(mainForm, MainForm.mainForm);
			Assert.True(File.Exists(Path.Combine(MainForm.curdir, "TopicPicker.exe")));
			bool bModal = false;
			OpenConfig(frm => bModal = frm.Modal);
			Assert.True(bModal);
		}

		[Fact]
		public void ShowsStoredSettings()
		{
			Store(2);
			string[] shown = null;
			OpenConfig(frm => shown = Shown(frm));
			// Store(2) is expected to select radDisp, and iSound = 2 to leave chkSound unchecked,
			// giving "1001101" with chkDisp, chkRemove, chkDispCnt and chkUpdate on.
			Assert.Equal(new string[]{ "11", "22", "3", "鍵", "a.mp3", "40", "1001101", "disp" }, shown);
			Store(0);
			OpenConfig(frm => shown = Shown(frm));
			Assert.Equal("tray", shown[7]);
		}

		[Fact]
		public void SavesAndShowsAgain()
		{
			Store(1);
			Assert.Null(OpenConfig(frm => {
				Find<TextBox>(frm, "txtMaxCnt").Text = "7";
				Find<TextBox>(frm, "txtKeyword").Text = "話題";
				Find<TextBox>(frm, "txtVolume").Text = "80";
				Find<CheckBox>(frm, "chkSound").Checked = true;
				Find<CheckBox>(frm, "chkUpdate").Checked = false;
				Find<RadioButton>(frm, "radTray").Checked = true;
				Click(frm, "cmdOK");
			}));
			// OK is expected to write every field: chkSound now stores 1, chkUpdate 0, radTray
			// gives iStartDisp 0, and untouched values keep those from Store.
			Assert.Equal("7,22,3,話題,a.mp3,80,1,1,0,1,1,0,0,0", Stored());
			string[] shown = null;
			OpenConfig(frm => shown = Shown(frm));
			Assert.Equal(new string[]{ "7", "22", "3", "話題", "a.mp3", "80", "1101100", "tray" }, shown);
		}

		[Fact]
		public void BadNumberKeepsEverythingAndStaysOpen()
		{
			Store(1);
			string strBefore = Stored();
			bool bOpen;
			Exception ex = OpenConfig(frm => {
				Find<TextBox>(frm, "txtMaxCnt").Text = "99";
				Find<TextBox>(frm, "txtKeyword").Text = "変更";
				Find<TextBox>(frm, "txtVolume").Text = "";
				Click(frm, "cmdOK");
			}, out bOpen);
			// The empty volume box makes OK throw; the dialog must stay open and no field may
			// change, not even the max count and keyword entered before it.
			Assert.IsType<FormatException>(ex);
			Assert.True(bOpen);
			Assert.Equal(strBefore, Stored());
		}

		[Fact]
		public void CancelAfterPresetKeepsEverything()
		{
			Store(1);
			string strBefore = Stored();
			OpenConfig(frm => {
				Click(frm, "cmdCheck");
				Find<RadioButton>(frm, "radDisp").Checked = true;
				Click(frm, "cmdCancel");
			});
			Assert.Equal(strBefore, Stored());
		}

		[Fact]
		public void PresetsReachMainFormOnOK()
		{
			Store(1);
			OpenConfig(frm => { Click(frm, "cmdCheck"); Click(frm, "cmdOK"); });
			// cmdCheck is expected to give 30, 12, 5, check boxes 1,1,1,0,1,1,1 and iStartDisp 0;
			// cmdDisp then gives 10, 12, 2 and iStartDisp 1.
			Assert.Equal("30,12,5,鍵,a.mp3,40,1,1,1,0,1,1,1,0", Stored());
			OpenConfig(frm => { Click(frm, "cmdDisp"); Click(frm, "cmdOK"); });
			Assert.Equal("10,12,2,鍵,a.mp3,40,1,1,1,0,1,1,1,1", Stored());
		}

		[Fact]
		public void StartWithWindowsSetAndReset()
		{
			// Windows には常にある Run キーを、Mono のレジストリに用意します。
			const string strRun = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
			Registry.CurrentUser.CreateSubKey(strRun).Close();
			Func<object> read = () => Registry.CurrentUser.OpenSubKey(strRun).GetValue("Dorvomex_TopicPicker");
			object set = null, reset = "";
			bool bOpen;
			Assert.Null(OpenConfig(frm => {
				Click(frm, "cmdSet");
				set = read();
				Click(frm, "cmdReset");
				reset = read();
				// A second reset, with the value already gone, must not throw.
				Click(frm, "cmdReset");
			}, out bOpen));
			Assert.Equal(Application.ExecutablePath, set);
			Assert.Null(reset);
			Assert.True(bOpen);
		}

		[Fact]
		public void StylePresetsReplaceCss()
		{
			string strLog = Path.Combine(MainForm.curdir, "log");
			foreach(string strName in new string[]{ "Small1", "Small2", "BigA1", "BigB1" })
			{
				File.Delete(Path.Combine(strLog, "css.css"));
				int iMessages = 0;
				Timer timer = Answer(frm => { iMessages++; frm.Close(); });
				Exception ex = OpenConfig(frm => Click(frm, "cmd" + strName));
				timer.Dispose();
				Assert.Null(ex);
				Assert.Equal(1, iMessages);
				// The lower-cased name picks the source, so "BigA1" compares css.css with
				// css_biga1.css.
				Assert.Equal(File.ReadAllText(Path.Combine(strLog, "css_" + strName.ToLower() + ".css")),
					File.ReadAllText(Path.Combine(strLog, "css.css")));
			}
		}

		[Fact]
		public void ReauthenticationKeepsIssuedToken()
		{
			// ブラウザの代わりに、開かれた URL を記録する xdg-open を PATH の先頭に置きます。
			string strUrlFile = Path.Combine(MainForm.curdir, "authorize_url.txt");
			string strOpen = Path.Combine(MainForm.curdir, "xdg-open");
			// The script writes the URL under a temporary name and renames it, so the answering
			// timer never reads a half-written file.
			File.WriteAllText(strOpen, "#!/bin/sh\necho \"$1\" > '" + strUrlFile + ".tmp' && mv '" + strUrlFile + ".tmp' '" + strUrlFile + "'\n");
			Process.Start("chmod", "+x " + strOpen).WaitForExit();
			// Prepending curdir with ':' makes OAuthFunc's xdg-open call find this script first.
			Environment.SetEnvironmentVariable("PATH", MainForm.curdir + ":" + Environment.GetEnvironmentVariable("PATH"));
			List<string> issued = new List<string>();
			Process stub = new Process();
			stub.StartInfo = new ProcessStartInfo("python3", "twitter_oauth.py 18790");
			stub.StartInfo.WorkingDirectory = MainForm.curdir;
			stub.StartInfo.UseShellExecute = false;
			stub.StartInfo.RedirectStandardOutput = true;
			stub.OutputDataReceived += (s, e) => { lock(issued) issued.Add(e.Data); };
			stub.Start();
			stub.BeginOutputReadLine();
			try
			{
				// The stub's first output line signals it is ready; waiting stops after 10
				// seconds.
				Assert.True(SpinWait.SpinUntil(() => { lock(issued) return issued.Count > 0; }, 10000));
				foreach(bool bRightPin in new bool[]{ true, false })
				{
					File.Delete(strUrlFile);
					int iMessages = 0;
					// 利用者の代わりに、認証ページの PIN（または誤った PIN）を入力します。
					Timer timer = Answer(frm => {
						// The PIN prompt is the only extra window with a text box; any other is
						// counted as a message box and closed.
						TextBox[] pin = frm.Controls.OfType<TextBox>().ToArray();
						if(pin.Length == 0){ iMessages++; frm.Close(); return; }
						// Until the script has recorded the URL, the tick does nothing and a later
						// one retries.
						if(!File.Exists(strUrlFile)) return;
						string strPage = new WebClient().DownloadString(File.ReadAllText(strUrlFile).Trim());
						// The PIN is the digits inside the element with id "pin" on the authorize
						// page.
						pin[0].Text = bRightPin ? Regex.Match(strPage, "id=\"pin\">(\\d+)<").Groups[1].Value : "wrong";
						((Button)frm.AcceptButton).PerformClick();
					});
					Exception ex = OpenConfig(frm => Click(frm, "cmdAuth"));
					timer.Dispose();
					Assert.Null(ex);
					if(bRightPin){
						// With the right PIN no message box appears, and the stub must have logged
						// the token pair now held in MainForm.
						Assert.Equal(0, iMessages);
						lock(issued) Assert.Contains("access token " + MainForm.strAccessToken + " secret " + MainForm.strAccessTokenSecret, issued);
					}
					else{
						Assert.Equal(1, iMessages);
						Assert.Equal("", MainForm.strAccessToken);
					}
				}
			}
			finally
			{
				stub.Kill();
			}
		}
	}
}
