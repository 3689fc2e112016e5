/*
 * Builds a fixed feedback dialog of captioned labels, a mail address and an image, plus a link
 * label whose click opens the feedback URI through the shell.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SymeLia.Common.Units;

namespace LANLAVAN.Dlg.Help
{
	public class FrmFeedbackAdvice : FrmBase
	{
		private IContainer components = null;

		private Label label2;

		private LinkLabel linkMail;

		private Label label1;

		private Label label3;

		private Label label4;

		private PictureBox pictureBox1;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			label2 = new System.Windows.Forms.Label();
			linkMail = new System.Windows.Forms.LinkLabel();
			label1 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			pictureBox1 = new System.Windows.Forms.PictureBox();
			((global::System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
			SuspendLayout();
			label2.AutoSize = true;
			label2.Location = new global::System.Drawing.Point(11, 58);
			label2.Name = "label2";
			label2.Size = new global::System.Drawing.Size(77, 12);
			label2.TabIndex = 9;
			label2.Text = "官方邮箱地址：";
			linkMail.AutoSize = true;
			linkMail.Location = new global::System.Drawing.Point(86, 18);
			linkMail.Name = "linkMail";
			linkMail.Size = new global::System.Drawing.Size(257, 12);
			linkMail.TabIndex = 8;
			linkMail.TabStop = true;
			linkMail.Text = "http://feedback.example/help/110.html";
			linkMail.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkMail_LinkClicked);
			label1.AutoSize = true;
			label1.Location = new global::System.Drawing.Point(11, 18);
			label1.Name = "label1";
			label1.Size = new global::System.Drawing.Size(65, 12);
			label1.TabIndex = 7;
			label1.Text = "微信公众号：";
			label3.AutoSize = true;
			label3.Location = new global::System.Drawing.Point(86, 58);
			label3.Name = "label3";
			label3.Size = new global::System.Drawing.Size(185, 12);
			label3.TabIndex = 10;
			label3.Text = "feedback@mail.example";
			label4.AutoSize = true;
			label4.Location = new global::System.Drawing.Point(86, 80);
			label4.Name = "label4";
			label4.Size = new global::System.Drawing.Size(209, 12);
			label4.TabIndex = 10;
			label4.Text = "（发送邮件，带上软件、Excel和操作系统版本）";
			pictureBox1.Image = LANLAVAN.Properties.Resources.TGmi5tEXrp();
			pictureBox1.Location = new global::System.Drawing.Point(40, 104);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new global::System.Drawing.Size(272, 238);
			pictureBox1.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			pictureBox1.TabIndex = 11;
			pictureBox1.TabStop = false;
			AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 12f);
			AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new global::System.Drawing.Size(355, 354);
			Controls.Add(pictureBox1);
			Controls.Add(label4);
			Controls.Add(label3);
			Controls.Add(label2);
			Controls.Add(linkMail);
			Controls.Add(label1);
			Name = "FrmFeedbackAdvice";
			Text = "反馈建议";
			Load += new global::System.EventHandler(FrmFeedbackAdvice_Load);
			((global::System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		public FrmFeedbackAdvice()
		{
			InitializeComponent();
		}

		private void linkMail_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			NativeMethods.ShellExecute(IntPtr.Zero, null, UriString.FeedbackAdvice, "", "", NativeMethods.ShowCommands.SW_SHOWNORMAL);
		}

		private void FrmFeedbackAdvice_Load( object sender, EventArgs e )
		{
			// Replaces the designer link text at load, so the shown text is the same URI the click
			// handler opens.
			linkMail.Text = UriString.FeedbackAdvice;
		}
	}
}
