/*
 * Polls for a running process named "LFS" on every timer tick, opens a process handle through
 * mod_LFS, reads which car is loaded and looks it up in the "Cars" section of the settings. For a
 * supported car it loads that car's current values into the edit controls; otherwise an error
 * panel takes the settings panel's place. Any edit enables Apply, which packs the controls into a
 * mod_LFS.TCarPreset and hands it to mod_LFS.WriteCarSetting, while Save and Load move presets to
 * and from per-car .ltcp files. The form shares lngProcessHandle and strCurrentCar with mod_LFS
 * and keeps strLastCar itself, so the controls are reloaded only when the car changes. The control
 * properties hook up the event handlers at the moment InitializeComponent assigns each control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace LFS_Tune
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frm_Main : System.Windows.Forms.Form
    {
        /// <summary>
        /// Code of the car whose settings were last loaded into the controls. The tick handler
        /// compares it with mod_LFS.strCurrentCar and reloads only when they differ, so unapplied
        /// edits survive later ticks. It is cleared to "" whenever LFS is gone or the car is
        /// unsupported, which forces a fresh load the next time a supported car is seen.
        /// </summary>
        private string strLastCar;

        [System.Diagnostics.DebuggerNonUserCode()]

        public frm_Main()
        {
            // The form's own FormClosing and Load handlers are attached here by hand. The control
            // handlers are attached instead by the property setters further down, when
            // InitializeComponent assigns each control.
            FormClosing += new FormClosingEventHandler(frm_Main_FormClosing);
            Load += new EventHandler(frm_Main_Load);
            // InitializeComponent enables timer_LFS, so polling starts once the message loop runs;
            // frm_Main_Load can still switch it off.
            InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // components is the container the timer was created with, so disposing it releases
                // the timer. The child controls are disposed through base.Dispose and the Controls
                // collection.
                if (disposing && components is not null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                // Runs even if disposing components throws, so the form and its child controls are
                // still released.
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Main));
            timer_LFS = new System.Windows.Forms.Timer(components);
            frame_Main = new System.Windows.Forms.GroupBox();
            cmd_RimEditor = new System.Windows.Forms.Button();
            txt_Comment = new System.Windows.Forms.TextBox();
            Label8 = new System.Windows.Forms.Label();
            cmd_Load = new System.Windows.Forms.Button();
            cmd_Save = new System.Windows.Forms.Button();
            cmd_Apply = new System.Windows.Forms.Button();
            Label7 = new System.Windows.Forms.Label();
            txt_Powerband = new System.Windows.Forms.TextBox();
            Label6 = new System.Windows.Forms.Label();
            txt_Torque = new System.Windows.Forms.TextBox();
            txt_HorsePower = new System.Windows.Forms.TextBox();
            Label5 = new System.Windows.Forms.Label();
            txt_Engine = new System.Windows.Forms.TextBox();
            Label4 = new System.Windows.Forms.Label();
            cmb_Cylinder = new System.Windows.Forms.ComboBox();
            cmb_Engine = new System.Windows.Forms.ComboBox();
            Label3 = new System.Windows.Forms.Label();
            Label2 = new System.Windows.Forms.Label();
            check_Turbo = new System.Windows.Forms.CheckBox();
            cmb_DriveTrain = new System.Windows.Forms.ComboBox();
            Label1 = new System.Windows.Forms.Label();
            frame_Error = new System.Windows.Forms.GroupBox();
            lbl_Error = new System.Windows.Forms.Label();
            PictureBox1 = new System.Windows.Forms.PictureBox();
            FileDlgOpen = new System.Windows.Forms.OpenFileDialog();
            FileDlgSave = new System.Windows.Forms.SaveFileDialog();
            frame_Main.SuspendLayout();
            frame_Error.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
            SuspendLayout();
            // 
            // timer_LFS
            // 
            timer_LFS.Enabled = true;
            // 
            // frame_Main
            // 
            frame_Main.Controls.Add(cmd_RimEditor);
            frame_Main.Controls.Add(txt_Comment);
            frame_Main.Controls.Add(Label8);
            frame_Main.Controls.Add(cmd_Load);
            frame_Main.Controls.Add(cmd_Save);
            frame_Main.Controls.Add(cmd_Apply);
            frame_Main.Controls.Add(Label7);
            frame_Main.Controls.Add(txt_Powerband);
            frame_Main.Controls.Add(Label6);
            frame_Main.Controls.Add(txt_Torque);
            frame_Main.Controls.Add(txt_HorsePower);
            frame_Main.Controls.Add(Label5);
            frame_Main.Controls.Add(txt_Engine);
            frame_Main.Controls.Add(Label4);
            frame_Main.Controls.Add(cmb_Cylinder);
            frame_Main.Controls.Add(cmb_Engine);
            frame_Main.Controls.Add(Label3);
            frame_Main.Controls.Add(Label2);
            frame_Main.Controls.Add(check_Turbo);
            frame_Main.Controls.Add(cmb_DriveTrain);
            frame_Main.Controls.Add(Label1);
            frame_Main.Location = new Point(5, 5);
            frame_Main.Name = "frame_Main";
            frame_Main.Size = new Size(242, 326);
            frame_Main.TabIndex = 0;
            frame_Main.TabStop = false;
            frame_Main.Text = "Settings - XR GT Turbo";
            frame_Main.UseCompatibleTextRendering = true;
            frame_Main.Visible = false;
            // 
            // cmd_RimEditor
            // 
            cmd_RimEditor.Enabled = false;
            cmd_RimEditor.Location = new Point(6, 237);
            cmd_RimEditor.Name = "cmd_RimEditor";
            cmd_RimEditor.Size = new Size(230, 21);
            cmd_RimEditor.TabIndex = 20;
            cmd_RimEditor.Text = "Rim Editor (Under Construction)";
            cmd_RimEditor.UseVisualStyleBackColor = true;
            // 
            // txt_Comment
            // 
            txt_Comment.Location = new Point(10, 279);
            txt_Comment.Multiline = true;
            txt_Comment.Name = "txt_Comment";
            txt_Comment.Size = new Size(221, 39);
            txt_Comment.TabIndex = 19;
            // 
            // Label8
            // 
            Label8.AutoSize = true;
            Label8.Location = new Point(7, 264);
            Label8.Name = "Label8";
            Label8.Size = new Size(92, 13);
            Label8.TabIndex = 18;
            Label8.Text = "Preset Comments:";
            // 
            // cmd_Load
            // 
            cmd_Load.Location = new Point(164, 213);
            cmd_Load.Name = "cmd_Load";
            cmd_Load.Size = new Size(72, 21);
            cmd_Load.TabIndex = 17;
            cmd_Load.Text = "Load";
            cmd_Load.UseVisualStyleBackColor = true;
            // 
            // cmd_Save
            // 
            cmd_Save.Location = new Point(85, 213);
            cmd_Save.Name = "cmd_Save";
            cmd_Save.Size = new Size(72, 21);
            cmd_Save.TabIndex = 16;
            cmd_Save.Text = "Save";
            cmd_Save.UseVisualStyleBackColor = true;
            // 
            // cmd_Apply
            // 
            cmd_Apply.Location = new Point(6, 213);
            cmd_Apply.Name = "cmd_Apply";
            cmd_Apply.Size = new Size(72, 21);
            cmd_Apply.TabIndex = 15;
            cmd_Apply.Text = "Apply";
            cmd_Apply.UseVisualStyleBackColor = true;
            // 
            // Label7
            // 
            Label7.AutoSize = true;
            Label7.Location = new Point(7, 186);
            Label7.Name = "Label7";
            Label7.Size = new Size(61, 13);
            Label7.TabIndex = 14;
            Label7.Text = "Powerband";
            // 
            // txt_Powerband
            // 
            txt_Powerband.Location = new Point(102, 183);
            txt_Powerband.Name = "txt_Powerband";
            txt_Powerband.Size = new Size(129, 20);
            txt_Powerband.TabIndex = 13;
            // 
            // Label6
            // 
            Label6.AutoSize = true;
            Label6.Location = new Point(7, 160);
            Label6.Name = "Label6";
            Label6.Size = new Size(44, 13);
            Label6.TabIndex = 12;
            Label6.Text = "Torque:";
            // 
            // txt_Torque
            // 
            txt_Torque.Location = new Point(102, 157);
            txt_Torque.Name = "txt_Torque";
            txt_Torque.Size = new Size(129, 20);
            txt_Torque.TabIndex = 11;
            // 
            // txt_HorsePower
            // 
            txt_HorsePower.Location = new Point(102, 131);
            txt_HorsePower.Name = "txt_HorsePower";
            txt_HorsePower.Size = new Size(129, 20);
            txt_HorsePower.TabIndex = 10;
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.Location = new Point(7, 134);
            Label5.Name = "Label5";
            Label5.Size = new Size(65, 13);
            Label5.TabIndex = 9;
            Label5.Text = "General HP:";
            // 
            // txt_Engine
            // 
            txt_Engine.Location = new Point(102, 105);
            txt_Engine.Name = "txt_Engine";
            txt_Engine.Size = new Size(129, 20);
            txt_Engine.TabIndex = 8;
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.Location = new Point(7, 108);
            Label4.Name = "Label4";
            Label4.Size = new Size(66, 13);
            Label4.TabIndex = 7;
            Label4.Text = "Engine Size:";
            // 
            // cmb_Cylinder
            // 
            cmb_Cylinder.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb_Cylinder.FormattingEnabled = true;
            cmb_Cylinder.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12" });
            cmb_Cylinder.Location = new Point(191, 78);
            cmb_Cylinder.Name = "cmb_Cylinder";
            cmb_Cylinder.Size = new Size(40, 21);
            cmb_Cylinder.TabIndex = 6;
            // 
            // cmb_Engine
            // 
            cmb_Engine.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb_Engine.FormattingEnabled = true;
            cmb_Engine.Items.AddRange(new object[] { "In-Line", "Flat", "V" });
            cmb_Engine.Location = new Point(102, 78);
            cmb_Engine.Name = "cmb_Engine";
            cmb_Engine.Size = new Size(89, 21);
            cmb_Engine.TabIndex = 5;
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.Location = new Point(7, 81);
            Label3.Name = "Label3";
            Label3.Size = new Size(43, 13);
            Label3.TabIndex = 4;
            Label3.Text = "Engine:";
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new Point(7, 56);
            Label2.Name = "Label2";
            Label2.Size = new Size(35, 13);
            Label2.TabIndex = 3;
            Label2.Text = "Turbo";
            // 
            // check_Turbo
            // 
            check_Turbo.AutoSize = true;
            check_Turbo.Location = new Point(102, 55);
            check_Turbo.Name = "check_Turbo";
            check_Turbo.Size = new Size(77, 17);
            check_Turbo.TabIndex = 2;
            check_Turbo.Text = "Turbo (Off)";
            check_Turbo.UseVisualStyleBackColor = true;
            // 
            // cmb_DriveTrain
            // 
            cmb_DriveTrain.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb_DriveTrain.FormattingEnabled = true;
            cmb_DriveTrain.Items.AddRange(new object[] { "RWD", "FWD", "AWD" });
            cmb_DriveTrain.Location = new Point(102, 28);
            cmb_DriveTrain.Name = "cmb_DriveTrain";
            cmb_DriveTrain.Size = new Size(129, 21);
            cmb_DriveTrain.TabIndex = 1;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new Point(7, 31);
            Label1.Name = "Label1";
            Label1.Size = new Size(62, 13);
            Label1.TabIndex = 0;
            Label1.Text = "Drive Train:";
            // 
            // frame_Error
            // 
            frame_Error.Controls.Add(lbl_Error);
            frame_Error.Controls.Add(PictureBox1);
            frame_Error.Location = new Point(5, 5);
            frame_Error.Name = "frame_Error";
            frame_Error.Size = new Size(242, 80);
            frame_Error.TabIndex = 1;
            frame_Error.TabStop = false;
            frame_Error.Text = "Error";
            // 
            // lbl_Error
            // 
            lbl_Error.Location = new Point(62, 16);
            lbl_Error.Name = "lbl_Error";
            lbl_Error.Size = new Size(169, 56);
            lbl_Error.TabIndex = 1;
            // 
            // PictureBox1
            // 
            PictureBox1.Image = My.Resources.Resources.warning;
            PictureBox1.Location = new Point(6, 21);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new Size(69, 53);
            PictureBox1.TabIndex = 0;
            PictureBox1.TabStop = false;
            // 
            // frm_Main
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(255, 336);
            Controls.Add(frame_Error);
            Controls.Add(frame_Main);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "frm_Main";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "LFS-Tune";
            frame_Main.ResumeLayout(false);
            frame_Main.PerformLayout();
            frame_Error.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Backing field for timer_LFS. Assign through the property, not this field, or the Tick
        /// handler is never wired.
        /// </summary>
        private Timer _timer_LFS;

        internal virtual Timer timer_LFS
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _timer_LFS;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // Unhooks Tick from the timer being replaced before hooking the new one, so
                // swapping timers never leaves two handlers firing or a stale timer calling into
                // the form. Every control property below that has handlers uses the same
                // detach-then-attach pattern, and InitializeComponent's assignments are what
                // connect all control events.
                if (_timer_LFS is not null)
                {
                    _timer_LFS.Tick -= timer_LFS_Tick;
                }

                _timer_LFS = value;
                if (_timer_LFS is not null)
                {
                    // No Interval is set, so with the Timer default of 100 ms the tick handler
                    // runs about ten times a second while enabled.
                    _timer_LFS.Tick += timer_LFS_Tick;
                }
            }
        }

        /// <summary>
        /// Holds every editing control. It starts hidden and is shown only by DisplayError with
        /// bolShow true, once a supported car has been read.
        /// </summary>
        private GroupBox _frame_Main;

        internal virtual GroupBox frame_Main
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _frame_Main;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _frame_Main = value;
            }
        }

        private Label _Label3;

        internal virtual Label Label3
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label3;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        private Label _Label2;

        internal virtual Label Label2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label2;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private CheckBox _check_Turbo;

        internal virtual CheckBox check_Turbo
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _check_Turbo;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_check_Turbo is not null)
                {
                    // CheckedChanged drives both the On/Off caption and the Apply button. It also
                    // fires when ShowCarPreset sets Checked in code.
                    _check_Turbo.CheckedChanged -= check_Turbo_CheckedChanged;
                }

                _check_Turbo = value;
                if (_check_Turbo is not null)
                {
                    _check_Turbo.CheckedChanged += check_Turbo_CheckedChanged;
                }
            }
        }

        private ComboBox _cmb_DriveTrain;

        internal virtual ComboBox cmb_DriveTrain
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmb_DriveTrain;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_cmb_DriveTrain is not null)
                {
                    // SelectedIndexChanged fires for user picks and for ShowCarPreset's
                    // assignments alike.
                    _cmb_DriveTrain.SelectedIndexChanged -= cmb_DriveTrain_SelectedIndexChanged;
                }

                _cmb_DriveTrain = value;
                if (_cmb_DriveTrain is not null)
                {
                    _cmb_DriveTrain.SelectedIndexChanged += cmb_DriveTrain_SelectedIndexChanged;
                }
            }
        }

        private Label _Label1;

        internal virtual Label Label1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label1;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private TextBox _txt_Engine;

        internal virtual TextBox txt_Engine
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _txt_Engine;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_txt_Engine is not null)
                {
                    // Both handlers are moved together: KeyPress filters typed characters and
                    // TextChanged enables Apply.
                    _txt_Engine.KeyPress -= txt_Engine_KeyPress;
                    _txt_Engine.TextChanged -= txt_Engine_TextChanged;
                }

                _txt_Engine = value;
                if (_txt_Engine is not null)
                {
                    _txt_Engine.KeyPress += txt_Engine_KeyPress;
                    _txt_Engine.TextChanged += txt_Engine_TextChanged;
                }
            }
        }

        private Label _Label4;

        internal virtual Label Label4
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label4;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        private ComboBox _cmb_Cylinder;

        internal virtual ComboBox cmb_Cylinder
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmb_Cylinder;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_cmb_Cylinder is not null)
                {
                    _cmb_Cylinder.SelectedIndexChanged -= cmb_Cylinder_SelectedIndexChanged;
                }

                _cmb_Cylinder = value;
                if (_cmb_Cylinder is not null)
                {
                    _cmb_Cylinder.SelectedIndexChanged += cmb_Cylinder_SelectedIndexChanged;
                }
            }
        }

        private ComboBox _cmb_Engine;

        internal virtual ComboBox cmb_Engine
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmb_Engine;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_cmb_Engine is not null)
                {
                    _cmb_Engine.SelectedIndexChanged -= cmb_Engine_SelectedIndexChanged;
                }

                _cmb_Engine = value;
                if (_cmb_Engine is not null)
                {
                    _cmb_Engine.SelectedIndexChanged += cmb_Engine_SelectedIndexChanged;
                }
            }
        }

        private Button _cmd_Load;

        internal virtual Button cmd_Load
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmd_Load;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_cmd_Load is not null)
                {
                    _cmd_Load.Click -= cmd_Load_Click;
                }

                _cmd_Load = value;
                if (_cmd_Load is not null)
                {
                    _cmd_Load.Click += cmd_Load_Click;
                }
            }
        }

        private Button _cmd_Save;

        internal virtual Button cmd_Save
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmd_Save;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_cmd_Save is not null)
                {
                    _cmd_Save.Click -= cmd_Save_Click;
                }

                _cmd_Save = value;
                if (_cmd_Save is not null)
                {
                    _cmd_Save.Click += cmd_Save_Click;
                }
            }
        }

        private Button _cmd_Apply;

        internal virtual Button cmd_Apply
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmd_Apply;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_cmd_Apply is not null)
                {
                    _cmd_Apply.Click -= cmd_Apply_Click;
                }

                _cmd_Apply = value;
                if (_cmd_Apply is not null)
                {
                    _cmd_Apply.Click += cmd_Apply_Click;
                }
            }
        }

        private Label _Label7;

        internal virtual Label Label7
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label7;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label7 = value;
            }
        }

        private TextBox _txt_Powerband;

        internal virtual TextBox txt_Powerband
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _txt_Powerband;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_txt_Powerband is not null)
                {
                    _txt_Powerband.KeyPress -= txt_Powerband_KeyPress;
                    _txt_Powerband.TextChanged -= txt_Powerband_TextChanged;
                }

                _txt_Powerband = value;
                if (_txt_Powerband is not null)
                {
                    _txt_Powerband.KeyPress += txt_Powerband_KeyPress;
                    _txt_Powerband.TextChanged += txt_Powerband_TextChanged;
                }
            }
        }

        private Label _Label6;

        internal virtual Label Label6
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label6;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label6 = value;
            }
        }

        private TextBox _txt_Torque;

        internal virtual TextBox txt_Torque
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _txt_Torque;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_txt_Torque is not null)
                {
                    _txt_Torque.KeyPress -= txt_Torque_KeyPress;
                    _txt_Torque.TextChanged -= txt_Torque_TextChanged;
                }

                _txt_Torque = value;
                if (_txt_Torque is not null)
                {
                    _txt_Torque.KeyPress += txt_Torque_KeyPress;
                    _txt_Torque.TextChanged += txt_Torque_TextChanged;
                }
            }
        }

        private TextBox _txt_HorsePower;

        internal virtual TextBox txt_HorsePower
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _txt_HorsePower;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_txt_HorsePower is not null)
                {
                    _txt_HorsePower.TextChanged -= txt_HorsePower_TextChanged;
                    // Unlike the other three numeric boxes, this box's KeyPress goes to
                    // txt_HP_KeyPress, whose filter is the same.
                    _txt_HorsePower.KeyPress -= txt_HP_KeyPress;
                }

                _txt_HorsePower = value;
                if (_txt_HorsePower is not null)
                {
                    _txt_HorsePower.TextChanged += txt_HorsePower_TextChanged;
                    _txt_HorsePower.KeyPress += txt_HP_KeyPress;
                }
            }
        }

        private Label _Label5;

        internal virtual Label Label5
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label5;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }

        private TextBox _txt_Comment;

        internal virtual TextBox txt_Comment
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _txt_Comment;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txt_Comment = value;
            }
        }

        private Label _Label8;

        internal virtual Label Label8
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label8;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label8 = value;
            }
        }

        /// <summary>
        /// Sits at the same position as frame_Main; DisplayError keeps exactly one of the two
        /// visible.
        /// </summary>
        private GroupBox _frame_Error;

        internal virtual GroupBox frame_Error
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _frame_Error;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _frame_Error = value;
            }
        }

        private PictureBox _PictureBox1;

        internal virtual PictureBox PictureBox1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _PictureBox1;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox1 = value;
            }
        }

        private Label _lbl_Error;

        internal virtual Label lbl_Error
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lbl_Error;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lbl_Error = value;
            }
        }

        /// <summary>
        /// Starts disabled and has no handler attached, so it never reacts to clicks.
        /// </summary>
        private Button _cmd_RimEditor;

        internal virtual Button cmd_RimEditor
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmd_RimEditor;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cmd_RimEditor = value;
            }
        }

        /// <summary>
        /// Its Filter is rebuilt on each Load click because it depends on the car that is current
        /// at that moment.
        /// </summary>
        private OpenFileDialog _FileDlgOpen;

        internal virtual OpenFileDialog FileDlgOpen
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _FileDlgOpen;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _FileDlgOpen = value;
            }
        }

        private SaveFileDialog _FileDlgSave;

        internal virtual SaveFileDialog FileDlgSave
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _FileDlgSave;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _FileDlgSave = value;
            }
        }

        /// <summary>
        /// Switches between the two panels. With bolShow false, the default, it puts strError in
        /// lbl_Error, hides the settings and shrinks the window so only the error panel shows. With
        /// bolShow true, strError is ignored, the settings panel is shown and the window grows
        /// back, so callers pass "" in that case.
        /// </summary>
        private void DisplayError(string strError, bool bolShow = false)
        {
            if (bolShow == false)
            {
                lbl_Error.Text = strError;
                frame_Main.Visible = false;
                frame_Error.Visible = true;
                // Height is the outer window height, so the two values include the title bar and
                // border as well as the frame.
                Height = 123;
            }
            else
            {
                frame_Main.Visible = true;
                frame_Error.Visible = false;
                Height = 368;
            }
        }

        private void check_Turbo_CheckedChanged(object sender, EventArgs e)
        {
            if (check_Turbo.Checked == true)
            {
                check_Turbo.Text = "Turbo (On)";
            }
            else
            {
                check_Turbo.Text = "Turbo (Off)";
            }

            // Any change, including one made by ShowCarPreset, enables Apply. The tick handler
            // disables it again after loading, so a freshly read car does not look edited.
            if (cmd_Apply.Enabled == false)
            {
                cmd_Apply.Enabled = true;
            }
        }

        private void txt_Engine_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through keys that IsNumeric accepts, such as digits, plus the characters with
            // codes 46 (period), 8 (backspace, so deleting still works) and 44 (comma). Setting
            // Handled swallows any other key.
            if (!Versioned.IsNumeric(e.KeyChar) & !(Strings.Asc(e.KeyChar) == 46) & !(Strings.Asc(e.KeyChar) == 8) & !(Strings.Asc(e.KeyChar) == 44) & !(Strings.Asc(e.KeyChar) == 46))
            {
                e.Handled = true;
            }
        }

        private void txt_HP_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as txt_Engine_KeyPress. The four handlers are separate copies, so a
            // change to the accepted keys must be made in each.
            if (!Versioned.IsNumeric(e.KeyChar) & !(Strings.Asc(e.KeyChar) == 46) & !(Strings.Asc(e.KeyChar) == 8) & !(Strings.Asc(e.KeyChar) == 44) & !(Strings.Asc(e.KeyChar) == 46))
            {
                e.Handled = true;
            }
        }

        private void txt_Torque_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Copy of the shared numeric-key filter; keep it in step with the other three.
            if (!Versioned.IsNumeric(e.KeyChar) & !(Strings.Asc(e.KeyChar) == 46) & !(Strings.Asc(e.KeyChar) == 8) & !(Strings.Asc(e.KeyChar) == 44) & !(Strings.Asc(e.KeyChar) == 46))
            {
                e.Handled = true;
            }
        }

        private void txt_Powerband_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Copy of the shared numeric-key filter; keep it in step with the other three.
            if (!Versioned.IsNumeric(e.KeyChar) & !(Strings.Asc(e.KeyChar) == 46) & !(Strings.Asc(e.KeyChar) == 8) & !(Strings.Asc(e.KeyChar) == 44) & !(Strings.Asc(e.KeyChar) == 46))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Writes all controls at once through WriteCarSetting, then disables Apply so it only
        /// lights up again after a further edit.
        /// </summary>
        private void cmd_Apply_Click(object sender, EventArgs e)
        {
            WriteCarSetting();
            cmd_Apply.Enabled = false;
        }

        /// <summary>
        /// Marks the settings as changed. It fires both when the user types and when ShowCarPreset
        /// assigns Text.
        /// </summary>
        private void txt_Engine_TextChanged(object sender, EventArgs e)
        {
            if (cmd_Apply.Enabled == false)
            {
                cmd_Apply.Enabled = true;
            }
        }

        private void txt_HorsePower_TextChanged(object sender, EventArgs e)
        {
            if (cmd_Apply.Enabled == false)
            {
                cmd_Apply.Enabled = true;
            }
        }

        private void txt_Torque_TextChanged(object sender, EventArgs e)
        {
            if (cmd_Apply.Enabled == false)
            {
                cmd_Apply.Enabled = true;
            }
        }

        private void txt_Powerband_TextChanged(object sender, EventArgs e)
        {
            if (cmd_Apply.Enabled == false)
            {
                cmd_Apply.Enabled = true;
            }
        }

        /// <summary>
        /// Like the other change handlers, it only enables Apply; nothing is written to the game
        /// until Apply is clicked.
        /// </summary>
        private void cmb_Engine_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmd_Apply.Enabled == false)
            {
                cmd_Apply.Enabled = true;
            }
        }

        private void cmb_Cylinder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmd_Apply.Enabled == false)
            {
                cmd_Apply.Enabled = true;
            }
        }

        private void cmb_DriveTrain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmd_Apply.Enabled == false)
            {
                cmd_Apply.Enabled = true;
            }
        }

        /// <summary>
        /// Releases the handle the tick handler opened and zeroes the shared field, so mod_LFS
        /// state matches. Nothing happens if no LFS process was ever attached.
        /// </summary>
        private void frm_Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mod_LFS.lngProcessHandle != IntPtr.Zero)
            {
                mod_LFS.CloseHandle(mod_LFS.lngProcessHandle);
                mod_LFS.lngProcessHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Lets the user pick a preset file for the current car, then shows its values in the
        /// controls and its comment in txt_Comment. Nothing is written to LFS until Apply is
        /// pressed.
        /// </summary>
        private void cmd_Load_Click(object sender, EventArgs e)
        {
            mod_LFS.TCarPreset carPreset;
            // The filter lists only files ending in the current car's lower-cased code. For
            // example, a car code "ABC" gives the pattern "*.abc.ltcp", which hides presets of
            // other cars.
            FileDlgOpen.Filter = "LFS-Tune Car Preset (*." + Strings.LCase(mod_LFS.strCurrentCar) + ".ltcp)|*." + Strings.LCase(mod_LFS.strCurrentCar) + ".ltcp";
            // & evaluates both sides, so FileName is read even after a cancel. The empty-name
            // check also rejects an OK result that carries no file.
            if (FileDlgOpen.ShowDialog() == DialogResult.OK & FileDlgOpen.FileName != "")
            {
                carPreset = mod_LFS.LoadCarPreset(FileDlgOpen.FileName);
                // ShowCarPreset's assignments fire the change handlers, so Apply is typically
                // enabled afterwards, ready to push the loaded preset to the game.
                ShowCarPreset(carPreset);
                txt_Comment.Text = carPreset.strComment;
                // Cleared so the next Load does not start with the previous file preselected.
                FileDlgOpen.FileName = "";
            }
        }

        /// <summary>
        /// Packs the current controls, comment included, into a preset and writes it to the chosen
        /// file through mod_LFS.SaveCarPreset. It does not apply anything to LFS.
        /// </summary>
        private void cmd_Save_Click(object sender, EventArgs e)
        {
            mod_LFS.TCarPreset carPreset;
            FileDlgSave.Filter = "LFS-Tune Car Preset (*." + Strings.LCase(mod_LFS.strCurrentCar) + ".ltcp)|*." + Strings.LCase(mod_LFS.strCurrentCar) + ".ltcp";
            FileDlgSave.FilterIndex = 1;
            // Prefills the name box with the car-specific pattern, for example "*.abc.ltcp" for a
            // car code "ABC", so the expected suffix is visible.
            FileDlgSave.FileName = "*." + Strings.LCase(mod_LFS.strCurrentCar) + ".ltcp";
            if (FileDlgSave.ShowDialog() == DialogResult.OK & FileDlgSave.FileName != "")
            {
                carPreset = GetCarPreset();
                mod_LFS.SaveCarPreset(FileDlgSave.FileName, carPreset);
            }
        }

        /// <summary>
        /// Copies a preset into the controls. A value of 0 for engine size, horsepower, torque or
        /// powerband is shown as the literal "Unkown" with the box disabled: Torque 0 gives a
        /// greyed "Unkown", while Torque 250 gives an editable "250". The comment box is not
        /// touched here; callers set it.
        /// </summary>
        private void ShowCarPreset(mod_LFS.TCarPreset carPreset)
        {
            // IIf evaluates both branches and returns an object, which Conversions.ToString then
            // formats using the current culture.
            txt_Engine.Text = Conversions.ToString(Interaction.IIf(carPreset.EngineSize == 0f, "Unkown", carPreset.EngineSize));
            txt_Engine.Enabled = Conversions.ToBoolean(Interaction.IIf(carPreset.EngineSize == 0f, false, true));
            // Byte values are used directly as list positions. Engine 0, 1 and 2 select "In-Line",
            // "Flat" and "V". Cylinder n selects the count n+1, so 3 shows "4". DriveTrain 0, 1
            // and 2 select "RWD", "FWD" and "AWD". A value past the end of a list makes the
            // SelectedIndex setter throw.
            cmb_Engine.SelectedIndex = carPreset.Engine;
            cmb_Cylinder.SelectedIndex = carPreset.Cylinder;
            cmb_DriveTrain.SelectedIndex = carPreset.DriveTrain;
            txt_HorsePower.Text = Conversions.ToString(Interaction.IIf(carPreset.HorsePower == 0f, "Unkown", carPreset.HorsePower));
            txt_HorsePower.Enabled = Conversions.ToBoolean(Interaction.IIf(carPreset.HorsePower == 0f, false, true));
            txt_Torque.Text = Conversions.ToString(Interaction.IIf(carPreset.Torque == 0f, "Unkown", carPreset.Torque));
            txt_Torque.Enabled = Conversions.ToBoolean(Interaction.IIf(carPreset.Torque == 0f, false, true));
            txt_Powerband.Text = Conversions.ToString(Interaction.IIf(carPreset.Powerband == 0f, "Unkown", carPreset.Powerband));
            txt_Powerband.Enabled = Conversions.ToBoolean(Interaction.IIf(carPreset.Powerband == 0f, false, true));
            // Any nonzero Turbo byte counts as on; GetCarPreset writes it back as exactly 1 or 0.
            check_Turbo.Checked = carPreset.Turbo != 0;
        }

        /// <summary>
        /// The inverse of ShowCarPreset: it builds a TCarPreset from the controls. The text
        /// "Unkown", spelled exactly as ShowCarPreset writes it, maps back to 0, so an unknown
        /// value round-trips. Any other text goes through Conversions.ToSingle using the current
        /// culture.
        /// </summary>
        private mod_LFS.TCarPreset GetCarPreset()
        {
            // Every field of this local struct is assigned below before it is returned, which C#
            // requires. A field added to TCarPreset must also be assigned here.
            mod_LFS.TCarPreset carPreset;
            carPreset.EngineSize = Conversions.ToSingle(Interaction.IIf(txt_Engine.Text == "Unkown", 0f, txt_Engine.Text));
            carPreset.HorsePower = Conversions.ToSingle(Interaction.IIf(txt_HorsePower.Text == "Unkown", 0f, txt_HorsePower.Text));
            carPreset.Powerband = Conversions.ToSingle(Interaction.IIf(txt_Powerband.Text == "Unkown", 0f, txt_Powerband.Text));
            carPreset.Torque = Conversions.ToSingle(Interaction.IIf(txt_Torque.Text == "Unkown", 0f, txt_Torque.Text));
            carPreset.Turbo = (byte)(check_Turbo.Checked ? 1 : 0);
            // Each combo must have a selection: an index of -1 fails these checked casts with an
            // OverflowException. The longest list has 12 items, so any valid index fits in a byte.
            carPreset.Cylinder = checked((byte)cmb_Cylinder.SelectedIndex);
            carPreset.Engine = checked((byte)cmb_Engine.SelectedIndex);
            carPreset.DriveTrain = checked((byte)cmb_DriveTrain.SelectedIndex);
            carPreset.strComment = txt_Comment.Text;
            return carPreset;
        }

        /// <summary>
        /// Thin wrapper, so Apply sends exactly what GetCarPreset reads from the controls.
        /// </summary>
        private void WriteCarSetting()
        {
            mod_LFS.WriteCarSetting(GetCarPreset());
        }

        /// <summary>
        /// One polling step: it detects whether LFS runs, attaches to it, identifies the car and
        /// refreshes the panel when the car changes.
        /// </summary>
        private void timer_LFS_Tick(object sender, EventArgs e)
        {
            // Looks up processes by the name "LFS"; the array is empty when none is running.
            Process[] arrProcess = Process.GetProcessesByName("LFS");
            if (arrProcess.Length == 0)
            {
                // Releases the handle when the game has exited, so a later start gets a fresh
                // handle for the new process.
                if (mod_LFS.lngProcessHandle != IntPtr.Zero)
                {
                    mod_LFS.CloseHandle(mod_LFS.lngProcessHandle);
                    mod_LFS.lngProcessHandle = IntPtr.Zero;
                }

                // Clearing strLastCar makes the next successful tick reload the car, even if it is
                // the same one as before.
                strLastCar = "";
                DisplayError("LFS is not running, please start LFS.");
                return;
            }

            // The handle is opened once and reused on later ticks. If several LFS processes exist,
            // only the first one returned is used.
            if (mod_LFS.lngProcessHandle == IntPtr.Zero)
            {
                mod_LFS.lngProcessHandle = mod_LFS.OpenProcess(mod_LFS.PROCESS_ALL_ACCESS, false, arrProcess[0].Id);
            }

            // The car code is read on every tick and stored in mod_LFS.strCurrentCar, which Load
            // and Save use for their file filters.
            mod_LFS.strCurrentCar = mod_LFS.ReadCurrentCar();
            // An empty result from the "Cars" lookup marks the car as unsupported; any other
            // result is used as the display name.
            string strCarName = mod_LFS.ReadSetting("Cars", mod_LFS.strCurrentCar);
            if (strCarName == "")
            {
                // Cleared so that once a supported car is read again, its settings are loaded
                // afresh.
                strLastCar = "";
                DisplayError("The car " + mod_LFS.strCurrentCar + " is not supported, please add it to Settings.ini.");
            }
            else if (mod_LFS.strCurrentCar != strLastCar)
            {
                // Order matters here. ShowCarPreset's assignments fire the change handlers and
                // enable Apply, so Apply is disabled only afterwards. strLastCar is set last, so
                // this block runs once per car change and user edits are not overwritten on later
                // ticks.
                ShowCarPreset(mod_LFS.ReadCarSetting());
                frame_Main.Text = "Settings - " + strCarName;
                DisplayError("", true);
                cmd_Apply.Enabled = false;
                strLastCar = mod_LFS.strCurrentCar;
            }
        }

        /// <summary>
        /// Checks for Settings.ini next to the executable. Without it, the error panel is shown and
        /// polling stops, since nothing here re-enables the timer.
        /// </summary>
        private void frm_Main_Load(object sender, EventArgs e)
        {
            if (!File.Exists(Application.StartupPath + @"\Settings.ini"))
            {
                DisplayError("Settings.ini was not found, please make sure Settings.ini exists then restart this application.");
                timer_LFS.Enabled = false;
            }
        }
    }
}
