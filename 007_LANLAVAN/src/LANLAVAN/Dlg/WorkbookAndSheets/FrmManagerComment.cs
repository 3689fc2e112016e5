/*
 * A Windows Forms dialog that drives the Excel instance in g_xlApp (inherited from FrmBase)
 * through its comment tools. Four mode radio buttons choose which container is visible: the
 * display options, the delete panel, the export panel or the manage panel. The display options set
 * Excel's application-wide comment indicator mode. The export button copies every comment of the
 * active workbook into a new workbook and saves it to a chosen path, optionally deleting the
 * comments. The delete and manage buttons work on the active worksheet only. Every loop over
 * comments goes through CommentsOf, which copies the live collection first so that comments can be
 * deleted or edited while iterating.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmManagerComment : FrmBase
    {
        #region "成员变量"
        /// <summary>
        /// Static logger for the declaring type, found through reflection.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region "变量"
        /// <summary>
        /// Names of the four form-level containers that chgPanelFocus hides before showing one.
        /// Each entry must match a Name set in InitializeComponent, or Controls[name] returns null
        /// and setting Visible throws.
        /// </summary>
        private static string[] arrPanel = { "panel_show", "panel_tool_ExportComment", "panel_tool_DeleComment", "panel_tool_ManageComment" };
        /// <summary>
        /// Worksheet list, created empty in the constructor before the controls are built.
        /// </summary>
        private List<Microsoft.Office.Interop.Excel._Worksheet> _delList;
        #endregion

        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose (disposing true), not from the
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each CheckedChanged handler is attached after that control's initial Checked value is
        /// set, so the starting selections raise no events. The three tool panels start outside the
        /// 454x337 client area; Load moves them onto panel_show's position.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            panel_tool_ManageComment = new GroupBox();
            label10 = new Label();
            textBox7 = new TextBox();
            checkBox_manage_protectstru = new CheckBox();
            radioButton43 = new RadioButton();
            radioButton42 = new RadioButton();
            label9 = new Label();
            button18 = new Button();
            panel_tool_ExportComment = new GroupBox();
            checkBox_export_delcomment = new CheckBox();
            label5 = new Label();
            button15 = new Button();
            label3 = new Label();
            label2 = new Label();
            panel_tool_DeleComment = new GroupBox();
            label8 = new Label();
            button16 = new Button();
            textBox4 = new TextBox();
            textBox3 = new TextBox();
            label6 = new Label();
            label4 = new Label();
            button11 = new Button();
            panel_tool_Display = new GroupBox();
            checkBox_Isdel_Comment = new CheckBox();
            radioButton_notshow = new RadioButton();
            radioButton_showredpoint = new RadioButton();
            panel_tool_ShowComment = new GroupBox();
            radioButton12 = new RadioButton();
            radioButton11 = new RadioButton();
            radioButton10 = new RadioButton();
            radioButton9 = new RadioButton();
            label1 = new Label();
            panel_show = new Panel();
            groupBox10 = new GroupBox();
            button22 = new Button();
            radioButton51 = new RadioButton();
            radioButton_showallcomment = new RadioButton();
            groupBox11 = new GroupBox();
            radioButton_nodisplay_comment = new RadioButton();
            radioButton_Display_comment = new RadioButton();
            radioButton58 = new RadioButton();
            panel_tool_ManageComment.SuspendLayout();
            panel_tool_ExportComment.SuspendLayout();
            panel_tool_DeleComment.SuspendLayout();
            panel_tool_Display.SuspendLayout();
            panel_tool_ShowComment.SuspendLayout();
            panel_show.SuspendLayout();
            groupBox10.SuspendLayout();
            groupBox11.SuspendLayout();
            SuspendLayout();
            //
            //panel_tool_ManageComment
            //
            panel_tool_ManageComment.Controls.Add(label10);
            panel_tool_ManageComment.Controls.Add(textBox7);
            panel_tool_ManageComment.Controls.Add(checkBox_manage_protectstru);
            panel_tool_ManageComment.Controls.Add(radioButton43);
            panel_tool_ManageComment.Controls.Add(radioButton42);
            panel_tool_ManageComment.Controls.Add(label9);
            panel_tool_ManageComment.Controls.Add(button18);
            panel_tool_ManageComment.Location = new System.Drawing.Point(457, 189);
            panel_tool_ManageComment.Name = "panel_tool_ManageComment";
            panel_tool_ManageComment.Size = new System.Drawing.Size(422, 142);
            panel_tool_ManageComment.TabIndex = 8;
            panel_tool_ManageComment.TabStop = false;
            panel_tool_ManageComment.Text = "管理";
            //
            //label10
            //
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(205, 29);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(59, 12);
            label10.TabIndex = 13;
            label10.Text = "姓       名";
            //
            //textBox7
            //
            textBox7.Location = new System.Drawing.Point(270, 25);
            textBox7.Name = "textBox7";
            textBox7.Size = new System.Drawing.Size(100, 21);
            textBox7.TabIndex = 11;
            //
            //checkBox_manage_protectstru
            //
            checkBox_manage_protectstru.AutoSize = true;
            checkBox_manage_protectstru.Checked = true;
            checkBox_manage_protectstru.CheckState = CheckState.Checked;
            checkBox_manage_protectstru.Enabled = false;
            checkBox_manage_protectstru.Location = new System.Drawing.Point(40, 39);
            checkBox_manage_protectstru.Name = "checkBox_manage_protectstru";
            checkBox_manage_protectstru.Size = new System.Drawing.Size(126, 16);
            checkBox_manage_protectstru.TabIndex = 10;
            checkBox_manage_protectstru.Text = "自动解除保护批注";
            checkBox_manage_protectstru.UseVisualStyleBackColor = true;
            //
            //radioButton43
            //
            radioButton43.AutoSize = true;
            radioButton43.Checked = true;
            radioButton43.Location = new System.Drawing.Point(23, 78);
            radioButton43.Name = "radioButton43";
            radioButton43.Size = new System.Drawing.Size(149, 16);
            radioButton43.TabIndex = 12;
            radioButton43.TabStop = true;
            radioButton43.Text = "取消: 仅删除新建者名称";
            radioButton43.UseVisualStyleBackColor = true;
            radioButton43.CheckedChanged += new EventHandler(radioButton43_CheckedChanged);
            //
            //radioButton42
            //
            radioButton42.AutoSize = true;
            radioButton42.Location = new System.Drawing.Point(23, 20);
            radioButton42.Name = "radioButton42";
            radioButton42.Size = new System.Drawing.Size(149, 16);
            radioButton42.TabIndex = 9;
            radioButton42.Text = "设置: 添加新建者名称";
            radioButton42.UseVisualStyleBackColor = true;
            radioButton42.CheckedChanged += new EventHandler(radioButton42_CheckedChanged);
            //
            //label9
            //
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(21, 108);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(185, 12);
            label9.TabIndex = 3;
            label9.Text = "名称将显示为新建者的注释名前缀符";
            //
            //button18
            //
            button18.Location = new System.Drawing.Point(265, 103);
            button18.Name = "button18";
            button18.Size = new System.Drawing.Size(86, 23);
            button18.TabIndex = 13;
            button18.Text = "执行";
            button18.UseVisualStyleBackColor = true;
            button18.Click += new EventHandler(button18_Click);
            //
            //panel_tool_ExportComment
            //
            panel_tool_ExportComment.Controls.Add(checkBox_export_delcomment);
            panel_tool_ExportComment.Controls.Add(label5);
            panel_tool_ExportComment.Controls.Add(button15);
            panel_tool_ExportComment.Controls.Add(label2);
            panel_tool_ExportComment.Controls.Add(label3);
            panel_tool_ExportComment.Location = new System.Drawing.Point(457, 23);
            panel_tool_ExportComment.Name = "panel_tool_ExportComment";
            panel_tool_ExportComment.Size = new System.Drawing.Size(422, 142);
            panel_tool_ExportComment.TabIndex = 8;
            panel_tool_ExportComment.TabStop = false;
            panel_tool_ExportComment.Text = "导入/导出";
            //
            //checkBox_export_delcomment
            //
            checkBox_export_delcomment.AutoSize = true;
            checkBox_export_delcomment.Checked = true;
            checkBox_export_delcomment.CheckState = CheckState.Checked;
            checkBox_export_delcomment.Location = new System.Drawing.Point(211, 54);
            checkBox_export_delcomment.Name = "checkBox_export_delcomment";
            checkBox_export_delcomment.Size = new System.Drawing.Size(102, 16);
            checkBox_export_delcomment.TabIndex = 9;
            checkBox_export_delcomment.Text = "并清除旧的批注";
            checkBox_export_delcomment.UseVisualStyleBackColor = true;
            //
            //label5
            //
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(21, 108);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(185, 12);
            label5.TabIndex = 3;
            label5.Text = "名称将显示为新建者的注释名前缀符";
            //
            //button15
            //
            button15.Location = new System.Drawing.Point(227, 103);
            button15.Name = "button15";
            button15.Size = new System.Drawing.Size(86, 23);
            button15.TabIndex = 10;
            button15.Text = "选择文件...";
            button15.UseVisualStyleBackColor = true;
            button15.Click += new EventHandler(button15_Click);
            //
            //label2
            //
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(21, 61);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(161, 24);
            label2.TabIndex = 10;
            label2.Text = "选择要进行导出操作的工作簿";
            //
            //label3
            //
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(21, 17);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(281, 24);
            label3.TabIndex = 0;
            label3.Text = "选择要进行导出操作的工作簿保存路径并自定义导出文件名称.";
            //
            //panel_tool_DeleComment
            //
            panel_tool_DeleComment.Controls.Add(label8);
            panel_tool_DeleComment.Controls.Add(button16);
            panel_tool_DeleComment.Controls.Add(textBox4);
            panel_tool_DeleComment.Controls.Add(textBox3);
            panel_tool_DeleComment.Controls.Add(label6);
            panel_tool_DeleComment.Controls.Add(label4);
            panel_tool_DeleComment.Location = new System.Drawing.Point(17, 337);
            panel_tool_DeleComment.Name = "panel_tool_DeleComment";
            panel_tool_DeleComment.Size = new System.Drawing.Size(422, 142);
            panel_tool_DeleComment.TabIndex = 8;
            panel_tool_DeleComment.TabStop = false;
            panel_tool_DeleComment.Text = "删除";
            //
            //label8
            //
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(16, 114);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(185, 12);
            label8.TabIndex = 3;
            label8.Text = "名称将显示为新建者的注释名前缀符";
            //
            //button16
            //
            button16.Location = new System.Drawing.Point(318, 109);
            button16.Name = "button16";
            button16.Size = new System.Drawing.Size(75, 23);
            button16.TabIndex = 11;
            button16.Text = "执行";
            button16.UseVisualStyleBackColor = true;
            button16.Click += new EventHandler(button16_Click);
            //
            //textBox4
            //
            textBox4.Location = new System.Drawing.Point(76, 70);
            textBox4.Name = "textBox4";
            textBox4.Size = new System.Drawing.Size(331, 21);
            textBox4.TabIndex = 10;
            //
            //textBox3
            //
            textBox3.Location = new System.Drawing.Point(76, 25);
            textBox3.Name = "textBox3";
            textBox3.Size = new System.Drawing.Size(331, 21);
            textBox3.TabIndex = 9;
            //
            //label6
            //
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(21, 74);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(47, 12);
            label6.TabIndex = 0;
            label6.Text = "文件名";
            //
            //label4
            //
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(21, 29);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(47, 12);
            label4.TabIndex = 0;
            label4.Text = "文件名";
            //
            //button11
            //
            button11.Location = new System.Drawing.Point(349, 312);
            button11.Name = "button11";
            button11.Size = new System.Drawing.Size(75, 23);
            button11.TabIndex = 17;
            button11.Text = "关闭";
            button11.UseVisualStyleBackColor = true;
            button11.Click += new EventHandler(button11_Click);
            //
            //panel_tool_Display
            //
            panel_tool_Display.Controls.Add(checkBox_Isdel_Comment);
            panel_tool_Display.Controls.Add(radioButton_showredpoint);
            panel_tool_Display.Controls.Add(radioButton_notshow);
            panel_tool_Display.Location = new System.Drawing.Point(168, 16);
            panel_tool_Display.Name = "panel_tool_Display";
            panel_tool_Display.Size = new System.Drawing.Size(271, 127);
            panel_tool_Display.TabIndex = 5;
            panel_tool_Display.TabStop = false;
            panel_tool_Display.Text = "批注显示";
            //
            //checkBox_Isdel_Comment
            //
            checkBox_Isdel_Comment.AutoSize = true;
            checkBox_Isdel_Comment.Checked = true;
            checkBox_Isdel_Comment.CheckState = CheckState.Checked;
            checkBox_Isdel_Comment.Enabled = false;
            checkBox_Isdel_Comment.Location = new System.Drawing.Point(43, 86);
            checkBox_Isdel_Comment.Name = "checkBox_Isdel_Comment";
            checkBox_Isdel_Comment.Size = new System.Drawing.Size(126, 16);
            checkBox_Isdel_Comment.TabIndex = 7;
            checkBox_Isdel_Comment.Text = "批注始终自动隐藏";
            checkBox_Isdel_Comment.UseVisualStyleBackColor = true;
            //
            //radioButton_showredpoint
            //
            radioButton_showredpoint.AutoSize = true;
            radioButton_showredpoint.Location = new System.Drawing.Point(23, 60);
            radioButton_showredpoint.Name = "radioButton_showredpoint";
            radioButton_showredpoint.Size = new System.Drawing.Size(233, 16);
            radioButton_showredpoint.TabIndex = 6;
            radioButton_showredpoint.Text = "批注显示为红色批注指示符,移动上方显示";
            radioButton_showredpoint.UseVisualStyleBackColor = true;
            radioButton_showredpoint.CheckedChanged += new EventHandler(radioButton_showredpoint_CheckedChanged);
            //
            //radioButton_notshow
            //
            radioButton_notshow.AutoSize = true;
            radioButton_notshow.Checked = true;
            radioButton_notshow.Location = new System.Drawing.Point(24, 26);
            radioButton_notshow.Name = "radioButton_notshow";
            radioButton_notshow.Size = new System.Drawing.Size(101, 16);
            radioButton_notshow.TabIndex = 5;
            radioButton_notshow.TabStop = true;
            radioButton_notshow.Text = "批注始终隐藏";
            radioButton_notshow.UseVisualStyleBackColor = true;
            radioButton_notshow.CheckedChanged += new EventHandler(radioButton_notshow_CheckedChanged);
            //
            //panel_tool_ShowComment
            //
            panel_tool_ShowComment.Controls.Add(radioButton12);
            panel_tool_ShowComment.Controls.Add(radioButton11);
            panel_tool_ShowComment.Controls.Add(radioButton10);
            panel_tool_ShowComment.Controls.Add(radioButton9);
            panel_tool_ShowComment.Location = new System.Drawing.Point(17, 16);
            panel_tool_ShowComment.Name = "panel_tool_ShowComment";
            panel_tool_ShowComment.Size = new System.Drawing.Size(133, 127);
            panel_tool_ShowComment.TabIndex = 0;
            panel_tool_ShowComment.TabStop = false;
            panel_tool_ShowComment.Text = "批注显示";
            //
            //radioButton12
            //
            radioButton12.AutoSize = true;
            radioButton12.Location = new System.Drawing.Point(18, 98);
            radioButton12.Name = "radioButton12";
            radioButton12.Size = new System.Drawing.Size(77, 16);
            radioButton12.TabIndex = 4;
            radioButton12.TabStop = true;
            radioButton12.Text = "姓       名";
            radioButton12.UseVisualStyleBackColor = true;
            radioButton12.CheckedChanged += new EventHandler(radioButton12_CheckedChanged);
            //
            //radioButton11
            //
            radioButton11.AutoSize = true;
            radioButton11.Location = new System.Drawing.Point(18, 72);
            radioButton11.Name = "radioButton11";
            radioButton11.Size = new System.Drawing.Size(65, 16);
            radioButton11.TabIndex = 3;
            radioButton11.TabStop = true;
            radioButton11.Text = "鼠标选中";
            radioButton11.UseVisualStyleBackColor = true;
            radioButton11.CheckedChanged += new EventHandler(radioButton11_CheckedChanged);
            //
            //radioButton10
            //
            radioButton10.AutoSize = true;
            radioButton10.Location = new System.Drawing.Point(18, 46);
            radioButton10.Name = "radioButton10";
            radioButton10.Size = new System.Drawing.Size(65, 16);
            radioButton10.TabIndex = 2;
            radioButton10.TabStop = true;
            radioButton10.Text = "文件名";
            radioButton10.UseVisualStyleBackColor = true;
            radioButton10.CheckedChanged += new EventHandler(radioButton10_CheckedChanged);
            //
            //radioButton9
            //
            radioButton9.AutoSize = true;
            radioButton9.Checked = true;
            radioButton9.Location = new System.Drawing.Point(18, 20);
            radioButton9.Name = "radioButton9";
            radioButton9.Size = new System.Drawing.Size(95, 16);
            radioButton9.TabIndex = 1;
            radioButton9.TabStop = true;
            radioButton9.Text = "自动显示隐藏";
            radioButton9.UseVisualStyleBackColor = true;
            radioButton9.CheckedChanged += new EventHandler(radioButton9_CheckedChanged);
            //
            //label1
            //
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(15, 317);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(0, 12);
            label1.TabIndex = 18;
            //
            //panel_show
            //
            panel_show.Controls.Add(groupBox10);
            panel_show.Controls.Add(groupBox11);
            panel_show.Location = new System.Drawing.Point(17, 155);
            panel_show.Name = "panel_show";
            panel_show.Size = new System.Drawing.Size(422, 151);
            panel_show.TabIndex = 19;
            //
            //groupBox10
            //
            groupBox10.Controls.Add(button22);
            groupBox10.Controls.Add(radioButton_showallcomment);
            groupBox10.Controls.Add(radioButton51);
            groupBox10.Location = new System.Drawing.Point(205, 5);
            groupBox10.Name = "groupBox10";
            groupBox10.Size = new System.Drawing.Size(214, 140);
            groupBox10.TabIndex = 14;
            groupBox10.TabStop = false;
            groupBox10.Text = "显示  批注";
            //
            //button22
            //
            button22.Location = new System.Drawing.Point(46, 85);
            button22.Name = "button22";
            button22.Size = new System.Drawing.Size(107, 23);
            button22.TabIndex = 15;
            button22.Text = "执行";
            button22.UseVisualStyleBackColor = true;
            button22.Click += new EventHandler(button22_Click);
            //
            //radioButton_showallcomment
            //
            radioButton_showallcomment.AutoSize = true;
            radioButton_showallcomment.Checked = true;
            radioButton_showallcomment.Location = new System.Drawing.Point(29, 25);
            radioButton_showallcomment.Name = "radioButton_showallcomment";
            radioButton_showallcomment.Size = new System.Drawing.Size(101, 16);
            radioButton_showallcomment.TabIndex = 13;
            radioButton_showallcomment.TabStop = true;
            radioButton_showallcomment.Text = "显示所有批注";
            radioButton_showallcomment.UseVisualStyleBackColor = true;
            //
            //radioButton51
            //
            radioButton51.AutoSize = true;
            radioButton51.Location = new System.Drawing.Point(29, 55);
            radioButton51.Name = "radioButton51";
            radioButton51.Size = new System.Drawing.Size(101, 16);
            radioButton51.TabIndex = 14;
            radioButton51.TabStop = true;
            radioButton51.Text = "显示当前批注";
            radioButton51.UseVisualStyleBackColor = true;
            //
            //groupBox11
            //
            groupBox11.Controls.Add(radioButton_nodisplay_comment);
            groupBox11.Controls.Add(radioButton_Display_comment);
            groupBox11.Controls.Add(radioButton58);
            groupBox11.Location = new System.Drawing.Point(6, 5);
            groupBox11.Name = "groupBox11";
            groupBox11.Size = new System.Drawing.Size(176, 140);
            groupBox11.TabIndex = 13;
            groupBox11.TabStop = false;
            groupBox11.Text = "查找批注";
            //
            //radioButton_nodisplay_comment
            //
            radioButton_nodisplay_comment.AutoSize = true;
            radioButton_nodisplay_comment.Location = new System.Drawing.Point(18, 103);
            radioButton_nodisplay_comment.Name = "radioButton_nodisplay_comment";
            radioButton_nodisplay_comment.Size = new System.Drawing.Size(137, 16);
            radioButton_nodisplay_comment.TabIndex = 11;
            radioButton_nodisplay_comment.TabStop = true;
            radioButton_nodisplay_comment.Text = "显示查找到的批注";
            radioButton_nodisplay_comment.UseVisualStyleBackColor = true;
            radioButton_nodisplay_comment.CheckedChanged += new EventHandler(radioButton_nodisplay_comment_CheckedChanged);
            //
            //radioButton_Display_comment
            //
            radioButton_Display_comment.AutoSize = true;
            radioButton_Display_comment.Location = new System.Drawing.Point(18, 64);
            radioButton_Display_comment.Name = "radioButton_Display_comment";
            radioButton_Display_comment.Size = new System.Drawing.Size(113, 16);
            radioButton_Display_comment.TabIndex = 10;
            radioButton_Display_comment.TabStop = true;
            radioButton_Display_comment.Text = "不显示查找批注";
            radioButton_Display_comment.UseVisualStyleBackColor = true;
            radioButton_Display_comment.CheckedChanged += new EventHandler(radioButton_Display_comment_CheckedChanged);
            //
            //radioButton58
            //
            radioButton58.AutoSize = true;
            radioButton58.Location = new System.Drawing.Point(18, 25);
            radioButton58.Name = "radioButton58";
            radioButton58.Size = new System.Drawing.Size(77, 16);
            radioButton58.TabIndex = 9;
            radioButton58.TabStop = true;
            radioButton58.Text = "按数值顺序";
            radioButton58.UseVisualStyleBackColor = true;
            radioButton58.CheckedChanged += new EventHandler(radioButton58_CheckedChanged);
            //
            //FrmManagerComment
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(454, 337);
            Controls.Add(panel_show);
            Controls.Add(label1);
            Controls.Add(panel_tool_ManageComment);
            Controls.Add(panel_tool_ExportComment);
            Controls.Add(panel_tool_DeleComment);
            Controls.Add(button11);
            Controls.Add(panel_tool_Display);
            Controls.Add(panel_tool_ShowComment);
            Name = "FrmManagerComment";
            Text = "批注工具";
            Load += new EventHandler(FrmManagerComment_Load);
            panel_tool_ManageComment.ResumeLayout(false);
            panel_tool_ManageComment.PerformLayout();
            panel_tool_ExportComment.ResumeLayout(false);
            panel_tool_ExportComment.PerformLayout();
            panel_tool_DeleComment.ResumeLayout(false);
            panel_tool_DeleComment.PerformLayout();
            panel_tool_Display.ResumeLayout(false);
            panel_tool_Display.PerformLayout();
            panel_tool_ShowComment.ResumeLayout(false);
            panel_tool_ShowComment.PerformLayout();
            panel_show.ResumeLayout(false);
            groupBox10.ResumeLayout(false);
            groupBox10.PerformLayout();
            groupBox11.ResumeLayout(false);
            groupBox11.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Designer-created controls. The three panel_tool GroupBoxes and panel_show are also
        /// looked up by name through arrPanel, so renaming one means editing that array too.
        /// </summary>
        private GroupBox panel_tool_ManageComment;
        private Label label10;
        private TextBox textBox7;
        private CheckBox checkBox_manage_protectstru;
        private RadioButton radioButton43;
        private RadioButton radioButton42;
        private Label label9;
        private Button button18;
        private GroupBox panel_tool_ExportComment;
        private CheckBox checkBox_export_delcomment;
        private CheckBox checkBox_Isdel_Comment;
        private Button button15;
        private Label label3;
        private Label label2;
        private Label label5;
        private GroupBox panel_tool_DeleComment;
        private Label label8;
        private Button button16;
        private TextBox textBox4;
        private TextBox textBox3;
        private Label label6;
        private Label label4;
        private Button button11;
        private GroupBox panel_tool_Display;
        private RadioButton radioButton_notshow;
        private RadioButton radioButton_showredpoint;
        private GroupBox panel_tool_ShowComment;
        private RadioButton radioButton12;
        private RadioButton radioButton11;
        private RadioButton radioButton10;
        private RadioButton radioButton9;
        private Label label1;
        private GroupBox groupBox10;
        private Button button22;
        private RadioButton radioButton51;
        private GroupBox groupBox11;
        private RadioButton radioButton_nodisplay_comment;
        private RadioButton radioButton_Display_comment;
        private RadioButton radioButton58;
        private Panel panel_show;
        private RadioButton radioButton_showallcomment;

        /// <summary>
        /// The list is created before InitializeComponent, so it exists before any control event
        /// can run.
        /// </summary>
        public FrmManagerComment() : base()
        {
            _delList = new List<Microsoft.Office.Interop.Excel._Worksheet>();

            InitializeComponent();
        }



        #region "处理批注显示方式为红色批注指示符,移动上方显示"
        //<summary>
        //处理批注显示方式为红色批注指示符 移动上方显示
        //</summary>
        private void radioButton_showredpoint_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when a button gains its check and when it loses it. The
            // Checked test makes only the newly selected button act.
            if (radioButton_showredpoint.Checked)
            {
                checkBox_Isdel_Comment.Enabled = true;
            }
        }
        #endregion

        #region "处理批注始终隐藏"
        //<summary>
        //处理批注始终隐藏
        //</summary>
        private void radioButton_notshow_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecks and disables the hide-always option; it stays checked but cannot be
            // changed.
            if (radioButton_notshow.Checked)
            {
                checkBox_Isdel_Comment.Enabled = false;
            }
        }

        #endregion

        #region "窗口加载事件处理程序"
        //<summary>
        //窗口加载事件处理程序
        //</summary>
        private void FrmManagerComment_Load(object sender, EventArgs e)
        {
            //设置面板起始点
            this.resetPanelVisible(true, true, false, false, false);
            // Stacks all three tool panels exactly over panel_show, so which tool appears depends
            // only on visibility.
            panel_tool_DeleComment.Top = panel_show.Top;
            panel_tool_DeleComment.Left = panel_show.Left;
            panel_tool_ExportComment.Top = panel_show.Top;
            panel_tool_ExportComment.Left = panel_show.Left;
            panel_tool_ManageComment.Top = panel_show.Top;
            panel_tool_ManageComment.Left = panel_show.Left;
            // Requires an active workbook. If the workbook structure is protected, the "show all"
            // option is disabled and the current-cell mode is forced instead.
            if (this.g_xlApp.ActiveWorkbook.ProtectStructure)
            {
                radioButton_showallcomment.Enabled = false;
                radioButton51.Checked = true;
            }
            else
            {
                radioButton_showallcomment.Enabled = true;
                radioButton_showallcomment.Checked = true;

            }
            // Excel's user name prefills the name box, which button18 turns into the comment
            // prefix.
            this.textBox7.Text = this.g_xlApp.UserName;
        }
        #endregion

        #region "重置组件可见属性"
        //<summary>
        //重置组件可见属性
        //</summary>
        private void resetPanelVisible(
           bool showcomment,
           bool displaycomment,
           bool delecomment,
           bool exportcomment,
           bool managecomment)
        {
            // The flags map in order to the find group, the show group, and the delete, export and
            // manage panels.
            this.groupBox11.Visible = showcomment;
            this.groupBox10.Visible = displaycomment;
            this.panel_tool_DeleComment.Visible = delecomment;
            this.panel_tool_ExportComment.Visible = exportcomment;
            this.panel_tool_ManageComment.Visible = managecomment;
        }
        #endregion

        #region "批注显示"
        //<summary>
        //选中批注显示
        //</summary>
        private void radioButton9_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton9.Checked)
            {
                this.resetPanelVisible(true, true, false, false, false);
                // chgPanelFocus then hides the other three containers listed in arrPanel.
                this.chgPanelFocus("panel_show");
            }
        }

        //<summary>
        //切换到删除面板
        //</summary>
        private void radioButton10_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton10.Checked)
            {
                this.resetPanelVisible(false, false, true, false, false);
                this.chgPanelFocus("panel_tool_DeleComment");
            }

        }

        //<summary>
        //切换到导入/导出面板
        //</summary>
        private void radioButton11_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton11.Checked)
            {
                // groupBox10 sits inside panel_show, which chgPanelFocus hides next, so only the
                // export panel is actually seen.
                this.resetPanelVisible(false, true, false, true, false);
                this.chgPanelFocus("panel_tool_ExportComment");
            }
        }

        //<summary>
        //切换到管理面板
        //</summary>
        private void radioButton12_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton12.Checked)
            {
                this.resetPanelVisible(false, false, false, false, true);
                this.chgPanelFocus("panel_tool_ManageComment");
            }
        }
        #endregion

        #region "处理批注窗体显示交替"
        //<summary>
        //处理批注窗体显示交替
        //</summary>
        private void chgPanelFocus(string nodisplay)
        {
            // Hides every container in arrPanel, then shows the one named. The name must be a
            // direct child of the form.
            string controlName;
            foreach (string item in arrPanel)
            {
                controlName = item;
                this.Controls[controlName].Visible = false;
            }
            this.Controls[nodisplay].Visible = true;
        }
        #endregion

        #region "设置: 添加新建者名称"
        //<summary>
        //设置: 添加新建者名称
        //</summary>
        private void radioButton42_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton42.Checked)
            {
                this.checkBox_manage_protectstru.Enabled = true;
            }
        }
        #endregion

        #region "取消: 仅删除新建者名称"
        //<summary>
        //取消: 仅删除新建者名称
        //</summary>
        private void radioButton43_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton43.Checked)
            {
                this.checkBox_manage_protectstru.Enabled = false;
            }
        }
        #endregion

        #region "关闭按钮事件"
        //<summary>
        //关闭按钮事件处理程序
        //</summary>
        private void button11_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region "设置批注可见性"
        //<summary>
        //设置批注可见性
        //</summary>
        private void SetVisiablity(Microsoft.Office.Interop.Excel.XlCommentDisplayMode xl)
        {
            // DisplayCommentIndicator is an Application property, so the mode applies to every
            // workbook in this Excel instance. Turning ScreenUpdating back on redraws the sheet
            // with the new mode.
            this.g_xlApp.DisplayCommentIndicator = xl;
            this.g_xlApp.ScreenUpdating = true;
        }
        #endregion

        #region "始终显示批注"
        //<summary>
        //始终显示批注
        //</summary>
        private void radioButton_nodisplay_comment_CheckedChanged(object sender, EventArgs e)
        {
            // There is no Checked test here, so this also runs when the button loses its check.
            this.SetVisiablity(Microsoft.Office.Interop.Excel.XlCommentDisplayMode.xlCommentAndIndicator);
        }
        #endregion

        #region "仅显示红色批注指示符"
        //<summary>
        //仅显示红色批注指示符
        //</summary>
        private void radioButton_Display_comment_CheckedChanged(object sender, EventArgs e)
        {
            // Red indicator only; the comment appears on hover.
            this.SetVisiablity(Microsoft.Office.Interop.Excel.XlCommentDisplayMode.xlCommentIndicatorOnly);
        }
        #endregion

        #region "始终不显示批注"
        //<summary>
        //始终不显示批注
        //</summary>
        private void radioButton58_CheckedChanged(object sender, EventArgs e)
        {
            // Neither indicators nor comments are shown.
            this.SetVisiablity(Microsoft.Office.Interop.Excel.XlCommentDisplayMode.xlNoIndicator);
        }
        #endregion

        #region "显示批注"
        //<summary>
        //显示所有批注（批注和标识符一直显示），或只显示活动单元格的批注
        //</summary>
        private void button22_Click(object sender, EventArgs e)
        {
            // "Show all" switches the whole application to comment-and-indicator mode and stops
            // there.
            if (radioButton_showallcomment.Checked)
            {
                this.SetVisiablity(Excel.XlCommentDisplayMode.xlCommentAndIndicator);
                return;
            }
            // ActiveCell.Comment is null when the cell has no comment; then nothing changes.
            dynamic comment = ((dynamic)this.g_xlApp.ActiveCell).Comment;
            if (comment != null)
            {
                comment.Visible = true;
            }
        }
        #endregion

        #region "导出批注"
        //<summary>
        //导出：活动工作簿各工作表的批注（工作表、单元格、批注内容）列入新工作簿并保存到所选文件；
        //勾选“并清除旧的批注”时导出后删除这些批注
        //</summary>
        private void button15_Click(object sender, EventArgs e)
        {
            // Show returns -1 only when the action button is pressed; cancelling returns any other
            // value and exits before anything is created.
            Microsoft.Office.Core.FileDialog dialog = this.g_xlApp.FileDialog[Microsoft.Office.Core.MsoFileDialogType.msoFileDialogSaveAs];
            dialog.Title = label3.Text;
            if (dialog.Show() != -1)
            {
                return;
            }
            // SelectedItems is 1-based.
            string path = dialog.SelectedItems.Item(1);
            Excel.Workbook source = this.g_xlApp.ActiveWorkbook;
            // Adding a workbook makes it active, so the source workbook is captured first and
            // reactivated at the end.
            Excel.Workbook target = this.g_xlApp.Workbooks.Add();
            Excel._Worksheet list = target.ActiveSheet;
            list.Cells[1, 1].Value2 = "工作表";
            list.Cells[1, 2].Value2 = "单元格";
            list.Cells[1, 3].Value2 = "批注";
            // Row 1 holds the headers, and row is incremented before each write. For example,
            // sheets with 2 and 1 comments fill rows 2, 3 and 4.
            int row = 1;
            foreach (object item in source.Worksheets)
            {
                // The `as` cast skips any item that is not a worksheet.
                Excel._Worksheet sheet = item as Excel._Worksheet;
                if (sheet == null)
                {
                    continue;
                }
                foreach (Excel.Comment comment in CommentsOf(sheet))
                {
                    // A comment's Parent is the cell it is attached to.
                    Excel.Range cell = ((dynamic)comment).Parent;
                    row++;
                    list.Cells[row, 1].Value2 = sheet.Name;
                    // Both flags false give a relative address, "B3" rather than "$B$3".
                    list.Cells[row, 2].Value2 = cell.get_Address(false, false);
                    list.Cells[row, 3].Value2 = comment.Text();
                    if (checkBox_export_delcomment.Checked)
                    {
                        // Deleting inside the loop works because CommentsOf returned a separate
                        // list, not the live Comments collection.
                        comment.Delete();
                    }
                }
            }
            target.SaveAs(path);
            // The workbook was just saved, so closing with false discards nothing.
            target.Close(false);
            source.Activate();
        }
        #endregion

        #region "删除批注"
        //<summary>
        //删除活动工作表的所有批注
        //</summary>
        private void button16_Click(object sender, EventArgs e)
        {
            // When the active sheet is not a worksheet (for example a chart), the cast yields null
            // and nothing is deleted.
            Excel._Worksheet sheet = this.g_xlApp.ActiveSheet as Excel._Worksheet;
            if (sheet == null)
            {
                return;
            }
            foreach (Excel.Comment comment in CommentsOf(sheet))
            {
                comment.Delete();
            }
        }
        #endregion

        #region "管理批注"
        //<summary>
        //设置：在活动工作表各批注前加上“姓名:”（已有的不重复加）；取消：删去批注开头的“姓名:”。
        //工作表受保护时，设置且勾选“自动解除保护批注”才先解除保护（无密码），否则不处理
        //</summary>
        private void button18_Click(object sender, EventArgs e)
        {
            Excel._Worksheet sheet = this.g_xlApp.ActiveSheet as Excel._Worksheet;
            // The prefix is the trimmed name plus a colon, e.g. " Li " gives "Li:". A length of 1
            // means the name was blank, so the method returns.
            string prefix = textBox7.Text.Trim() + ":";
            if (sheet == null || prefix.Length == 1)
            {
                return;
            }
            // On a protected sheet, only set mode with the auto-unprotect box checked continues,
            // and it unprotects without a password. Cancel mode on a protected sheet does nothing.
            if (sheet.ProtectContents)
            {
                if (!(radioButton42.Checked && checkBox_manage_protectstru.Checked))
                {
                    return;
                }
                ((dynamic)sheet).Unprotect();
            }
            foreach (Excel.Comment comment in CommentsOf(sheet))
            {
                string text = comment.Text();
                if (radioButton42.Checked)
                {
                    // Skipping comments that already start with the prefix keeps repeated runs
                    // from stacking it. For example, "ok" becomes "Li:\nok" once.
                    if (!text.StartsWith(prefix))
                    {
                        comment.Text(prefix + "\n" + text);
                    }
                }
                else if (text.StartsWith(prefix))
                {
                    // Removes the prefix and any leading newlines. For example, "Li:\nok" becomes
                    // "ok". Comments whose text lacks the prefix are left unchanged.
                    comment.Text(text.Substring(prefix.Length).TrimStart('\n'));
                }
            }
        }
        #endregion

        //<summary>
        //工作表的批注（先取出，删除时不影响遍历）
        //</summary>
        private static List<Excel.Comment> CommentsOf(Excel._Worksheet sheet)
        {
            // Copies the sheet's comments into a new list, so callers can delete or rewrite
            // comments while iterating without changing what they iterate over.
            List<Excel.Comment> comments = new List<Excel.Comment>();
            foreach (Excel.Comment comment in sheet.Comments)
            {
                comments.Add(comment);
            }
            return comments;
        }



    }
}
