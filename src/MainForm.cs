/*
 * Holds the program's settings as public static fields shared by every screen, and shows a window
 * whose one button opens the settings dialog modally. OAuthFunc runs a PIN-based OAuth 1.0a
 * exchange with the API named in appSettings. It gets a request token, opens the authorize page in
 * a browser, asks for the PIN, then trades it for an access token. GetParam parses each
 * form-encoded reply, and the token fields change only when the final request succeeds.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using RestSharp;
using RestSharp.Authenticators;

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
		public static string strAccessTokenSecret;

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
			// Each new MainForm replaces the previous one here, so MainForm.mainForm refers to the
			// most recently constructed window.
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
		/// Twitter連携の認証（PIN 方式の OAuth 1.0a）を行い、アクセストークンを保持します。
		/// 接続先とコンシューマキーは App.config の appSettings から読みます。
		/// </summary>
		public void OAuthFunc()
		{
			string strApiUrl			= ConfigurationManager.AppSettings["TwitterApiUrl"];
			string strConsumerKey		= ConfigurationManager.AppSettings["ConsumerKey"];
			string strConsumerSecret	= ConfigurationManager.AppSettings["ConsumerSecret"];
			RestClient client = new RestClient(strApiUrl);

			// リクエストトークンを取得
			client.Authenticator = OAuth1Authenticator.ForRequestToken(strConsumerKey, strConsumerSecret, "oob");
			// The request token and its secret both come from this one reply; the secret is read
			// again to sign the access-token request.
			string strRequest = client.Execute(new RestRequest("oauth/request_token", Method.POST)).Content;
			string strRequestToken = GetParam(strRequest, "oauth_token");

			// ブラウザで認証ページを開き、表示された PIN を入力してもらう
			// （Mono 6.6 以降の Process.Start は URL を開けないため、Windows 以外では xdg-open に渡す）
			string strAuthorizeUrl = strApiUrl + "/oauth/authorize?oauth_token=" + strRequestToken;
			if(Environment.OSVersion.Platform == PlatformID.Unix){
				// The URL is wrapped in quotes so xdg-open receives it as a single argument.
				Process.Start("xdg-open", "\"" + strAuthorizeUrl + "\"");
			}
			else{
				Process.Start(strAuthorizeUrl);
			}
			// Blocks until the user answers; the text is sent unchanged as the OAuth verifier.
			string strPin = Interaction.InputBox("ブラウザに表示された PIN を入力してください。", "Twitter連携の認証", "");

			// PIN を添えてアクセストークンを取得
			client.Authenticator = OAuth1Authenticator.ForAccessToken(strConsumerKey, strConsumerSecret, strRequestToken, GetParam(strRequest, "oauth_token_secret"), strPin);
			IRestResponse response = client.Execute(new RestRequest("oauth/access_token", Method.POST));
			// On failure the previously held tokens are left as they were.
			if(!response.IsSuccessful){
				MessageBox.Show("Twitter連携の認証に失敗しました。");
				return;
			}
			strAccessToken			= GetParam(response.Content, "oauth_token");
			strAccessTokenSecret	= GetParam(response.Content, "oauth_token_secret");
		}

		/// <summary>
		/// "名前=値&amp;…" 形式の応答から、指定した名前の値を取り出します。
		/// （System.Web の HttpUtility は Mono で appSettings を読めなくするため使いません）
		/// </summary>
		private static string GetParam(string strContent, string strName)
		{
			// The name must start the text or follow '&' and be followed directly by '='. For
			// "oauth_token=abc&oauth_token_secret=xyz", oauth_token yields "abc" and never matches
			// inside oauth_token_secret, which yields "xyz". A missing name gives an empty group
			// value. Percent escapes are decoded, but '+' is not turned into a space.
			return Uri.UnescapeDataString(Regex.Match(strContent, "(?:^|&)" + strName + "=([^&]*)").Groups[1].Value);
		}
	}
}
