/*
 * Settings dialog that loads values from static fields on MainForm into its controls, lets the
 * user edit them or fill in one of two preset groups, and writes them back to MainForm only when
 * the change button is pressed. The chosen start mode is held in a form field until that commit.
 * The other buttons act at once instead of waiting for commit: they add or remove a per-user
 * Windows startup entry, overwrite the active stylesheet in the log folder with one of four
 * variants, or clear the access token and restart authorization through MainForm. Cancel closes
 * without writing anything back.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace TopicPicker
{
	/// <summary>
	/// 設定画面です。
	/// </summary>
	public class ConfigForm : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Start mode held until commit: 0 for the tray mode radio, 1 for the browser mode radio.
		/// It is set on load and by the radio handlers, and copied to MainForm.iStartDisp in
		/// cmdOK_Click.
		/// </summary>
		private int iStartDisp;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtMaxCnt;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtChkLen;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtChkCnt;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox chkSound;
		private System.Windows.Forms.CheckBox chkDisp;
		private System.Windows.Forms.Button cmdSet;
		private System.Windows.Forms.Button cmdReset;
		private System.Windows.Forms.CheckBox chkRemove;
		private System.Windows.Forms.TextBox txtKeyword;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox chkDispKeyword;
		private System.Windows.Forms.CheckBox chkDispCnt;
		private System.Windows.Forms.Button cmdDisp;
		private System.Windows.Forms.Button cmdCheck;
		private System.Windows.Forms.CheckBox chkSound2;
		private System.Windows.Forms.RadioButton radTray;
		private System.Windows.Forms.RadioButton radDisp;
		private System.Windows.Forms.Button cmdSmall1;
		private System.Windows.Forms.Button cmdSmall2;
		private System.Windows.Forms.Button cmdBigA1;
		private System.Windows.Forms.Button cmdBigB1;
		private System.Windows.Forms.TextBox txtVolume;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtmp3name;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button cmdAuth;
		private System.Windows.Forms.CheckBox chkUpdate;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public ConfigForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not from the finalizer
			// path.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtVolume = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtmp3name = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.radDisp = new System.Windows.Forms.RadioButton();
			this.chkSound2 = new System.Windows.Forms.CheckBox();
			this.radTray = new System.Windows.Forms.RadioButton();
			this.txtKeyword = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.chkDispKeyword = new System.Windows.Forms.CheckBox();
			this.chkDispCnt = new System.Windows.Forms.CheckBox();
			this.chkRemove = new System.Windows.Forms.CheckBox();
			this.chkSound = new System.Windows.Forms.CheckBox();
			this.chkDisp = new System.Windows.Forms.CheckBox();
			this.txtChkCnt = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtChkLen = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtMaxCnt = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmdDisp = new System.Windows.Forms.Button();
			this.cmdCheck = new System.Windows.Forms.Button();
			this.cmdSet = new System.Windows.Forms.Button();
			this.cmdReset = new System.Windows.Forms.Button();
			this.cmdSmall1 = new System.Windows.Forms.Button();
			this.cmdSmall2 = new System.Windows.Forms.Button();
			this.cmdBigA1 = new System.Windows.Forms.Button();
			this.cmdBigB1 = new System.Windows.Forms.Button();
			this.cmdAuth = new System.Windows.Forms.Button();
			this.chkUpdate = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(716, 352);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.TabIndex = 0;
			this.cmdOK.Text = "変更";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(796, 352);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 1;
			this.cmdCancel.Text = "キャンセル";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.txtVolume);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.txtmp3name);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.radDisp);
			this.groupBox1.Controls.Add(this.chkSound2);
			this.groupBox1.Controls.Add(this.radTray);
			this.groupBox1.Controls.Add(this.txtKeyword);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.chkDispKeyword);
			this.groupBox1.Controls.Add(this.chkDispCnt);
			this.groupBox1.Controls.Add(this.chkRemove);
			this.groupBox1.Controls.Add(this.chkSound);
			this.groupBox1.Controls.Add(this.chkDisp);
			this.groupBox1.Controls.Add(this.txtChkCnt);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.txtChkLen);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtMaxCnt);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(12, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(608, 336);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "詳細設定";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(120, 304);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(11, 12);
			this.label7.TabIndex = 26;
			this.label7.Text = "%";
			// 
			// txtVolume
			// 
			this.txtVolume.Location = new System.Drawing.Point(40, 300);
			this.txtVolume.Name = "txtVolume";
			this.txtVolume.Size = new System.Drawing.Size(72, 19);
			this.txtVolume.TabIndex = 24;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(4, 304);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(29, 12);
			this.label6.TabIndex = 25;
			this.label6.Text = "音量";
			// 
			// txtmp3name
			// 
			this.txtmp3name.Location = new System.Drawing.Point(84, 276);
			this.txtmp3name.Name = "txtmp3name";
			this.txtmp3name.Size = new System.Drawing.Size(224, 19);
			this.txtmp3name.TabIndex = 22;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(4, 280);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(63, 12);
			this.label5.TabIndex = 23;
			this.label5.Text = "音声ファイル";
			// 
			// radDisp
			// 
			this.radDisp.AutoSize = true;
			this.radDisp.Location = new System.Drawing.Point(8, 28);
			this.radDisp.Name = "radDisp";
			this.radDisp.Size = new System.Drawing.Size(87, 16);
			this.radDisp.TabIndex = 20;
			this.radDisp.TabStop = true;
			this.radDisp.Text = "ブラウザモード";
			this.radDisp.UseVisualStyleBackColor = true;
			this.radDisp.CheckedChanged += new System.EventHandler(this.radDisp_CheckedChanged);
			// 
			// chkSound2
			// 
			this.chkSound2.AutoSize = true;
			this.chkSound2.Location = new System.Drawing.Point(4, 256);
			this.chkSound2.Name = "chkSound2";
			this.chkSound2.Size = new System.Drawing.Size(168, 16);
			this.chkSound2.TabIndex = 12;
			this.chkSound2.Text = "キーワード検出時に音を鳴らす";
			this.chkSound2.UseVisualStyleBackColor = true;
			// 
			// radTray
			// 
			this.radTray.AutoSize = true;
			this.radTray.Location = new System.Drawing.Point(104, 28);
			this.radTray.Name = "radTray";
			this.radTray.Size = new System.Drawing.Size(75, 16);
			this.radTray.TabIndex = 21;
			this.radTray.TabStop = true;
			this.radTray.Text = "常駐モード";
			this.radTray.UseVisualStyleBackColor = true;
			this.radTray.CheckedChanged += new System.EventHandler(this.radTray_CheckedChanged);
			// 
			// txtKeyword
			// 
			this.txtKeyword.Location = new System.Drawing.Point(64, 232);
			this.txtKeyword.Name = "txtKeyword";
			this.txtKeyword.Size = new System.Drawing.Size(532, 19);
			this.txtKeyword.TabIndex = 10;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(4, 236);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(53, 12);
			this.label4.TabIndex = 11;
			this.label4.Text = "キーワード";
			// 
			// chkDispKeyword
			// 
			this.chkDispKeyword.AutoSize = true;
			this.chkDispKeyword.Location = new System.Drawing.Point(8, 212);
			this.chkDispKeyword.Name = "chkDispKeyword";
			this.chkDispKeyword.Size = new System.Drawing.Size(172, 16);
			this.chkDispKeyword.TabIndex = 9;
			this.chkDispKeyword.Text = "キーワード検出結果を表示する";
			this.chkDispKeyword.UseVisualStyleBackColor = true;
			// 
			// chkDispCnt
			// 
			this.chkDispCnt.AutoSize = true;
			this.chkDispCnt.Location = new System.Drawing.Point(8, 192);
			this.chkDispCnt.Name = "chkDispCnt";
			this.chkDispCnt.Size = new System.Drawing.Size(160, 16);
			this.chkDispCnt.TabIndex = 8;
			this.chkDispCnt.Text = "文字数検出結果を表示する";
			this.chkDispCnt.UseVisualStyleBackColor = true;
			// 
			// chkRemove
			// 
			this.chkRemove.AutoSize = true;
			this.chkRemove.Location = new System.Drawing.Point(8, 132);
			this.chkRemove.Name = "chkRemove";
			this.chkRemove.Size = new System.Drawing.Size(186, 16);
			this.chkRemove.TabIndex = 5;
			this.chkRemove.Text = "RTや@で始まるツイートは除外する";
			this.chkRemove.UseVisualStyleBackColor = true;
			// 
			// chkSound
			// 
			this.chkSound.AutoSize = true;
			this.chkSound.Location = new System.Drawing.Point(8, 172);
			this.chkSound.Name = "chkSound";
			this.chkSound.Size = new System.Drawing.Size(187, 16);
			this.chkSound.TabIndex = 7;
			this.chkSound.Text = "文字数チェック検出時に音を鳴らす";
			this.chkSound.UseVisualStyleBackColor = true;
			// 
			// chkDisp
			// 
			this.chkDisp.AutoSize = true;
			this.chkDisp.Location = new System.Drawing.Point(8, 152);
			this.chkDisp.Name = "chkDisp";
			this.chkDisp.Size = new System.Drawing.Size(176, 16);
			this.chkDisp.TabIndex = 6;
			this.chkDisp.Text = "チェック検出時に画面を表示する";
			this.chkDisp.UseVisualStyleBackColor = true;
			// 
			// txtChkCnt
			// 
			this.txtChkCnt.Location = new System.Drawing.Point(244, 100);
			this.txtChkCnt.Name = "txtChkCnt";
			this.txtChkCnt.Size = new System.Drawing.Size(108, 19);
			this.txtChkCnt.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(221, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "文字数チェックが指定の数だけ発生したら表示";
			// 
			// txtChkLen
			// 
			this.txtChkLen.Location = new System.Drawing.Point(244, 76);
			this.txtChkLen.Name = "txtChkLen";
			this.txtChkLen.Size = new System.Drawing.Size(108, 19);
			this.txtChkLen.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(148, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "指定文字数以下をチェックする";
			// 
			// txtMaxCnt
			// 
			this.txtMaxCnt.Location = new System.Drawing.Point(244, 52);
			this.txtMaxCnt.Name = "txtMaxCnt";
			this.txtMaxCnt.Size = new System.Drawing.Size(108, 19);
			this.txtMaxCnt.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(113, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "チェックするツイートの数";
			// 
			// cmdDisp
			// 
			this.cmdDisp.Location = new System.Drawing.Point(12, 12);
			this.cmdDisp.Name = "cmdDisp";
			this.cmdDisp.Size = new System.Drawing.Size(300, 23);
			this.cmdDisp.TabIndex = 22;
			this.cmdDisp.Text = "ブラウザモード（常時表示モード）の設定値に変更する";
			this.cmdDisp.UseVisualStyleBackColor = true;
			this.cmdDisp.Click += new System.EventHandler(this.cmdDisp_Click);
			// 
			// cmdCheck
			// 
			this.cmdCheck.Location = new System.Drawing.Point(320, 12);
			this.cmdCheck.Name = "cmdCheck";
			this.cmdCheck.Size = new System.Drawing.Size(296, 23);
			this.cmdCheck.TabIndex = 23;
			this.cmdCheck.Text = "常駐モード（タスクトレイ常駐モード）の設定値に変更する";
			this.cmdCheck.UseVisualStyleBackColor = true;
			this.cmdCheck.Click += new System.EventHandler(this.cmdCheck_Click);
			// 
			// cmdSet
			// 
			this.cmdSet.Location = new System.Drawing.Point(628, 140);
			this.cmdSet.Name = "cmdSet";
			this.cmdSet.Size = new System.Drawing.Size(248, 23);
			this.cmdSet.TabIndex = 3;
			this.cmdSet.Text = "Windowsの起動時に自動実行する";
			this.cmdSet.UseVisualStyleBackColor = true;
			this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
			// 
			// cmdReset
			// 
			this.cmdReset.Location = new System.Drawing.Point(628, 168);
			this.cmdReset.Name = "cmdReset";
			this.cmdReset.Size = new System.Drawing.Size(248, 23);
			this.cmdReset.TabIndex = 4;
			this.cmdReset.Text = "Windowsの起動時に自動実行しない";
			this.cmdReset.UseVisualStyleBackColor = true;
			this.cmdReset.Click += new System.EventHandler(this.cmdReset_Click);
			// 
			// cmdSmall1
			// 
			this.cmdSmall1.Location = new System.Drawing.Point(628, 12);
			this.cmdSmall1.Name = "cmdSmall1";
			this.cmdSmall1.Size = new System.Drawing.Size(248, 23);
			this.cmdSmall1.TabIndex = 24;
			this.cmdSmall1.Text = "フォントサイズ標準（RTの背景色はグレー）";
			this.cmdSmall1.UseVisualStyleBackColor = true;
			this.cmdSmall1.Click += new System.EventHandler(this.cmdSmall1_Click);
			// 
			// cmdSmall2
			// 
			this.cmdSmall2.Location = new System.Drawing.Point(628, 40);
			this.cmdSmall2.Name = "cmdSmall2";
			this.cmdSmall2.Size = new System.Drawing.Size(248, 23);
			this.cmdSmall2.TabIndex = 25;
			this.cmdSmall2.Text = "フォントサイズ標準（RTの背景色は白）";
			this.cmdSmall2.UseVisualStyleBackColor = true;
			this.cmdSmall2.Click += new System.EventHandler(this.cmdSmall2_Click);
			// 
			// cmdBigA1
			// 
			this.cmdBigA1.Location = new System.Drawing.Point(628, 68);
			this.cmdBigA1.Name = "cmdBigA1";
			this.cmdBigA1.Size = new System.Drawing.Size(248, 23);
			this.cmdBigA1.TabIndex = 26;
			this.cmdBigA1.Text = "フォントサイズ大（RTの背景色はグレー）";
			this.cmdBigA1.UseVisualStyleBackColor = true;
			this.cmdBigA1.Click += new System.EventHandler(this.cmdBigA1_Click);
			// 
			// cmdBigB1
			// 
			this.cmdBigB1.Location = new System.Drawing.Point(628, 96);
			this.cmdBigB1.Name = "cmdBigB1";
			this.cmdBigB1.Size = new System.Drawing.Size(248, 23);
			this.cmdBigB1.TabIndex = 27;
			this.cmdBigB1.Text = "フォントサイズ特大（RTの背景色はグレー）";
			this.cmdBigB1.UseVisualStyleBackColor = true;
			this.cmdBigB1.Click += new System.EventHandler(this.cmdBigB1_Click);
			// 
			// cmdAuth
			// 
			this.cmdAuth.Location = new System.Drawing.Point(628, 224);
			this.cmdAuth.Name = "cmdAuth";
			this.cmdAuth.Size = new System.Drawing.Size(248, 23);
			this.cmdAuth.TabIndex = 28;
			this.cmdAuth.Text = "Twitter連携の再認証";
			this.cmdAuth.UseVisualStyleBackColor = true;
			this.cmdAuth.Click += new System.EventHandler(this.cmdAuth_Click);
			// 
			// chkUpdate
			// 
			this.chkUpdate.AutoSize = true;
			this.chkUpdate.Location = new System.Drawing.Point(632, 296);
			this.chkUpdate.Name = "chkUpdate";
			this.chkUpdate.Size = new System.Drawing.Size(148, 16);
			this.chkUpdate.TabIndex = 29;
			this.chkUpdate.Text = "表示内容を自動更新する";
			this.chkUpdate.UseVisualStyleBackColor = true;
			// 
			// ConfigForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(886, 391);
			this.Controls.Add(this.chkUpdate);
			this.Controls.Add(this.cmdAuth);
			this.Controls.Add(this.cmdBigB1);
			this.Controls.Add(this.cmdBigA1);
			this.Controls.Add(this.cmdSmall2);
			this.Controls.Add(this.cmdDisp);
			this.Controls.Add(this.cmdSmall1);
			this.Controls.Add(this.cmdReset);
			this.Controls.Add(this.cmdCheck);
			this.Controls.Add(this.cmdSet);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "設定";
			this.Load += new System.EventHandler(this.ConfigForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Copies the current MainForm settings into the controls. Flags use 1 for on; any other
		/// value leaves the box at its designer default, which is unchecked.
		/// </summary>
		private void ConfigForm_Load(object sender, System.EventArgs e)
		{
		
			//設定値ロード
			txtMaxCnt.Text		= MainForm.iMaxCnt.ToString();
			txtChkLen.Text		= MainForm.iChkLen.ToString();
			txtChkCnt.Text		= MainForm.iChkCnt.ToString();
			txtKeyword.Text		= MainForm.strKeyword;
			txtmp3name.Text		= MainForm.strmp3name;
			txtVolume.Text		= MainForm.iVolume.ToString();
			
			if(MainForm.iDisp == 1){
				chkDisp.Checked		= true;
			}
			if(MainForm.iSound == 1){
				chkSound.Checked	= true;
			}
			if(MainForm.iSound2 == 1){
				chkSound2.Checked	= true;
			}			
			if(MainForm.iRemove == 1){
				chkRemove.Checked	= true;
			}			
			if(MainForm.iDispCnt == 1){
				chkDispCnt.Checked	= true;
			}			
			if(MainForm.iDispKeyword == 1){
				chkDispKeyword.Checked	= true;
			}			
			if(MainForm.iUpdate == 1){
				chkUpdate.Checked	= true;
			}			
			// Checking a radio raises its CheckedChanged handler, which also writes iStartDisp, so
			// the field and the radios agree from the start. Only 0 selects tray mode; any nonzero
			// value selects browser mode.
			this.iStartDisp = MainForm.iStartDisp;
			if(this.iStartDisp == 0){
				this.radTray.Checked = true;
			}
			else{
				this.radDisp.Checked = true;
			}
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// Each int.Parse throws on empty or non-numeric text. All four numbers are parsed
			// before anything is written, so a failure leaves MainForm unchanged and the form open.
			int iMaxCnt			= int.Parse( txtMaxCnt.Text );
			int iChkLen			= int.Parse( txtChkLen.Text ); 
			int iChkCnt			= int.Parse( txtChkCnt.Text ); 
			int iVolume			= int.Parse( txtVolume.Text );
			// Writing starts only after all parses have succeeded. Text values are taken as typed,
			// with no further checks.
			MainForm.iMaxCnt		= iMaxCnt;
			MainForm.iChkLen		= iChkLen; 
			MainForm.iChkCnt		= iChkCnt; 
			MainForm.strKeyword		= txtKeyword.Text;
			MainForm.strmp3name		= txtmp3name.Text;
			MainForm.iVolume		= iVolume;
			// Each checkbox is turned back into the 1/0 flag form that ConfigForm_Load reads.
			if(this.chkDisp.Checked == true){
				MainForm.iDisp = 1;
			}
			else{
				MainForm.iDisp = 0;
			}
			if(this.chkSound.Checked == true){
				MainForm.iSound = 1;
			}
			else{
				MainForm.iSound = 0;
			}
			if(this.chkSound2.Checked == true){
				MainForm.iSound2 = 1;
			}
			else{
				MainForm.iSound2 = 0;
			}
			if(this.chkRemove.Checked == true){
				MainForm.iRemove = 1;
			}
			else{
				MainForm.iRemove = 0;
			}
			if(this.chkDispCnt.Checked == true){
				MainForm.iDispCnt = 1;
			}
			else{
				MainForm.iDispCnt = 0;
			}
			if(this.chkDispKeyword.Checked == true){
				MainForm.iDispKeyword = 1;
			}
			else{
				MainForm.iDispKeyword = 0;
			}
			if(this.chkUpdate.Checked == true){
				MainForm.iUpdate = 1;
			}
			else{
				MainForm.iUpdate = 0;
			}
			// Takes the mode from the field, not from the radios.
			MainForm.iStartDisp		= this.iStartDisp;
			
			this.Close();
		}

		/// <summary>
		/// Edits are discarded because nothing is written to MainForm here.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Adds a value under the current user's Run key, pointing at this executable, so Windows
		/// starts it at logon. Any exception is swallowed, so the user gets no message on failure.
		/// </summary>
		private void cmdSet_Click(object sender, System.EventArgs e)
		{
			//Windowsの起動時に自動実行　設定
			try{
	            //レジストリ キー “Microsoft\Windows\CurrentVersion\Run” を.NET Frameworkで使用
				Microsoft.Win32.RegistryKey runKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run",true);

	            //レジストリに値を書き込む
				runKey.SetValue("Dorvomex_TopicPicker", System.Windows.Forms.Application.ExecutablePath);	    
				runKey.Close();
			}
			catch{}
		}

		/// <summary>
		/// DeleteValue with false does not throw when the value is absent, so pressing this twice
		/// is harmless. Other failures are swallowed.
		/// </summary>
		private void cmdReset_Click(object sender, System.EventArgs e)
		{
			//Windowsの起動時に自動実行　解除
			try{
	            //レジストリ キー“Microsoft\Windows\CurrentVersion\Run” を.NET Frameworkで使用
				Microsoft.Win32.RegistryKey runKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run",true);
	            //レジストリの値を削除する
				runKey.DeleteValue("Dorvomex_TopicPicker", false);
				runKey.Close();		
			}
			catch{}

		}

		/// <summary>
		/// Preset for tray mode: check 30 tweets, flag those of 12 characters or fewer, and show
		/// after 5 hits. It only fills the controls; nothing is stored until the change button.
		/// Volume, sound file, keyword and auto-update are left as they are.
		/// </summary>
		private void cmdCheck_Click(object sender, System.EventArgs e)
		{
			//確認モード
			txtMaxCnt.Text			= "30";
			txtChkLen.Text			= "12"; 
			txtChkCnt.Text			= "5";
			chkRemove.Checked		= false;
			chkDisp.Checked			= true;
			chkSound.Checked		= true;
			chkDispCnt.Checked		= true;
			chkDispKeyword.Checked	= true;
			chkSound2.Checked		= true;
			this.radTray.Checked	= true;
		}

		/// <summary>
		/// Preset for browser mode: same as the tray preset except 10 tweets and a hit count of 2,
		/// with the browser radio selected.
		/// </summary>
		private void cmdDisp_Click(object sender, System.EventArgs e)
		{
			//常時表示モード
			txtMaxCnt.Text			= "10";
			txtChkLen.Text			= "12"; 
			txtChkCnt.Text			= "2";
			chkRemove.Checked		= false;
			chkDisp.Checked			= true;
			chkSound.Checked		= true;
			chkDispCnt.Checked		= true;
			chkDispKeyword.Checked	= true;
			chkSound2.Checked		= true;
			radDisp.Checked			= true;
		}

		/// <summary>
		/// Each handler writes its fixed mode value whenever its radio's state changes.
		/// </summary>
		private void radTray_CheckedChanged(object sender, System.EventArgs e)
		{
			this.iStartDisp = 0;
		}

		private void radDisp_CheckedChanged(object sender, System.EventArgs e)
		{
			this.iStartDisp = 1;
		}

		/// <summary>
		/// Takes effect immediately, independent of OK or Cancel. The chosen variant overwrites
		/// css.css in the log folder under the program directory, and the message says the display
		/// picks it up on its next redraw.
		/// </summary>
		private void cmdSmall1_Click(object sender, System.EventArgs e)
		{
			// SMALL1 class ファイルコピー
			string strSrcFile = MainForm.curdir + "\\log\\css_small1.css";
			string strDstFile = MainForm.curdir + "\\log\\css.css";
			File.Copy(strSrcFile, strDstFile, true);
			MessageBox.Show("cssを変更しました。\r\n画面再描画のタイミングで色やフォントサイズが変わります");
		}

		/// <summary>
		/// Same copy as cmdSmall1_Click with the second standard-size variant.
		/// </summary>
		private void cmdSmall2_Click(object sender, System.EventArgs e)
		{
			// SMALL2 class ファイルコピー
			string strSrcFile = MainForm.curdir + "\\log\\css_small2.css";
			string strDstFile = MainForm.curdir + "\\log\\css.css";
			File.Copy(strSrcFile, strDstFile, true);
			MessageBox.Show("cssを変更しました。\r\n画面再描画のタイミングで色やフォントサイズが変わります");
		}

		/// <summary>
		/// Same copy with the large-font variant.
		/// </summary>
		private void cmdBigA1_Click(object sender, System.EventArgs e)
		{
			// BigA1 class ファイルコピー
			string strSrcFile = MainForm.curdir + "\\log\\css_biga1.css";
			string strDstFile = MainForm.curdir + "\\log\\css.css";
			File.Copy(strSrcFile, strDstFile, true);
			MessageBox.Show("cssを変更しました。\r\n画面再描画のタイミングで色やフォントサイズが変わります");
		}

		/// <summary>
		/// Same copy with the extra-large-font variant.
		/// </summary>
		private void cmdBigB1_Click(object sender, System.EventArgs e)
		{
			// BigB class ファイルコピー
			string strSrcFile = MainForm.curdir + "\\log\\css_bigb1.css";
			string strDstFile = MainForm.curdir + "\\log\\css.css";
			File.Copy(strSrcFile, strDstFile, true);
			MessageBox.Show("cssを変更しました。\r\n画面再描画のタイミングで色やフォントサイズが変わります");
		}

		/// <summary>
		/// Clears the stored access token first, then calls MainForm's authorization routine on the
		/// shared main form instance. This runs immediately and is not undone by Cancel.
		/// </summary>
		private void cmdAuth_Click(object sender, System.EventArgs e)
		{
			MainForm.strAccessToken = "";
			MainForm.mainForm.OAuthFunc(); 
		}
	}
}
