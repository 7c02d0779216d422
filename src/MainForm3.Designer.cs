using System;

partial class MainForm3
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;


    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }


    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm3));
        this.mainMenu = new System.Windows.Forms.MainMenu();
        this.menuItem3 = new System.Windows.Forms.MenuItem();
        this.lbLatitude = new System.Windows.Forms.Label();
        this.tbFileLocation = new System.Windows.Forms.TextBox();
        this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        this.lbVersion = new System.Windows.Forms.Label();
        this.lbFormatSelection = new System.Windows.Forms.Label();
        this.cbFormat = new System.Windows.Forms.ComboBox();
        this.cbGrouping = new System.Windows.Forms.CheckBox();
        this.cbGroupingOn = new System.Windows.Forms.CheckBox();
        this.lbPortLabel = new System.Windows.Forms.Label();
        this.lbSnapHeader = new System.Windows.Forms.Label();
        this.lbSnap = new System.Windows.Forms.Label();
        this.lbSnapMulti = new System.Windows.Forms.Label();
        this.lbSnapMultiCaption = new System.Windows.Forms.Label();
        this.panel3 = new System.Windows.Forms.Panel();
        this.panel1 = new System.Windows.Forms.Panel();
        this.lbScaleTag = new System.Windows.Forms.Label();
        this.cbScales = new System.Windows.Forms.ComboBox();
        this.panelScales = new System.Windows.Forms.Panel();
        this.btAdapterMinus = new ImageButton2();
        this.btAdapterPlus = new ImageButton2();
        this.lbAdapter = new System.Windows.Forms.Label();
        this.lbAdapterPort = new System.Windows.Forms.Label();
        this.rbScales = new System.Windows.Forms.RadioButton();
        this.panel2 = new System.Windows.Forms.Panel();
        this.btTrainMinus = new ImageButton2();
        this.btTrainPlus = new ImageButton2();
        this.lbTrainHop = new System.Windows.Forms.Label();
        this.lbTrainHopValue = new System.Windows.Forms.Label();
        this.cbGPS = new System.Windows.Forms.CheckBox();
        this.lbReadLdsMinus = new ImageButton2();
        this.lbReadLdsPlus = new ImageButton2();
        this.lbDecreaseCooldown = new ImageButton2();
        this.lbIncreaseCooldown = new ImageButton2();
        this.lbReadLdsValue = new System.Windows.Forms.Label();
        this.lbCooldown = new System.Windows.Forms.Label();
        this.lbReadLds = new System.Windows.Forms.Label();
        this.lbCooldownValue = new System.Windows.Forms.Label();
        this.rbNullScales = new System.Windows.Forms.RadioButton();
        this.lbScalesHeader = new System.Windows.Forms.Label();
        this.btSelectNone = new ImageButton2();
        this.btSelectAll = new ImageButton2();
        this.lbMinus = new ImageButton2();
        this.lbPlus = new ImageButton2();
        this.cbContinuousRead = new System.Windows.Forms.CheckBox();
        this.cbSerialLogging = new System.Windows.Forms.CheckBox();
        this.lbSnapMultiMinus = new ImageButton2();
        this.lbSnapMultiPlus = new ImageButton2();
        this.btBrowse = new ImageButton2();
        this.panelSplash = new System.Windows.Forms.Panel();
        this.lbSplashAbout = new System.Windows.Forms.LinkLabel();
        this.timerAbout = new System.Windows.Forms.Timer();
        this.panel3.SuspendLayout();
        this.panel1.SuspendLayout();
        this.panelScales.SuspendLayout();
        this.panel2.SuspendLayout();
        this.panelSplash.SuspendLayout();
        this.SuspendLayout();
        // 
        // mainMenu
        // 
        this.mainMenu.MenuItems.Add(this.menuItem3);
        this.menuItem3.Text = "Done";
        this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
        // 
        // lbLatitude
        // 
        this.lbLatitude.ForeColor = System.Drawing.Color.White;
        this.lbLatitude.Location = new System.Drawing.Point(4, 3);
        this.lbLatitude.Name = "lbLatitude";
        this.lbLatitude.Size = new System.Drawing.Size(134, 20);
        this.lbLatitude.Text = "File Location";
        this.lbLatitude.ParentChanged += new System.EventHandler(this.lbLatitude_ParentChanged);
        // 
        // tbFileLocation
        // 
        this.tbFileLocation.Anchor = System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Right;
        this.tbFileLocation.Location = new System.Drawing.Point(4, 23);
        this.tbFileLocation.Name = "tbFileLocation";
        this.tbFileLocation.ReadOnly = true;
        this.tbFileLocation.Size = new System.Drawing.Size(196, 21);
        this.tbFileLocation.TabIndex = 2;
        this.tbFileLocation.Text = "\\Temp";
        // 
        // lbVersion
        // 
        this.lbVersion.Anchor = System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Right;
        this.lbVersion.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        this.lbVersion.ForeColor = System.Drawing.Color.White;
        this.lbVersion.Location = new System.Drawing.Point(158, 8);
        this.lbVersion.Name = "lbVersion";
        this.lbVersion.Size = new System.Drawing.Size(79, 20);
        this.lbVersion.Text = "1";
        this.lbVersion.ParentChanged += new System.EventHandler(this.lbVersion_ParentChanged);
        // 
        // lbFormatSelection
        // 
        this.lbFormatSelection.ForeColor = System.Drawing.Color.White;
        this.lbFormatSelection.Location = new System.Drawing.Point(4, 46);
        this.lbFormatSelection.Name = "lbFormatSelection";
        this.lbFormatSelection.Size = new System.Drawing.Size(147, 20);
        this.lbFormatSelection.Text = "Select Output Format";
        this.lbFormatSelection.ParentChanged += new System.EventHandler(this.lbFormatSelection_ParentChanged);
        // 
        // cbFormat
        // 
        this.cbFormat.Anchor = System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Right;
        this.cbFormat.Location = new System.Drawing.Point(4, 66);
        this.cbFormat.Name = "cbFormat";
        this.cbFormat.Size = new System.Drawing.Size(156, 22);
        this.cbFormat.TabIndex = 5;
        this.cbFormat.SelectedIndexChanged += new System.EventHandler(this.cbFormat_SelectedIndexChanged);
        // 
        // cbGrouping
        // 
        this.cbGrouping.Anchor = System.Windows.Forms.AnchorStyles.Right
            | System.Windows.Forms.AnchorStyles.Top;
        this.cbGrouping.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
        this.cbGrouping.ForeColor = System.Drawing.Color.White;
        this.cbGrouping.Location = new System.Drawing.Point(166, 66);
        this.cbGrouping.Name = "cbGrouping";
        this.cbGrouping.Size = new System.Drawing.Size(46, 20);
        this.cbGrouping.TabIndex = 6;
        this.cbGrouping.Text = "On";
        this.cbGrouping.CheckStateChanged += new System.EventHandler(this.cbGrouping_CheckStateChanged);
        // 
        // cbGroupingOn
        // 
        this.cbGroupingOn.Checked = true;
        this.cbGroupingOn.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbGroupingOn.ForeColor = System.Drawing.Color.White;
        this.cbGroupingOn.Location = new System.Drawing.Point(4, 122);
        this.cbGroupingOn.Name = "cbGroupingOn";
        this.cbGroupingOn.Size = new System.Drawing.Size(190, 20);
        this.cbGroupingOn.TabIndex = 12;
        this.cbGroupingOn.Text = StringTable.Get(-955858843);
        this.cbGroupingOn.CheckStateChanged += new System.EventHandler(this.cbGroupingOn_CheckStateChanged);
        // 
        // lbPortLabel
        // 
        this.lbPortLabel.ForeColor = System.Drawing.Color.White;
        this.lbPortLabel.Location = new System.Drawing.Point(16, 225);
        this.lbPortLabel.Name = "lbPortLabel";
        this.lbPortLabel.Size = new System.Drawing.Size(137, 20);
        this.lbPortLabel.Text = "Train hop interval:";
        this.lbPortLabel.ParentChanged += new System.EventHandler(this.lbPortLabel_ParentChanged);
        // 
        // lbSnapHeader
        // 
        this.lbSnapHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
        this.lbSnapHeader.ForeColor = System.Drawing.Color.White;
        this.lbSnapHeader.Location = new System.Drawing.Point(7, 208);
        this.lbSnapHeader.Name = "lbSnapHeader";
        this.lbSnapHeader.Size = new System.Drawing.Size(144, 20);
        this.lbSnapHeader.Text = StringTable.Get(-955858908);
        this.lbSnapHeader.ParentChanged += new System.EventHandler(this.lbSnapHeader_ParentChanged);
        // 
        // lbSnap
        // 
        this.lbSnap.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
        this.lbSnap.ForeColor = System.Drawing.Color.White;
        this.lbSnap.Location = new System.Drawing.Point(173, 227);
        this.lbSnap.Name = "lbSnap";
        this.lbSnap.Size = new System.Drawing.Size(24, 14);
        this.lbSnap.Text = "5";
        this.lbSnap.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.lbSnap.ParentChanged += new System.EventHandler(this.lbSnap_ParentChanged);
        // 
        // lbSnapMulti
        // 
        this.lbSnapMulti.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
        this.lbSnapMulti.ForeColor = System.Drawing.Color.White;
        this.lbSnapMulti.Location = new System.Drawing.Point(165, 146);
        this.lbSnapMulti.Name = "lbSnapMulti";
        this.lbSnapMulti.Size = new System.Drawing.Size(24, 14);
        this.lbSnapMulti.Text = "5";
        this.lbSnapMulti.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.lbSnapMulti.ParentChanged += new System.EventHandler(this.lbSnapMulti_ParentChanged);
        // 
        // lbSnapMultiCaption
        // 
        this.lbSnapMultiCaption.ForeColor = System.Drawing.Color.White;
        this.lbSnapMultiCaption.Location = new System.Drawing.Point(8, 145);
        this.lbSnapMultiCaption.Name = "lbSnapMultiCaption";
        this.lbSnapMultiCaption.Size = new System.Drawing.Size(137, 20);
        this.lbSnapMultiCaption.Text = StringTable.Get(-955858704);
        this.lbSnapMultiCaption.ParentChanged += new System.EventHandler(this.lbSnapMultiCaption_ParentChanged);
        // 
        // panel3
        // 
        this.panel3.BackColor = System.Drawing.Color.Black;
        this.panel3.Controls.Add(this.lbVersion);
        this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel3.Location = new System.Drawing.Point(0, 573);
        this.panel3.Name = "panel3";
        this.panel3.Size = new System.Drawing.Size(240, 27);
        // 
        // panel1
        // 
        this.panel1.AutoScroll = true;
        this.panel1.BackColor = System.Drawing.Color.Black;
        this.panel1.Controls.Add(this.lbScaleTag);
        this.panel1.Controls.Add(this.cbScales);
        this.panel1.Controls.Add(this.lbLatitude);
        this.panel1.Controls.Add(this.panelScales);
        this.panel1.Controls.Add(this.rbScales);
        this.panel1.Controls.Add(this.panel2);
        this.panel1.Controls.Add(this.rbNullScales);
        this.panel1.Controls.Add(this.lbScalesHeader);
        this.panel1.Controls.Add(this.btSelectNone);
        this.panel1.Controls.Add(this.btSelectAll);
        this.panel1.Controls.Add(this.lbMinus);
        this.panel1.Controls.Add(this.lbPlus);
        this.panel1.Controls.Add(this.cbContinuousRead);
        this.panel1.Controls.Add(this.cbSerialLogging);
        this.panel1.Controls.Add(this.lbSnapMultiMinus);
        this.panel1.Controls.Add(this.lbSnapMultiPlus);
        this.panel1.Controls.Add(this.btBrowse);
        this.panel1.Controls.Add(this.tbFileLocation);
        this.panel1.Controls.Add(this.lbFormatSelection);
        this.panel1.Controls.Add(this.cbFormat);
        this.panel1.Controls.Add(this.cbGrouping);
        this.panel1.Controls.Add(this.lbSnapMulti);
        this.panel1.Controls.Add(this.lbSnapMultiCaption);
        this.panel1.Controls.Add(this.cbGroupingOn);
        this.panel1.Controls.Add(this.lbSnap);
        this.panel1.Controls.Add(this.lbPortLabel);
        this.panel1.Controls.Add(this.lbSnapHeader);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel1.Location = new System.Drawing.Point(0, 40);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(240, 533);
        this.panel1.GotFocus += new System.EventHandler(this.panel1_GotFocus);
        // 
        // lbScaleTag
        // 
        this.lbScaleTag.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
        this.lbScaleTag.ForeColor = System.Drawing.Color.White;
        this.lbScaleTag.Location = new System.Drawing.Point(7, 440);
        this.lbScaleTag.Name = "lbScaleTag";
        this.lbScaleTag.Size = new System.Drawing.Size(147, 20);
        this.lbScaleTag.Text = "Scale type:";
        // 
        // cbScales
        // 
        this.cbScales.Anchor = System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Right;
        this.cbScales.Location = new System.Drawing.Point(7, 460);
        this.cbScales.Name = "cbScales";
        this.cbScales.Size = new System.Drawing.Size(230, 22);
        this.cbScales.TabIndex = 337;
        this.cbScales.SelectedIndexChanged += new System.EventHandler(this.cbScales_SelectedIndexChanged);
        // 
        // panelScales
        // 
        this.panelScales.BackColor = System.Drawing.Color.Black;
        this.panelScales.Controls.Add(this.btAdapterMinus);
        this.panelScales.Controls.Add(this.btAdapterPlus);
        this.panelScales.Controls.Add(this.lbAdapter);
        this.panelScales.Controls.Add(this.lbAdapterPort);
        this.panelScales.Location = new System.Drawing.Point(3, 404);
        this.panelScales.Name = "panelScales";
        this.panelScales.Size = new System.Drawing.Size(212, 27);
        // 
        // btAdapterMinus
        // 
        this.btAdapterMinus.SetNormalImage(((System.Drawing.Image)(resources.GetObject("btAdapterMinus.Image"))));
        this.btAdapterMinus.Location = new System.Drawing.Point(147, 4);
        this.btAdapterMinus.Name = "btAdapterMinus";
        this.btAdapterMinus.SetPressedImage(((System.Drawing.Image)(resources.GetObject("btAdapterMinus.PressedImage"))));
        this.btAdapterMinus.Size = new System.Drawing.Size(15, 15);
        this.btAdapterMinus.TabIndex = 299;
        this.btAdapterMinus.Click += new System.EventHandler(this.btAdapterMinus_Click);
        // 
        // btAdapterPlus
        // 
        this.btAdapterPlus.SetNormalImage(((System.Drawing.Image)(resources.GetObject("btAdapterPlus.Image"))));
        this.btAdapterPlus.Location = new System.Drawing.Point(195, 4);
        this.btAdapterPlus.Name = "btAdapterPlus";
        this.btAdapterPlus.SetPressedImage(((System.Drawing.Image)(resources.GetObject("btAdapterPlus.PressedImage"))));
        this.btAdapterPlus.Size = new System.Drawing.Size(15, 15);
        this.btAdapterPlus.TabIndex = 298;
        this.btAdapterPlus.Click += new System.EventHandler(this.btAdapterPlus_Click);
        // 
        // lbAdapter
        // 
        this.lbAdapter.ForeColor = System.Drawing.Color.White;
        this.lbAdapter.Location = new System.Drawing.Point(14, 4);
        this.lbAdapter.Name = "lbAdapter";
        this.lbAdapter.Size = new System.Drawing.Size(135, 20);
        this.lbAdapter.Text = "Adapter";
        // 
        // lbAdapterPort
        // 
        this.lbAdapterPort.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
        this.lbAdapterPort.ForeColor = System.Drawing.Color.White;
        this.lbAdapterPort.Location = new System.Drawing.Point(165, 6);
        this.lbAdapterPort.Name = "lbAdapterPort";
        this.lbAdapterPort.Size = new System.Drawing.Size(24, 18);
        this.lbAdapterPort.Text = "1";
        this.lbAdapterPort.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // rbScales
        // 
        this.rbScales.ForeColor = System.Drawing.Color.White;
        this.rbScales.Location = new System.Drawing.Point(3, 383);
        this.rbScales.Name = "rbScales";
        this.rbScales.Size = new System.Drawing.Size(203, 20);
        this.rbScales.TabIndex = 327;
        this.rbScales.TabStop = false;
        this.rbScales.Text = StringTable.Get(-955858467);
        this.rbScales.Click += new System.EventHandler(this.rbScales_Click);
        this.rbScales.CheckedChanged += new System.EventHandler(this.rbScales_CheckedChanged);
        // 
        // panel2
        // 
        this.panel2.BackColor = System.Drawing.Color.Black;
        this.panel2.Controls.Add(this.btTrainMinus);
        this.panel2.Controls.Add(this.btTrainPlus);
        this.panel2.Controls.Add(this.lbTrainHop);
        this.panel2.Controls.Add(this.lbTrainHopValue);
        this.panel2.Controls.Add(this.cbGPS);
        this.panel2.Controls.Add(this.lbReadLdsMinus);
        this.panel2.Controls.Add(this.lbReadLdsPlus);
        this.panel2.Controls.Add(this.lbDecreaseCooldown);
        this.panel2.Controls.Add(this.lbIncreaseCooldown);
        this.panel2.Controls.Add(this.lbReadLdsValue);
        this.panel2.Controls.Add(this.lbCooldown);
        this.panel2.Controls.Add(this.lbReadLds);
        this.panel2.Controls.Add(this.lbCooldownValue);
        this.panel2.Location = new System.Drawing.Point(4, 292);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(212, 89);
        // 
        // btTrainMinus
        // 
        this.btTrainMinus.SetNormalImage(((System.Drawing.Image)(resources.GetObject("btTrainMinus.Image"))));
        this.btTrainMinus.Location = new System.Drawing.Point(147, 48);
        this.btTrainMinus.Name = "btTrainMinus";
        this.btTrainMinus.SetPressedImage(((System.Drawing.Image)(resources.GetObject("btTrainMinus.PressedImage"))));
        this.btTrainMinus.Size = new System.Drawing.Size(15, 15);
        this.btTrainMinus.TabIndex = 304;
        this.btTrainMinus.Click += new System.EventHandler(this.btTrainMinus_Click);
        // 
        // btTrainPlus
        // 
        this.btTrainPlus.SetNormalImage(((System.Drawing.Image)(resources.GetObject("btTrainPlus.Image"))));
        this.btTrainPlus.Location = new System.Drawing.Point(195, 48);
        this.btTrainPlus.Name = "btTrainPlus";
        this.btTrainPlus.SetPressedImage(((System.Drawing.Image)(resources.GetObject("btTrainPlus.PressedImage"))));
        this.btTrainPlus.Size = new System.Drawing.Size(15, 15);
        this.btTrainPlus.TabIndex = 303;
        this.btTrainPlus.Click += new System.EventHandler(this.btTrainPlus_Click);
        // 
        // lbTrainHop
        // 
        this.lbTrainHop.ForeColor = System.Drawing.Color.White;
        this.lbTrainHop.Location = new System.Drawing.Point(8, 48);
        this.lbTrainHop.Name = "lbTrainHop";
        this.lbTrainHop.Size = new System.Drawing.Size(135, 20);
        this.lbTrainHop.Text = "Load unload interval";
        // 
        // lbTrainHopValue
        // 
        this.lbTrainHopValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
        this.lbTrainHopValue.ForeColor = System.Drawing.Color.White;
        this.lbTrainHopValue.Location = new System.Drawing.Point(165, 50);
        this.lbTrainHopValue.Name = "lbTrainHopValue";
        this.lbTrainHopValue.Size = new System.Drawing.Size(24, 18);
        this.lbTrainHopValue.Text = "1";
        this.lbTrainHopValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // cbGPS
        // 
        this.cbGPS.Checked = true;
        this.cbGPS.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbGPS.ForeColor = System.Drawing.Color.White;
        this.cbGPS.Location = new System.Drawing.Point(3, 66);
        this.cbGPS.Name = "cbGPS";
        this.cbGPS.Size = new System.Drawing.Size(205, 20);
        this.cbGPS.TabIndex = 302;
        this.cbGPS.Text = "Include GPS coordinates in log";
        this.cbGPS.CheckStateChanged += new System.EventHandler(this.cbGPS_CheckStateChanged);
        // 
        // lbReadLdsMinus
        // 
        this.lbReadLdsMinus.SetNormalImage(((System.Drawing.Image)(resources.GetObject("lbReadLdsMinus.Image"))));
        this.lbReadLdsMinus.Location = new System.Drawing.Point(147, 29);
        this.lbReadLdsMinus.Name = "lbReadLdsMinus";
        this.lbReadLdsMinus.SetPressedImage(((System.Drawing.Image)(resources.GetObject("lbReadLdsMinus.PressedImage"))));
        this.lbReadLdsMinus.Size = new System.Drawing.Size(15, 15);
        this.lbReadLdsMinus.TabIndex = 301;
        this.lbReadLdsMinus.Click += new System.EventHandler(this.lbReadLdsMinus_Click);
        // 
        // lbReadLdsPlus
        // 
        this.lbReadLdsPlus.SetNormalImage(((System.Drawing.Image)(resources.GetObject("lbReadLdsPlus.Image"))));
        this.lbReadLdsPlus.Location = new System.Drawing.Point(195, 29);
        this.lbReadLdsPlus.Name = "lbReadLdsPlus";
        this.lbReadLdsPlus.SetPressedImage(((System.Drawing.Image)(resources.GetObject("lbReadLdsPlus.PressedImage"))));
        this.lbReadLdsPlus.Size = new System.Drawing.Size(15, 15);
        this.lbReadLdsPlus.TabIndex = 300;
        this.lbReadLdsPlus.Click += new System.EventHandler(this.lbReadLdsPlus_Click);
        // 
        // lbDecreaseCooldown
        // 
        this.lbDecreaseCooldown.SetNormalImage(((System.Drawing.Image)(resources.GetObject("lbDecreaseCooldown.Image"))));
        this.lbDecreaseCooldown.Location = new System.Drawing.Point(147, 9);
        this.lbDecreaseCooldown.Name = "lbDecreaseCooldown";
        this.lbDecreaseCooldown.SetPressedImage(((System.Drawing.Image)(resources.GetObject("lbDecreaseCooldown.PressedImage"))));
        this.lbDecreaseCooldown.Size = new System.Drawing.Size(15, 15);
        this.lbDecreaseCooldown.TabIndex = 299;
        this.lbDecreaseCooldown.Click += new System.EventHandler(this.lbDecreaseCooldown_Click);
        // 
        // lbIncreaseCooldown
        // 
        this.lbIncreaseCooldown.SetNormalImage(((System.Drawing.Image)(resources.GetObject("lbIncreaseCooldown.Image"))));
        this.lbIncreaseCooldown.Location = new System.Drawing.Point(195, 9);
        this.lbIncreaseCooldown.Name = "lbIncreaseCooldown";
        this.lbIncreaseCooldown.SetPressedImage(((System.Drawing.Image)(resources.GetObject("lbIncreaseCooldown.PressedImage"))));
        this.lbIncreaseCooldown.Size = new System.Drawing.Size(15, 15);
        this.lbIncreaseCooldown.TabIndex = 298;
        this.lbIncreaseCooldown.Click += new System.EventHandler(this.lbIncreaseCooldown_Click);
        // 
        // lbReadLdsValue
        // 
        this.lbReadLdsValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
        this.lbReadLdsValue.ForeColor = System.Drawing.Color.White;
        this.lbReadLdsValue.Location = new System.Drawing.Point(160, 30);
        this.lbReadLdsValue.Name = "lbReadLdsValue";
        this.lbReadLdsValue.Size = new System.Drawing.Size(36, 14);
        this.lbReadLdsValue.Text = "250";
        this.lbReadLdsValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lbCooldown
        // 
        this.lbCooldown.ForeColor = System.Drawing.Color.White;
        this.lbCooldown.Location = new System.Drawing.Point(14, 9);
        this.lbCooldown.Name = "lbCooldown";
        this.lbCooldown.Size = new System.Drawing.Size(135, 20);
        this.lbCooldown.Text = "Cooldown time:";
        // 
        // lbReadLds
        // 
        this.lbReadLds.ForeColor = System.Drawing.Color.White;
        this.lbReadLds.Location = new System.Drawing.Point(76, 28);
        this.lbReadLds.Name = "lbReadLds";
        this.lbReadLds.Size = new System.Drawing.Size(75, 20);
        this.lbReadLds.Text = "Read cycle:";
        // 
        // lbCooldownValue
        // 
        this.lbCooldownValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
        this.lbCooldownValue.ForeColor = System.Drawing.Color.White;
        this.lbCooldownValue.Location = new System.Drawing.Point(165, 11);
        this.lbCooldownValue.Name = "lbCooldownValue";
        this.lbCooldownValue.Size = new System.Drawing.Size(24, 18);
        this.lbCooldownValue.Text = "1";
        this.lbCooldownValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // rbNullScales
        // 
        this.rbNullScales.Checked = true;
        this.rbNullScales.ForeColor = System.Drawing.Color.White;
        this.rbNullScales.Location = new System.Drawing.Point(5, 271);
        this.rbNullScales.Name = "rbNullScales";
        this.rbNullScales.Size = new System.Drawing.Size(203, 20);
        this.rbNullScales.TabIndex = 325;
        this.rbNullScales.Text = "None";
        this.rbNullScales.Click += new System.EventHandler(this.rbNullScales_Click);
        this.rbNullScales.CheckedChanged += new System.EventHandler(this.rbNullScales_CheckedChanged);
        // 
        // lbScalesHeader
        // 
        this.lbScalesHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
        this.lbScalesHeader.ForeColor = System.Drawing.Color.White;
        this.lbScalesHeader.Location = new System.Drawing.Point(6, 252);
        this.lbScalesHeader.Name = "lbScalesHeader";
        this.lbScalesHeader.Size = new System.Drawing.Size(144, 20);
        this.lbScalesHeader.Text = StringTable.Get(-955857566);
        // 
        // btSelectNone
        // 
        this.btSelectNone.SetNormalImage(((System.Drawing.Image)(resources.GetObject("btSelectNone.Image"))));
        this.btSelectNone.Location = new System.Drawing.Point(125, 95);
        this.btSelectNone.Name = "btSelectNone";
        this.btSelectNone.SetPressedImage(((System.Drawing.Image)(resources.GetObject("btSelectNone.PressedImage"))));
        this.btSelectNone.Size = new System.Drawing.Size(100, 20);
        this.btSelectNone.TabIndex = 234;
        this.btSelectNone.Click += new System.EventHandler(this.btSelectNone_Click);
        // 
        // btSelectAll
        // 
        this.btSelectAll.SetNormalImage(((System.Drawing.Image)(resources.GetObject("btSelectAll.Image"))));
        this.btSelectAll.Location = new System.Drawing.Point(5, 95);
        this.btSelectAll.Name = "btSelectAll";
        this.btSelectAll.SetPressedImage(((System.Drawing.Image)(resources.GetObject("btSelectAll.PressedImage"))));
        this.btSelectAll.Size = new System.Drawing.Size(100, 20);
        this.btSelectAll.TabIndex = 233;
        this.btSelectAll.Click += new System.EventHandler(this.btSelectAll_Click);
        // 
        // lbMinus
        // 
        this.lbMinus.SetNormalImage(((System.Drawing.Image)(resources.GetObject("lbMinus.Image"))));
        this.lbMinus.Location = new System.Drawing.Point(154, 226);
        this.lbMinus.Name = "lbMinus";
        this.lbMinus.SetPressedImage(((System.Drawing.Image)(resources.GetObject("lbMinus.PressedImage"))));
        this.lbMinus.Size = new System.Drawing.Size(15, 15);
        this.lbMinus.TabIndex = 217;
        this.lbMinus.Click += new System.EventHandler(this.lbMinus_Click);
        // 
        // lbPlus
        // 
        this.lbPlus.SetNormalImage(((System.Drawing.Image)(resources.GetObject("lbPlus.Image"))));
        this.lbPlus.Location = new System.Drawing.Point(202, 226);
        this.lbPlus.Name = "lbPlus";
        this.lbPlus.SetPressedImage(((System.Drawing.Image)(resources.GetObject("lbPlus.PressedImage"))));
        this.lbPlus.Size = new System.Drawing.Size(15, 15);
        this.lbPlus.TabIndex = 216;
        this.lbPlus.Click += new System.EventHandler(this.lbPlus_Click);
        // 
        // cbContinuousRead
        // 
        this.cbContinuousRead.Checked = true;
        this.cbContinuousRead.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbContinuousRead.ForeColor = System.Drawing.Color.White;
        this.cbContinuousRead.Location = new System.Drawing.Point(4, 185);
        this.cbContinuousRead.Name = "cbContinuousRead";
        this.cbContinuousRead.Size = new System.Drawing.Size(203, 20);
        this.cbContinuousRead.TabIndex = 213;
        this.cbContinuousRead.Text = StringTable.Get(-955852055);
        this.cbContinuousRead.CheckStateChanged += new System.EventHandler(this.cbContinuousRead_CheckStateChanged);
        // 
        // cbSerialLogging
        // 
        this.cbSerialLogging.Checked = true;
        this.cbSerialLogging.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbSerialLogging.ForeColor = System.Drawing.Color.White;
        this.cbSerialLogging.Location = new System.Drawing.Point(4, 166);
        this.cbSerialLogging.Name = "cbSerialLogging";
        this.cbSerialLogging.Size = new System.Drawing.Size(203, 20);
        this.cbSerialLogging.TabIndex = 212;
        this.cbSerialLogging.Text = StringTable.Get(-955852080);
        this.cbSerialLogging.CheckStateChanged += new System.EventHandler(this.cbSerialLogging_CheckStateChanged);
        // 
        // lbSnapMultiMinus
        // 
        this.lbSnapMultiMinus.SetNormalImage(((System.Drawing.Image)(resources.GetObject("lbSnapMultiMinus.Image"))));
        this.lbSnapMultiMinus.Location = new System.Drawing.Point(147, 145);
        this.lbSnapMultiMinus.Name = "lbSnapMultiMinus";
        this.lbSnapMultiMinus.SetPressedImage(((System.Drawing.Image)(resources.GetObject("lbSnapMultiMinus.PressedImage"))));
        this.lbSnapMultiMinus.Size = new System.Drawing.Size(15, 15);
        this.lbSnapMultiMinus.TabIndex = 211;
        this.lbSnapMultiMinus.Click += new System.EventHandler(this.lbSnapMultiMinus_Click);
        // 
        // lbSnapMultiPlus
        // 
        this.lbSnapMultiPlus.SetNormalImage(((System.Drawing.Image)(resources.GetObject("lbSnapMultiPlus.Image"))));
        this.lbSnapMultiPlus.Location = new System.Drawing.Point(192, 145);
        this.lbSnapMultiPlus.Name = "lbSnapMultiPlus";
        this.lbSnapMultiPlus.SetPressedImage(((System.Drawing.Image)(resources.GetObject("lbSnapMultiPlus.PressedImage"))));
        this.lbSnapMultiPlus.Size = new System.Drawing.Size(15, 15);
        this.lbSnapMultiPlus.TabIndex = 210;
        this.lbSnapMultiPlus.Click += new System.EventHandler(this.lbSnapMultiPlus_Click);
        // 
        // btBrowse
        // 
        this.btBrowse.SetNormalImage(((System.Drawing.Image)(resources.GetObject("btBrowse.Image"))));
        this.btBrowse.Anchor = System.Windows.Forms.AnchorStyles.Right
            | System.Windows.Forms.AnchorStyles.Top;
        this.btBrowse.Location = new System.Drawing.Point(205, 23);
        this.btBrowse.Name = "btBrowse";
        this.btBrowse.SetPressedImage(((System.Drawing.Image)(resources.GetObject("btBrowse.PressedImage"))));
        this.btBrowse.Size = new System.Drawing.Size(20, 20);
        this.btBrowse.TabIndex = 209;
        this.btBrowse.Click += new System.EventHandler(this.btBrowse_Click);
        // 
        // panelSplash
        // 
        this.panelSplash.BackColor = System.Drawing.Color.Black;
        this.panelSplash.Controls.Add(this.lbSplashAbout);
        this.panelSplash.Dock = System.Windows.Forms.DockStyle.Top;
        this.panelSplash.Location = new System.Drawing.Point(0, 0);
        this.panelSplash.Name = "panelSplash";
        this.panelSplash.Size = new System.Drawing.Size(240, 40);
        this.panelSplash.Visible = false;
        // 
        // lbSplashAbout
        // 
        this.lbSplashAbout.Anchor = System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Right;
        this.lbSplashAbout.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
        this.lbSplashAbout.ForeColor = System.Drawing.Color.White;
        this.lbSplashAbout.Location = new System.Drawing.Point(4, 9);
        this.lbSplashAbout.Name = "lbSplashAbout";
        this.lbSplashAbout.Size = new System.Drawing.Size(233, 20);
        this.lbSplashAbout.TabIndex = 0;
        this.lbSplashAbout.Text = "John Sample";
        this.lbSplashAbout.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.lbSplashAbout.Click += new System.EventHandler(this.lbSplashAbout_Click);
        // 
        // timerAbout
        // 
        this.timerAbout.Interval = 500;
        this.timerAbout.Tick += new System.EventHandler(this.timerAbout_Tick);
        // 
        // MainForm3
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.Black;
        this.ClientSize = new System.Drawing.Size(240, 600);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.panel3);
        this.Controls.Add(this.panelSplash);
        this.ForeColor = System.Drawing.Color.White;
        this.Menu = this.mainMenu;
        this.Name = "OptionsForm";
        this.Text = "Settings";
        this.Load += new System.EventHandler(this.MainForm3_Load);
        this.panel3.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.panelScales.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.panelSplash.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.MenuItem menuItem3;
    private System.Windows.Forms.Label lbLatitude;
    private System.Windows.Forms.TextBox tbFileLocation;
    private System.Windows.Forms.SaveFileDialog saveFileDialog;
    private System.Windows.Forms.Label lbVersion;
    private System.Windows.Forms.Label lbFormatSelection;
    private System.Windows.Forms.ComboBox cbFormat;
    private System.Windows.Forms.CheckBox cbGrouping;
    private System.Windows.Forms.CheckBox cbGroupingOn;
    private System.Windows.Forms.Label lbPortLabel;
    private System.Windows.Forms.Label lbSnapHeader;
    private System.Windows.Forms.Label lbSnap;
    private System.Windows.Forms.Label lbSnapMulti;
    private System.Windows.Forms.Label lbSnapMultiCaption;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label lbScaleTag;
    private System.Windows.Forms.ComboBox cbScales;
    private System.Windows.Forms.Panel panelScales;
    private ImageButton2 btAdapterMinus;
    private ImageButton2 btAdapterPlus;
    private System.Windows.Forms.Label lbAdapter;
    private System.Windows.Forms.Label lbAdapterPort;
    private System.Windows.Forms.RadioButton rbScales;
    private System.Windows.Forms.Panel panel2;
    private ImageButton2 btTrainMinus;
    private ImageButton2 btTrainPlus;
    private System.Windows.Forms.Label lbTrainHop;
    private System.Windows.Forms.Label lbTrainHopValue;
    private System.Windows.Forms.CheckBox cbGPS;
    private ImageButton2 lbReadLdsMinus;
    private ImageButton2 lbReadLdsPlus;
    private ImageButton2 lbDecreaseCooldown;
    private ImageButton2 lbIncreaseCooldown;
    private System.Windows.Forms.Label lbReadLdsValue;
    private System.Windows.Forms.Label lbCooldown;
    private System.Windows.Forms.Label lbReadLds;
    private System.Windows.Forms.Label lbCooldownValue;
    private System.Windows.Forms.RadioButton rbNullScales;
    private System.Windows.Forms.Label lbScalesHeader;
    private ImageButton2 btSelectNone;
    private ImageButton2 btSelectAll;
    private ImageButton2 lbMinus;
    private ImageButton2 lbPlus;
    private System.Windows.Forms.CheckBox cbContinuousRead;
    private System.Windows.Forms.CheckBox cbSerialLogging;
    private ImageButton2 lbSnapMultiMinus;
    private ImageButton2 lbSnapMultiPlus;
    private ImageButton2 btBrowse;
    private System.Windows.Forms.Panel panelSplash;
    private System.Windows.Forms.LinkLabel lbSplashAbout;
    private System.Windows.Forms.Timer timerAbout;
}
