/*
 * Main window of a desktop manager for a connected Android device. It draws its own borderless
 * frame and moves or resizes itself by mouse. Nav buttons switch tab pages, but only while a
 * current device is set. On load it starts the music scan, activation and version workers.
 * Activation success leads to LoadData, the device dialog, LoadUCMain and then
 * ucMain_ChangeDeviceSmsSocket, which starts bgwReceive to hold a socket to the device over USB
 * through adb forwarding, Wi-Fi or Bluetooth. Incoming packets become SMS windows or sync requests
 * for bgwSync, and sync status goes back through bgwSendMsg. State is shared through
 * SingletonProvider<Common>.Instance.CurrentDevice, the token/ip pair, UCShareSync.isSync and
 * isNotChanged, and drive events feed bgwArriveDevice and bgwRemoveDevice.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Telrilin.DesktopManager.Framework;
using Telrilin.DesktopManager.Framework.Util;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Network.AndroidImpl;
using Telrilin.DesktopManager.Contacts;
using Telrilin.DesktopManager.Media;
using Telrilin.DesktopManager.Framework.Service;
using Telrilin.DesktopManager.Framework.DeviceManager;
using Telrilin.DesktopManager.Framework.Activation;
using Telrilin.DesktopManager.Framework.Updater;
using Telrilin.DesktopManager.Sync;
using Telrilin.AudioPlayer;
using System.Threading;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net.Sockets;
using Telrilin.DesktopManager.Framework.Setting;
using Setting = Telrilin.DesktopManager.Framework.Setting;
using Telrilin.DesktopManager.Framework.XML;
using Telrilin.DesktopManager.Core.Preferences;
using Telrilin.DesktopManager.Framework.Util.Music;
using Telrilin.DesktopManager.ContactSyncWithOutlook;
using System.Net;
using System.Diagnostics;

namespace Telrilin.DesktopManager.Core
{
    // The desktop manager's Outlook sync is CalleDor's, which has its members.
    using SyncService = CalleDor.Sync.SyncService;

    public partial class MainForm : Form
    {
        //***********************************************New UI Information start******************************************
        private bool isNotChanged = true;
        private const bool isSupportWifiConnect = true;

        /// <summary>
        /// Thickness in pixels of the edge grips: MainForm_Paint uses it for the corner squares R1,
        /// R3, R7 and R9 and for the width or height of the side strips.
        /// </summary>
        private int VIRTUALBORDER = 4;
        /// <summary>
        /// RESIZESTART and RESIZEDESTINATION are screen points taken at press and at the latest
        /// move. MOUSEPOS is a client point: the hover position while the button is up, and the
        /// grab offset while moving.
        /// </summary>
        private Point RESIZESTART, RESIZEDESTINATION, MOUSEPOS;
        /// <summary>
        /// R0 is the form's Bounds captured on every MouseMove; MouseUp applies the resize to it.
        /// R1 to R9 split the client area into a 3×3 grid: four corners, four edge strips and the
        /// interior R5.
        /// </summary>
        private Rectangle R0, R1, R2, R3, R4, R5, R6, R7, R8, R9;
        /// <summary>
        /// Gates all of the custom frame drawing in MainForm_Paint; layout and grip rectangles are
        /// computed whether or not it is set.
        /// </summary>
        private bool SETBACKGROUND = true;
        /// <summary>
        /// At most one mode is active between press and release. MouseDown sets ISMOVING or
        /// ISREZISING together with one direction flag, and MouseUp clears every flag.
        /// </summary>
        private bool ISMOVING = false;
        private bool ISREZISING = false;
        private bool ISRESIZINGLEFT = false;
        private bool ISRESIZINGRIGHT = false;
        private bool ISRESIZINGTOP = false;
        private bool ISRESIZINGBOTTOM = false;
        private bool ISRESIZINGTOPRIGHT = false;
        private bool ISRESIZINGTOPLEFT = false;
        private bool ISRESIZINGBOTTOMRIGHT = false;
        private bool ISRESIZINGBOTTOMLEFT = false;
        private Rectangle drawRect = new Rectangle();
        /// <summary>
        /// Serial of the device the receive loop was last started for, written by Init. LoadUCMain
        /// and ucMain_ChangeDeviceSmsSocket compare the current device's serial with it so the
        /// socket is restarted only when the device really changes.
        /// </summary>
        private string deviceSerialNumber = "";
        /// <summary>
        /// Prefix that marks an incoming SMS packet in Conn; the ten header digits follow right
        /// after it.
        /// </summary>
        private string head = "nsnew#:";
        /// <summary>
        /// True while no NewMessageForm is open. bgwReceive_ProgressChanged creates one and clears
        /// this flag, and form_FormClosed sets it again, so unmatched incoming messages pile into
        /// one window.
        /// </summary>
        private bool isClosed = true;
        /// <summary>
        /// Open chat windows. They are added when a send window opens and removed on close, and
        /// incoming SMS are routed to the window whose contacts match the sender.
        /// </summary>
        private List<SMSChatForm> msgForms = new List<SMSChatForm>();
        /// <summary>
        /// Result of the activation worker; RunWorkerCompleted reads it to decide between the
        /// account dialog and LoadData.
        /// </summary>
        private bool isActivated = false;
        /// <summary>
        /// Address of the device side of a sync that arrived as a three-part request. When it is
        /// non-empty, bgwSendMsg sends status to this address instead of using the token-only
        /// overload.
        /// </summary>
        string ip = "";
        /// <summary>
        /// Session token of the running sync. bgwSync, bgwAuto and requiredCheckForSync all write
        /// it, and progress is forwarded to the device only while it is non-empty.
        /// </summary>
        string token = "";
        /// <summary>
        /// Set as soon as the activation worker starts and cleared only if it throws. The
        /// completion handler offers the account dialog only when this is still true.
        /// </summary>
        private bool isLoadSetting = false;

        /// <summary>
        /// Module name looked up in the activated-modules setting by
        /// UserActivation.DecodeModuleInfo to decide isSupportSync.
        /// </summary>
        private const string OUTLOOK_SYNC_MODULE_NAME = "MB4Outlook";
        //***********************************************New UI Information end********************************************

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(HandleRef hWnd, int nIndex);

        /// <summary>
        /// GetWindowLong and SetWindowLong are used together in the constructor to read the
        /// window's style value, OR in one flag and write it back.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Port on the device side. Wi-Fi connects straight to it, and the USB path forwards pcPort
        /// on this machine to it through adb.
        /// </summary>
        private static int devicePort = 12065;
        /// <summary>
        /// Local port that adb forwards to devicePort for USB connections; Init then connects to
        /// the loopback address on it.
        /// </summary>
        private static int pcPort = 12036;

        /// <summary>
        /// Service GUID of the Bluetooth endpoint that Conn connects to when the connection type is
        /// Bluetooth.
        /// </summary>
        public static string SMS_UUID = "de434434-0f3a-4a03-98b1-011dae0e1732";

        /// <summary>
        /// Three prefixes Conn checks after the SMS prefix. The first leads to SendHostInfo
        /// (progress 50), the second starts bgwSync (progress 45) and the third cancels it
        /// (progress 40).
        /// </summary>
        private static readonly string shareSyncHostHead = "mbforiss#:";
        private static readonly string shareSyncStartSyncHead = "mbforissst#:";
        private static readonly string shareSyncCancelSyncHead = "mbforisscs#:";

        /// <summary>
        /// Shared window for incoming messages that match no open chat window; it is valid only
        /// while isClosed is false.
        /// </summary>
        private NewMessageForm form = null;
        /// <summary>
        /// Non-null from the moment bgwGetDevices_DoWork creates the device dialog until its
        /// completion handler clears it. Drive events return early while it is set, and
        /// bgwVersion_DoWork waits on it.
        /// </summary>
        private LoadDeviceForm loadFrom = null;

        /// <summary>
        /// Nav button currently shown as selected, plus its original NormalImage. changeSelection
        /// puts that image back when another button is chosen.
        /// </summary>
        private ImageButton selectedButton;
        private Image selectedButtonNormalImage = null;

        /// <summary>
        /// Device that was current when its removal was detected. IsLoadPage uses it together with
        /// isRemoving to send the user to the device page.
        /// </summary>
        private Device current = null;
        private ContactSyncService syncService = null;

        /// <summary>
        /// Socket to the device, owned by the receive loop in Conn. ucMain_ChangeDeviceSmsSocket
        /// shuts it down from the UI thread to break a blocking Receive. Event handlers that take a
        /// sender parameter hide this field, so only methods without that parameter touch it.
        /// </summary>
        private Socket sender = null;

        //Set window style
        public MainForm()
        {
            // Controls must exist before the style and size changes below. Reading this.Handle
            // forces the native window to be created.
            InitializeComponent();

            // Any failure while styling is swallowed, so the form still opens with the designer's
            // settings.
            try
            {
                // Flag bit that is ORed into the existing style value read back below; the other
                // style bits are kept.
                int nbFlags = 0x00080000;

                // add system menu with resize command 
                this.FormBorderStyle = FormBorderStyle.None;
                // Index -16 is read and written back with the extra flag, so the value is changed
                // rather than replaced.
                int cs = GetWindowLong(new HandleRef(this, this.Handle), -16);
                SetWindowLong(new HandleRef(this, this.Handle), -16, cs | nbFlags);

                // Explicit size set after InitializeComponent; the MinimumSize and MaximumSize
                // from the designer and from MainForm_Load still apply.
                this.Width = 972;
                this.Height = 631;

                // The whole frame is painted by MainForm_Paint, so user paint plus double
                // buffering keep the repeated image drawing from flickering.
                this.DoubleBuffered = true;
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.DoubleBuffer, true);
                FileOPert.Append(Constant.LOG_FILE_NAME, "111000");
            }
            catch
            {
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Maximizing is limited to the primary screen's working area, which replaces the
            // designer's 1000×700 limit.
            this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width,
                                        Screen.PrimaryScreen.WorkingArea.Height);
            //Bounding box of the resizable area
            drawRect = new Rectangle(Location, Size);

            // Both pages get a fixed 980×530 size from PaintUC before any device data loads.
            PaintUC(ucMain);
            PaintUC(ucWelcome1);
            // Workers, drive detection and extra handlers are hooked only at run time, so the
            // designer can open the form without starting them.
            if (!this.DesignMode)
            {
                // Drive arrival and removal events drive device discovery through OnDriveArrived
                // and OnDriveRemoved.
                driveDetector = new DriveDetector();
                driveDetector.DeviceArrived += new DriveDetectorEventHandler(OnDriveArrived);
                driveDetector.DeviceRemoved += new DriveDetectorEventHandler(OnDriveRemoved);
                ucWelcome1.ConnectReturnStart += new UCWelcome.ConnectReturnHandler(ucWelcome1_ConnectReturnStart);
                // Each count label on the home page and its icon open the matching page through
                // the same path as the nav button.
                ucMain.lbContactCount.Click += new EventHandler(lbContactCount_Click);
                ucMain.pbContactCount.Click += new EventHandler(lbContactCount_Click);
                ucMain.lbSMSCount.Click += new EventHandler(lbSMSCount_Click);
                ucMain.pbSMSCount.Click += new EventHandler(lbSMSCount_Click);
                ucMain.lbAppCount.Click += new EventHandler(lbAppCount_Click);
                ucMain.pbAppCount.Click += new EventHandler(lbAppCount_Click);
                ucMain.lbImageCount.Click += new EventHandler(lbImageCount_Click);
                ucMain.pbImageCount.Click += new EventHandler(lbImageCount_Click);
                ucMain.lbMusicCount.Click += new EventHandler(lbMusicCount_Click);
                ucMain.pbMusicCount.Click += new EventHandler(lbMusicCount_Click);
                ucMain.lbVideoCount.Click += new EventHandler(lbVideoCount_Click);
                ucMain.pbVideoCount.Click += new EventHandler(lbVideoCount_Click);
                // The song list controls the player in the music page's bottom row.
                ucSong1.SetPlayer(mpMusicPlayer);

                ucWelcome1.To_Main_Click += new UCWelcome.MainHander(ucWelcome1_To_Main_Click);
                ucMain.OpenChangeDevicePage_Click += new UCMain.OpenChangeDevicePage(ucMain_OpenChangeDevicePage_Click);

                try
                {
                    // CancelAsync only asks the worker to stop, so the second IsBusy check skips
                    // the start if the old run is still going.
                    if (bgwScanMusic.IsBusy)
                    {
                        bgwScanMusic.CancelAsync();
                    }
                    if (!bgwScanMusic.IsBusy)
                    {
                        bgwScanMusic.RunWorkerAsync();
                    }
                }
                catch
                {
                }

                // Activation runs first; its completion handler calls LoadData, which opens the
                // device dialog.
                if (!bgwDoActivation.IsBusy)
                {
                    bgwDoActivation.RunWorkerAsync();
                }
            }

            // ClientRectangle.Y is always 0, so Ytitle is 37: every nav button's top edge sits 37
            // px from the top of the form.
            int Ytitle = ClientRectangle.Y + 89 - 52;

            // Pages are sized from the form: for a 1000×650 form, the width is 1000 − 19 + 14 =
            // 995 and the height is 650 − 89 − 33 + 24 = 552. tcMain gets the same numbers in
            // MainForm_Paint.
            tpHome.Width = this.Width - 19+14;
            tpHome.Height = this.Height - 89 - 33 + 24;

            tpWelcome.Width = this.Width - 19+14;
            tpWelcome.Height = this.Height - 89 - 33 + 24;

            btnHome.Location = new Point(this.ClientRectangle.X + 20, Ytitle);
            // Each button is 59 wide with a 3 px gap, a step of 62. btnHome is at x 20 and
            // ibbraraRex ends up at 20 + 9 × 62 = 578.
            this.btnApp.Location = new Point(this.btnHome.Location.X + 59 + 3, Ytitle);
            this.btnFile.Location = new Point(this.btnApp.Location.X + 59 + 3, Ytitle);
            this.btnImage.Location = new Point(this.btnFile.Location.X + 59 + 3, Ytitle);
            this.btnVideo.Location = new Point(this.btnImage.Location.X + 59 + 3, Ytitle);
            this.btnMuisic.Location = new Point(this.btnVideo.Location.X + 59 + 3, Ytitle);
            this.btnContacts.Location = new Point(this.btnMuisic.Location.X + 59 + 3, Ytitle);
            this.btnMessage.Location = new Point(this.btnContacts.Location.X + 59 + 3, Ytitle);
            this.btnCallHistory.Location = new Point(this.btnMessage.Location.X + 59 + 3, Ytitle);
            this.ibbraraRex.Location = new Point(this.btnCallHistory.Location.X + 59 + 3, Ytitle);

                // Version checking starts last. Its worker waits until the device dialog is gone
                // before the update prompt can appear.
                try
                {
                    if (!bgwVersion.IsBusy)
                    {
                        bgwVersion.RunWorkerAsync();
                    }
                }
                catch { }
        }
        /// <summary>
        /// Re-runs layout on every paint: window shape, tab control bounds, the nine grip
        /// rectangles and, when SETBACKGROUND is set, the tiled frame images and labels.
        /// </summary>
        private void MainForm_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The region is rebuilt on every paint so the rounded outline follows the current
                // size after a resize.
                Roundcorner();

                // tcMain is placed at (1, 71) with the same size formula as the pages in
                // MainForm_Load.
                tcMain.Location = new Point(this.ClientRectangle.X + 1, this.ClientRectangle.Y + 89 - 18);
                tcMain.Width = this.Width - 19+14;
                tcMain.Height = this.Height - 89 - 33+24;
                // The clip rectangle starts at the page's Left and Top inside the tab control,
                // which the designer puts at (4, 22). The tab header strip therefore falls outside
                // the region and only page content shows, while the nav buttons select tabs in its
                // place.
                tcMain.Region = new Region
                    (new RectangleF
                    (this.tpHome.Left, this.tpHome.Top, this.tcMain.Width, this.tcMain.Height));

                //Draw borderRect
                R1 = new Rectangle(new Point(this.ClientRectangle.X, this.ClientRectangle.Y),
                                   new Size(VIRTUALBORDER, VIRTUALBORDER));
                // For a 980×600 client area and a border of 4: R1 is (0,0,4,4), R2 is (4,0,972,4)
                // and R3 is (976,0,4,4). R4, R5 and R6 are 592 high starting at y 4, and R7, R8
                // and R9 are at y 596. The nine cells tile the client area without overlap.
                R2 = new Rectangle(new Point(this.ClientRectangle.X + R1.Width, this.ClientRectangle.Y),
                                   new Size(this.ClientRectangle.Width - R1.Width * 2, R1.Height));
                R3 = new Rectangle(new Point(this.ClientRectangle.X + R1.Width + R2.Width, this.ClientRectangle.Y),
                                   new Size(VIRTUALBORDER, VIRTUALBORDER));
                R4 = new Rectangle(new Point(this.ClientRectangle.X, this.ClientRectangle.Y + R1.Height),
                                   new Size(R1.Width, this.ClientRectangle.Height - R1.Width * 2));
                R5 = new Rectangle(new Point(this.ClientRectangle.X + R4.Width, this.ClientRectangle.Y + R1.Height),
                                   new Size(R2.Width, R4.Height));
                R6 = new Rectangle(new Point(this.ClientRectangle.X + R4.Width + R5.Width, this.ClientRectangle.Y + R1.Height),
                                   new Size(R3.Width, R4.Height));
                R7 = new Rectangle(new Point(this.ClientRectangle.X, this.ClientRectangle.Y + R1.Height + R4.Height),
                                   new Size(VIRTUALBORDER, VIRTUALBORDER));
                R8 = new Rectangle(new Point(this.ClientRectangle.X + R7.Width, this.ClientRectangle.Y + R1.Height + R4.Height),
                                   new Size(this.ClientRectangle.Width - R7.Width * 2, R7.Height));
                R9 = new Rectangle(new Point(this.ClientRectangle.X + R7.Width + R8.Width, this.ClientRectangle.Y + R1.Height + R4.Height),
                                   new Size(VIRTUALBORDER, VIRTUALBORDER));

                // Left column: corner image, a 6 px texture strip from y 89 down to Height − 33,
                // and the bottom corner image. The right side mirrors it with a 10 px strip.
                if (SETBACKGROUND)
                {
                    Graphics lg = e.Graphics;
                    //handle the left padding
                    Image lfimg = global::Telrilin.DesktopManager.Core.Properties.Resources.lefttop_nav;
                    lg.DrawImage(lfimg, new Point(ClientRectangle.X, ClientRectangle.Y));
                    Image lfbg = global::Telrilin.DesktopManager.Core.Properties.Resources.left_line_bg;
                    // A texture brush tiles from the drawing origin, so the strips that don't
                    // start at x 0 are drawn after TranslateTransform. That puts the tile's first
                    // pixel at the strip's top-left corner, and ResetTransform follows right
                    // after.
                    TextureBrush lfTBrush = new TextureBrush(lfbg);
                    //variant content height
                    lg.FillRectangle(lfTBrush, new Rectangle(ClientRectangle.X,
                                                      ClientRectangle.Y + 89,
                                                      6,
                                                      this.Height - 89 - 33));
                    Image lgimg = global::Telrilin.DesktopManager.Core.Properties.Resources.leftbottom_nav;
                    lg.DrawImage(lgimg, new Point(ClientRectangle.X, ClientRectangle.Y + (this.Height - 33)));

                    //handle the right padding
                    Image rftimg = global::Telrilin.DesktopManager.Core.Properties.Resources.righttop_nav;
                    lg.DrawImage(rftimg, new Point(ClientRectangle.X + this.Width - 9, ClientRectangle.Y));
                    Image rfbg = global::Telrilin.DesktopManager.Core.Properties.Resources.right_line_bg;
                    TextureBrush rfTBrush = new TextureBrush(rfbg);


                    //***********************shift************************
                    lg.TranslateTransform(ClientRectangle.X + this.Width - 10, ClientRectangle.Y + 89);
                    lg.FillRectangle(rfTBrush, new Rectangle(0,
                                                      0,
                                                      10,
                                                      this.Height - 89 - 33));
                    lg.ResetTransform();
                    //***************================================

                    Image rgimg = global::Telrilin.DesktopManager.Core.Properties.Resources.rightbottom_nav;
                    lg.DrawImage(rgimg, new Point(ClientRectangle.X + this.Width - 9, ClientRectangle.Y + (this.Height - 33)));

                    #region handle the middle part
                    // The 813 px centre image sits between two 9 px margins, and the rest is split
                    // between texture fills on each side. For Width 1000: extraWidth is 169,
                    // oWidth is 84 and circleWidth is 85. The left fill covers x 9–94, the image
                    // starts at 94, and the right fill runs from 907 for 84 px to 991.
                    int extraWidth = this.Width - 18 - 813;
                    int oWidth = extraWidth / 2;
                    int circleWidth = oWidth;
                    if (extraWidth % 2 != 0)
                        circleWidth++;

                    //draw the middle top padding.
                    Image mftimg = global::Telrilin.DesktopManager.Core.Properties.Resources.middletop_nav;
                    // The same brush fills both sides of the top band; only the left fill takes
                    // the odd pixel.
                    TextureBrush mftTBrush = new TextureBrush(mftimg);
                    //variant content width
                    lg.FillRectangle(mftTBrush, new Rectangle(ClientRectangle.X + 9,
                                                      ClientRectangle.Y,
                                                      circleWidth,
                                                      89));

                    Image mftImg = global::Telrilin.DesktopManager.Core.Properties.Resources.middletop_image_nav;
                    lg.DrawImage(mftImg, new Point(ClientRectangle.X + 9 + circleWidth, ClientRectangle.Y));

                    lg.FillRectangle(mftTBrush, new Rectangle(ClientRectangle.X + 9 + circleWidth + 813,
                                              ClientRectangle.Y,
                                              oWidth,
                                              89));

                    //draw the middle bottom padding.
                    Image mfbimg = global::Telrilin.DesktopManager.Core.Properties.Resources.bottom_middle_nav;
                    // The bottom band repeats the top band's split at height 33, starting at
                    // Height − 33.
                    TextureBrush mfbTBrush = new TextureBrush(mfbimg);

                    //variant content width
                    //***********************shift************************
                    lg.TranslateTransform(ClientRectangle.X + 9, ClientRectangle.Y + (this.Height -33));
                    lg.FillRectangle(mfbTBrush, new Rectangle(0,
                                              0,
                                              circleWidth,
                                              33));
                    lg.ResetTransform();
                    //***************================================

                    Image mfbImg = global::Telrilin.DesktopManager.Core.Properties.Resources.middlebottom_image_nav;
                    lg.DrawImage(mfbImg, new Point(ClientRectangle.X + 9 + circleWidth, ClientRectangle.Y + (this.Height - 33)));

                    //***********************shift************************
                    lg.TranslateTransform(ClientRectangle.X + 9 + circleWidth + 813, ClientRectangle.Y + (this.Height - 33));
                    lg.FillRectangle(mfbTBrush, new Rectangle(0,
                                              0,
                                              oWidth,
                                              33));
                    lg.ResetTransform();
                    //***************================================

                    #endregion

                    //Put control into the graphic
                    this.pbSearch.Location = new Point(this.Width - 228, this.ClientRectangle.Y + 50 + 1);
                    // Search controls are pinned to the right edge on each paint: the image at
                    // Width − 228, the text box 10 px further right with its border removed so it
                    // sits inside that image, and the search icon at Width − 78.
                    this.txtSearch.Location = new Point(this.Width - 218, this.ClientRectangle.Y + 50 + 7);
                    this.txtSearch.Height=32;
                    this.txtSearch.BorderStyle = BorderStyle.None;
                    this.imageBtnSearch.Location = new Point(this.Width - 78, this.ClientRectangle.Y + 50 + 7);


                    // Title and footer strings are drawn straight onto the frame: the title
                    // roughly centred at the top, the version text at the left of the bottom band
                    // and the notice starting 380 px from the right edge.
                    lg.DrawString("Brinovan", new Font("Times New Roman", 12, FontStyle.Bold), Brushes.Gray,
                                  this.Width / 2 - 40, this.ClientRectangle.Y + 10);

                    lg.DrawString("V2.1.1.11", new Font("Times New Roman", 9),
                                  Brushes.Gray, this.ClientRectangle.X + 9 + 10, ClientRectangle.Y + (this.Height - 33) + 10);
                    lg.DrawString("Copyright © 2011 Northwind Labs. All Rights Reserved.", new Font("Times New Roman", 9),
                                  Brushes.Gray, this.ClientRectangle.X + (this.Width - 380), ClientRectangle.Y + (this.Height - 33) + 10);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds one closed path with a differently sized arc at each corner: diameters 10
        /// top-left, 11 top-right, 19 bottom-right and 14 bottom-left. Anything outside the path is
        /// clipped from the window.
        /// </summary>
        protected void Roundcorner()
        {
            System.Drawing.Drawing2D.GraphicsPath temp = new System.Drawing.Drawing2D.GraphicsPath();
            // Top corners
            temp.StartFigure();
            // Arc angles are in degrees clockwise from the positive x axis, so 180 to 270 draws
            // the top-left quarter.
            temp.AddArc(0, 0, 10, 10, 180, 90);
            temp.AddLine(10, 0, Width - 10, 0);
            temp.AddArc(Width - 11, 0, 11, 11, 270, 90);
            // Right corners
            temp.AddLine(Width, 11, Width, Height - 11);
            temp.AddArc(Width - 19, Height - 19, 19, 19, 0, 90);
            // bottom right
            temp.AddLine(Width - 19, Height, 19, Height);
            temp.AddArc(0, Height - 14, 14, 14, 90, 90);
            temp.CloseFigure();
            this.Region = new System.Drawing.Region(temp);
        }
        /// <summary>
        /// Uses MOUSEPOS from the last hover MouseMove, not the press point, to pick the grid cell.
        /// The cells don't overlap, so at most one branch fires.
        /// </summary>
        private void MainForm_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    {
                        //R1 - Top Left
                        if (R1.Contains(MOUSEPOS))
                        {
                            ISREZISING = true;
                            ISRESIZINGTOPLEFT = true;
                            RESIZESTART = this.PointToScreen(new Point(e.X, e.Y));
                        }
                        //R2 - Top
                        if (R2.Contains(MOUSEPOS))
                        {
                            ISREZISING = true;
                            ISRESIZINGTOP = true;
                            RESIZESTART = this.PointToScreen(new Point(e.X, e.Y));
                        }
                        //R3 - Top Right
                        if (R3.Contains(MOUSEPOS))
                        {
                            ISREZISING = true;
                            ISRESIZINGTOPRIGHT = true;
                            RESIZESTART = this.PointToScreen(new Point(e.X, e.Y));
                        }
                        //R4 - Left
                        if (R4.Contains(MOUSEPOS))
                        {
                            ISREZISING = true;
                            ISRESIZINGLEFT = true;
                            RESIZESTART = this.PointToScreen(new Point(e.X, e.Y));
                        }
                        //R5 - Interior
                        if (R5.Contains(MOUSEPOS))
                        {
                            // Pressing in the interior starts a move. MOUSEPOS becomes the grab
                            // offset in client coordinates, and MouseMove keeps that point under
                            // the cursor.
                            ISMOVING = true;
                            ISREZISING = false;
                            MOUSEPOS = new Point(e.X, e.Y);
                            this.Cursor = Cursors.SizeAll;
                        }
                        //R6 - Right
                        if (R6.Contains(MOUSEPOS))
                        {
                            ISREZISING = true;
                            ISRESIZINGRIGHT = true;
                            RESIZESTART = this.PointToScreen(new Point(e.X, e.Y));
                        }
                        //R7 - Bottom Left
                        if (R7.Contains(MOUSEPOS))
                        {
                            ISREZISING = true;
                            ISRESIZINGBOTTOMLEFT = true;
                            RESIZESTART = this.PointToScreen(new Point(e.X, e.Y));
                        }
                        //R8 - Bottom
                        if (R8.Contains(MOUSEPOS))
                        {
                            ISREZISING = true;
                            ISRESIZINGBOTTOM = true;
                            RESIZESTART = this.PointToScreen(new Point(e.X, e.Y));
                        }
                        //R9 - Bottom Right
                        if (R9.Contains(MOUSEPOS))
                        {
                            ISREZISING = true;
                            ISRESIZINGBOTTOMRIGHT = true;
                            RESIZESTART = this.PointToScreen(new Point(e.X, e.Y));
                        }
                        break;
                    }
            }
        }
        private void MainForm_MouseMove(object sender, MouseEventArgs e)
        {
            // Updated on every move, with or without a button held, so MouseUp always has the
            // latest screen point.
            RESIZEDESTINATION = this.PointToScreen(new Point(e.X, e.Y));
            //remember starting position of form
            R0 = this.Bounds;

            // While a button is held the form has mouse capture, so moves outside the window still
            // arrive here.
            if (this.Capture)
            {
                //Moving Block
                if (ISMOVING)
                {
                    //Prevent resizing while moving
                    ISREZISING = false;
                    // Screen cursor minus grab offset: grabbing at client (300, 40) with the
                    // cursor at screen (800, 240) puts the form at (500, 200). No title bar means
                    // the client origin equals the window origin.
                    this.Location = new Point(MousePosition.X - MOUSEPOS.X, MousePosition.Y - MOUSEPOS.Y);
                }
                //Resizing Block
                if (ISREZISING)
                {
                    //Prevent moving while resizing
                    ISMOVING = false;
                }
            }
            else
            {
                // With no button held, the cursor shape is set from the cell under the mouse, and
                // MOUSEPOS is stored for the next MouseDown.
                MOUSEPOS = new Point(e.X, e.Y);
                //R1 - Top Left
                if (R1.Contains(MOUSEPOS))
                {
                    this.Cursor = Cursors.SizeNWSE;
                }
                //R2 - Top
                if (R2.Contains(MOUSEPOS))
                {
                    this.Cursor = Cursors.SizeNS;
                }
                //R3 - Top Right
                if (R3.Contains(MOUSEPOS))
                {
                    this.Cursor = Cursors.SizeNESW;
                }
                //R4 - Left
                if (R4.Contains(MOUSEPOS))
                {
                    this.Cursor = Cursors.SizeWE;
                }
                //R5 - Interior
                if (R5.Contains(MOUSEPOS))
                {
                    this.Cursor = Cursors.Default;
                }
                //R6 - Right
                if (R6.Contains(MOUSEPOS))
                {
                    this.Cursor = Cursors.SizeWE;
                }
                //R7 - Bottom Left
                if (R7.Contains(MOUSEPOS))
                {
                    this.Cursor = Cursors.SizeNESW;
                }
                //R8 - Bottom
                if (R8.Contains(MOUSEPOS))
                {
                    this.Cursor = Cursors.SizeNS;
                }
                //R9 - Bottom Right
                if (R9.Contains(MOUSEPOS))
                {
                    this.Cursor = Cursors.SizeNWSE;
                }
            }
        }
        /// <summary>
        /// A resize happens once, on release; there is no live preview. The delta is
        /// RESIZEDESTINATION minus RESIZESTART, applied to the R0 bounds.
        /// </summary>
        private void MainForm_MouseUp(object sender, MouseEventArgs e)
        {
            //Process the resizing
            if (ISREZISING)
            {
                if (ISRESIZINGTOPLEFT)
                {
                    // Edges on the left or top move the origin by the delta and shrink the size by
                    // it. A drag of (−20, −10) from the top-left corner on 980×600 at (100, 100)
                    // gives bounds (80, 90, 1000, 610).
                    this.Bounds = new Rectangle(R0.X + RESIZEDESTINATION.X - RESIZESTART.X,
                                                R0.Y + RESIZEDESTINATION.Y - RESIZESTART.Y,
                                                R0.Width - RESIZEDESTINATION.X + RESIZESTART.X,
                                                R0.Height - RESIZEDESTINATION.Y + RESIZESTART.Y);
                }
                if (ISRESIZINGTOP)
                {
                    this.Bounds = new Rectangle(R0.X,
                                                R0.Y + RESIZEDESTINATION.Y - RESIZESTART.Y,
                                                R0.Width,
                                                R0.Height - RESIZEDESTINATION.Y + RESIZESTART.Y);
                }
                if (ISRESIZINGTOPRIGHT)
                {
                    this.Bounds = new Rectangle(R0.X,
                                                R0.Y + RESIZEDESTINATION.Y - RESIZESTART.Y,
                                                R0.Width + RESIZEDESTINATION.X - RESIZESTART.X,
                                                R0.Height - RESIZEDESTINATION.Y + RESIZESTART.Y);
                }
                if (ISRESIZINGLEFT)
                {
                    this.Bounds = new Rectangle(R0.X + RESIZEDESTINATION.X - RESIZESTART.X,
                                                R0.Y,
                                                R0.Width - RESIZEDESTINATION.X + RESIZESTART.X,
                                                R0.Height);
                }
                if (ISRESIZINGRIGHT)
                {
                    this.Bounds = new Rectangle(R0.X,
                                                R0.Y,
                                                R0.Width + RESIZEDESTINATION.X - RESIZESTART.X,
                                                R0.Height);
                }
                if (ISRESIZINGBOTTOMLEFT)
                {
                    this.Bounds = new Rectangle(R0.X + RESIZEDESTINATION.X - RESIZESTART.X,
                                                R0.Y,
                                                R0.Width - RESIZEDESTINATION.X + RESIZESTART.X,
                                                R0.Height + RESIZEDESTINATION.Y - RESIZESTART.Y);
                }
                if (ISRESIZINGBOTTOM)
                {
                    this.Bounds = new Rectangle(R0.X,
                                                R0.Y,
                                                R0.Width,
                                                R0.Height + RESIZEDESTINATION.Y - RESIZESTART.Y);
                }
                if (ISRESIZINGBOTTOMRIGHT)
                {
                    // Bottom-right only grows the size: a start of (1000, 700) and a release at
                    // (1040, 720) turn 980×600 into 1020×620 at the same origin.
                    this.Bounds = new Rectangle(R0.X,
                                                R0.Y,
                                                R0.Width + RESIZEDESTINATION.X - RESIZESTART.X,
                                                R0.Height + RESIZEDESTINATION.Y - RESIZESTART.Y);
                }
                // The start point is advanced so a later resize measures from here rather than
                // from the first press.
                RESIZESTART = RESIZEDESTINATION;
            }
            //Repaint the form
            else
            {
                // A move or plain click ends with a full repaint so the frame drawing catches up
                // with the new position.
                this.Invalidate();
            }
            // Every mode flag is cleared on every release, so the next press starts from a clean
            // state.
            ISMOVING = false;
            ISREZISING = false;
            ISRESIZINGLEFT = false;
            ISRESIZINGRIGHT = false;
            ISRESIZINGTOP = false;
            ISRESIZINGBOTTOM = false;
            ISRESIZINGTOPRIGHT = false;
            ISRESIZINGTOPLEFT = false;
            ISRESIZINGBOTTOMRIGHT = false;
            ISRESIZINGBOTTOMLEFT = false;
        }
        /// <summary>
        /// The four title buttons are 30 px wide and are re-anchored 40, 70, 100 and 130 px from
        /// the right edge on each resize.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            //Resizing contents inside the form
            this.imageBtnClose.Location = new Point(this.ClientRectangle.X + (this.Width - 40), this.ClientRectangle.Y);
            this.imageBtnMax.Location = new Point(this.ClientRectangle.X + (this.Width - 70), this.ClientRectangle.Y);
            this.imageBtnMin.Location = new Point(this.ClientRectangle.X + (this.Width - 100), this.ClientRectangle.Y);
            this.imageBtnHelp.Location = new Point(this.ClientRectangle.X + (this.Width - 130), this.ClientRectangle.Y);
            this.Invalidate();
        }
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            // The maximize button shows the restore images while maximized and the maximize images
            // otherwise.
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.imageBtnMax.NormalImage = Telrilin.DesktopManager.Core.Properties.Resources.min;
                this.imageBtnMax.HoverImage = Telrilin.DesktopManager.Core.Properties.Resources.min_hover;
            }
            else
            {
                this.imageBtnMax.NormalImage = Telrilin.DesktopManager.Core.Properties.Resources.max;
                this.imageBtnMax.HoverImage = Telrilin.DesktopManager.Core.Properties.Resources.max_hove;
            }
        }

        /// <summary>
        /// Always asks before exiting and adds a sync warning while UCShareSync.isSync is set; only
        /// OK tears down the workers and exits.
        /// </summary>
        private void imageBtnClose_Click(object sender, EventArgs e)
        {
            string warn = "Are you sure that you want to exit?";
            if (UCShareSync.isSync)
            {
                warn += " Your Android device is syncing with outlook.";
            }
            if (MessageBox.Show(this, warn, "", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                CancelBgw();
                System.Windows.Forms.Application.Exit();
            }
        }
        /// <summary>
        /// Used when switching devices. It stops the receive loop, cancels any sync and tells the
        /// device, then cancels the automatic tasks. Discovery workers, temp folders and
        /// CurrentDevice stay as they are, unlike CancelBgw.
        /// </summary>
        private void CancelBgwOfChangeCurrentDevice()
        {
            try
            {
                // Clearing isNotChanged ends Conn's while loop after its current pass; CancelAsync
                // alone would also do it, but a blocked Receive notices neither until it returns.
                isNotChanged = false;
                if (bgwReceive.IsBusy)
                {
                    bgwReceive.CancelAsync();
                }

                if (bgwSync.IsBusy||UCShareSync.isSync)
                {
                    try
                    {
                        if (bgwSync.IsBusy)
                        {
                            bgwSync.CancelAsync();
                        }
                        // The page's own sync is cancelled even when only the static flag says a
                        // sync runs.
                        ucShareSync1.CancelSync();
                    }
                    catch
                    {
                    }
                    if (!bgwSendMsg.IsBusy)
                    {
                        // Status strings follow the form count:message, and −1 means the sync
                        // ended without success. It is sent only if the sender worker is idle, so
                        // it can be dropped.
                        bgwSendMsg.RunWorkerAsync("-1:Brinovan is closing.");
                    }
                }
            }
            catch
            {
            }

            try
            {
                if (bgwAuto.IsBusy)
                {
                    bgwAuto.CancelAsync();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Full teardown before exit: the receive and sync parts of CancelBgwOfChangeCurrentDevice,
        /// then cancellation of every other worker, removal of both temp folders and clearing of
        /// the current device.
        /// </summary>
        private void CancelBgw()
        {
            try
            {
                isNotChanged = false;
                if (bgwReceive.IsBusy)
                {
                    bgwReceive.CancelAsync();
                }

                if (bgwSync.IsBusy || UCShareSync.isSync)
                {
                    try
                    {
                        if (bgwSync.IsBusy)
                        {
                            bgwSync.CancelAsync();
                        }
                        ucShareSync1.CancelSync();
                    }
                    catch
                    {
                    }
                    if (!bgwSendMsg.IsBusy)
                    {
                        bgwSendMsg.RunWorkerAsync("-1:Brinovan is closing.");
                    }
                }
            }
            catch
            {
            }
            // Each worker is cancelled only if it is running; cancellation is a request, and the
            // workers check CancellationPending at their own points.
            try
            {
                if (this.bgwLoadDevices.IsBusy)
                    this.bgwLoadDevices.CancelAsync();
                if (this.bgwRemoveDevice.IsBusy)
                    this.bgwRemoveDevice.CancelAsync();
                if (this.bgwArriveDevice.IsBusy)
                    this.bgwArriveDevice.CancelAsync();
                if (this.bgwScanMusic.IsBusy)
                    this.bgwScanMusic.CancelAsync();
                if (bgwVersion.IsBusy)
                    bgwVersion.CancelAsync();
                if (bgwDoActivation.IsBusy)
                    bgwDoActivation.CancelAsync();
                if(bgwAuto.IsBusy)
                    bgwAuto.CancelAsync();
                if (bgwInstall.IsBusy)
                    bgwInstall.CancelAsync();
            }
            catch
            {
            }
            // Both folders are deleted recursively; a failure on one doesn't stop the other or the
            // device reset.
            try
            {
                if (Directory.Exists(Constant.MOBI_SCREEN_FOLDER))
                {
                    Directory.Delete(Constant.MOBI_SCREEN_FOLDER, true);
                }
            }
            catch
            {
            }
            try
            {
                if (Directory.Exists(Constant.TEMP_FOLDER))
                {
                    Directory.Delete(Constant.TEMP_FOLDER, true);
                }
            }
            catch
            {
            }
            // Clearing the singleton's device makes IsLoadPage fail from here on, so no page can
            // load data during shutdown.
            SingletonProvider<Common>.Instance.CurrentDevice = null;
        }

        /// <summary>
        /// Unlike the close button, this asks for confirmation only while a sync is running.
        /// </summary>
        private void toolStripMenuItemexit_Click(object sender, EventArgs e)
        {
            if (UCShareSync.isSync)
            {
                string warn = "Are you sure that you want to exit? Your Android device is syncing with outlook.";
                if (MessageBox.Show(this, warn, "", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }
            CancelBgw();
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Application.Exit closes this form as well, so after the close button or Exit menu the
        /// teardown runs again here; every step checks IsBusy or Exists first.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            CancelBgw();
            try
            {
                if (Directory.Exists(Constant.MOBI_SCREEN_FOLDER))
                {
                    Directory.Delete(Constant.MOBI_SCREEN_FOLDER, true);
                }
            }
            catch
            {
            }
            try
            {
                if (Directory.Exists(Constant.TEMP_FOLDER))
                {
                    Directory.Delete(Constant.TEMP_FOLDER, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Toggles between normal and maximized. From minimized, a click maximizes, because only
        /// Normal goes to Maximized.
        /// </summary>
        private void imageBtnMax_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == FormWindowState.Normal)
                {
                    this.WindowState = FormWindowState.Maximized;
                }
                else
                {
                    this.WindowState = FormWindowState.Normal;
                }
            }
            catch
            {
            }
        }

        private void imageBtnMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Decides activation and leaves a warning text in e.Result for the completion handler.
        /// Credit activation is tried only when the settings report a different version and the
        /// sync module is licensed. Otherwise stored credentials are used, and with no stored email
        /// it returns with a null Result.
        /// </summary>
        private void bgwDoActivation_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Set before anything can throw; the catch clears it again, so the completion
                // handler offers the account dialog only after a run that didn't fail.
                isLoadSetting = true;
                isSupportSync = UserActivation.DecodeModuleInfo(Setting.Settings.ActivatedModules, OUTLOOK_SYNC_MODULE_NAME);
                if (!Setting.Settings.IsDifferentVersion || !isSupportSync)
                {
                    isActivated = false;
                }
                else
                {
                    isActivated = UserActivation.DoCreditActivate(); 
                }
                if (!isActivated)
                {
                    if (string.IsNullOrEmpty(Setting.Settings.CustomerEmail))
                    {
                        return;
                    }
                    string warn = "";
                    // The first argument is false when credit activation failed or wasn't tried,
                    // and true when it succeeded. Both calls pass the stored email and password
                    // and leave the other text fields empty.
                    isActivated = UserActivation.DoActivate(false, Setting.Settings.CustomerEmail, Setting.Settings.CustomerPwd,
                        false, "", "", "", "", "V2.1.1.11", ref warn);
                    // A null warning is turned into "", so the completion handler can call
                    // ToString on a non-null Result.
                    if (warn == null)
                    {
                        warn = "";
                    }
                    e.Result = warn;
                }
                else
                {
                    string warn = "";
                    isActivated = UserActivation.DoActivate(true, Setting.Settings.CustomerEmail, Setting.Settings.CustomerPwd,
                        false, "", "", "", "", "V2.1.1.11", ref warn);
                    if (warn == null)
                    {
                        warn = "";
                    }
                    e.Result = warn;
                }
            }
            catch
            {
                isActivated = false;
                e.Result = "Fail to load the Assembly.";
                isLoadSetting = false;
            }
        }

        /// <summary>
        /// Shows any warning. If still not activated, it offers the account dialog, and OK there
        /// counts as activated. Once activated, it settles isSupportSync and starts the device
        /// dialog through LoadData.
        /// </summary>
        private void bgwDoActivation_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (bgwDoActivation.CancellationPending)
            {
                return;
            }
            if (!isActivated)
            {
                if (e.Result != null)
                {
                    string msg = e.Result.ToString();
                    MessageBoxUtility.ShowWarn(msg);
                }
                if (isLoadSetting)
                {
                    try
                    {
                        AccountForm form = new AccountForm("", "", "", "","V2.1.1.11");
                        if (DialogResult.OK == form.ShowDialog())
                        {
                            isActivated = true;
                        }
                    }
                    catch(Exception ex)
                    {
                        string x = ex.Message;
                    }
                }
            }

            if (isActivated)
            {
                // With a different version the module list decides sync support; otherwise sync is
                // enabled outright.
                if (Setting.Settings.IsDifferentVersion)
                {
                    isSupportSync = UserActivation.DecodeModuleInfo(Setting.Settings.ActivatedModules, OUTLOOK_SYNC_MODULE_NAME);
                }else{
                    isSupportSync = true;
                }
                LoadData();
            }
        }
        /// <summary>
        /// Selects a page and highlights its nav button. Home, Files and the sync page hide the
        /// search controls, and every other page shows them. Clicking the already selected button
        /// only changes search visibility.
        /// </summary>
        private void changeSelection(object sender, TabPage tabPage)
        {
            if (sender == this.btnHome || sender == this.btnFile||sender==this.ibbraraRex)
            {
                this.pbSearch.Visible = false;
                this.txtSearch.Visible = false;
                this.imageBtnSearch.Visible = false;
            }
            else
            {
                this.pbSearch.Visible = true;
                this.txtSearch.Visible = true;
                this.imageBtnSearch.Visible = true;
            }

            if (this.selectedButton != sender)
            {
                try
                {
                    //revoke last selected button
                    if (selectedButtonNormalImage != null)
                    {
                        // The previous button gets its own image back before the new one is
                        // highlighted, so only one button looks pressed.
                        this.selectedButton.NormalImage = this.selectedButtonNormalImage;
                        selectedButtonNormalImage = null;
                    }

                    //change menu image
                    this.selectedButton = (ImageButton)sender;
                    // A button with no DownImage keeps its image, and selectedButtonNormalImage
                    // stays null, so nothing is restored for it later.
                    if (this.selectedButton.DownImage != null)
                    {
                        selectedButtonNormalImage = this.selectedButton.NormalImage;
                        this.selectedButton.NormalImage = this.selectedButton.DownImage;
                    }

                    //swith displayed page
                    this.tcMain.SelectTab(tabPage);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// True only while a current device is set. When there is none, it redirects. During a
        /// detected removal it opens the device page once and clears isRemoving. Otherwise it calls
        /// ucWelcome1_To_Main_Click, which with no device only clears isConnectedPage.
        /// </summary>
        private bool IsLoadPage()
        {
            bool isLoad = true;
            if (SingletonProvider<Common>.Instance.CurrentDevice == null)
            {
                isLoad = false;
            }
            if (!isLoad)
            {
                try
                {
                    if (isRemoving && current != null)
                    {
                        ucMain_OpenChangeDevicePage_Click();
                        isRemoving = false;
                    }
                    else
                    {
                        ucWelcome1_To_Main_Click();
                    }
                }
                catch
                {
                }
            }
            return isLoad;
        }
        private void imageBtnHome_Click(object sender, EventArgs e)
        {
            // With no device, IsLoadPage has already redirected; the second call again only clears
            // isConnectedPage.
            if (!IsLoadPage())
            {
                ucWelcome1_To_Main_Click();
                return;
            }
            // Hidden here as well as in changeSelection, because Home is one of the pages without
            // search.
            this.txtSearch.Visible = false;
            changeSelection(sender, tpHome);
        }
        private void ibbraraRex_Click(object sender, EventArgs e)
        {
            if (!IsLoadPage())
            {
                return;
            }
            // The module check is repeated lazily, because activation may finish after the form
            // loads.
            if (!isSupportSync)
            {
                isSupportSync = UserActivation.DecodeModuleInfo(Setting.Settings.ActivatedModules, OUTLOOK_SYNC_MODULE_NAME);
            }
            if (!isSupportSync)
            {
                // Declining returns without changing pages. Accepting tries to open the store page
                // directly, and falls back to launching it through explorer if that throws.
                if (MessageBox.Show("The feature is only available in Brinovan premium. Please update to Brinovan premium version.",
                    "brinovan", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    try
                    {
                        System.Diagnostics.Process.Start("https://store.example/shopping/list.php");
                    }
                    catch
                    {
                        ProcessStartInfo info = new ProcessStartInfo("explorer", "https://store.example/shopping/list.php");
                        info.WindowStyle = ProcessWindowStyle.Maximized;
                        System.Diagnostics.Process.Start(info);
                    }
                }
                return;
            }
            // The sync page is selected before DoActivation, which runs on the control once it is
            // showing.
            changeSelection(ibbraraRex, tpShareSync);
            ucShareSync1.DoActivation();
        }
        private void imageBtnApp_Click(object sender, EventArgs e)
        {
            if (!IsLoadPage())
            {
                return;
            }
            // Each nav handler has the same shape: it returns without a device, selects its page
            // and calls ReLoad(false) on that page's control.
            changeSelection(sender, tpApp);
            ucApp.ReLoad(false);
        }

        private void imageBtnFile_Click(object sender, EventArgs e)
        {
            if (!IsLoadPage())
            {
                return;
            }
            changeSelection(sender, tpFile);
            ucFile.LoadDeviceFiles();
        }

        private void imageBtnMedia_Click(object sender, EventArgs e)
        {
            if (!IsLoadPage())
            {
                return;
            }
            try
            {
                // The first three characters of the OS version become a number: "4.0.4" gives
                // "4.0" and 4.0. A version shorter than three characters or empty throws, and the
                // catch skips SetVersion; null reaches Convert.ToSingle, which returns 0.
                string version = SingletonProvider<Common>.Instance.CurrentDevice.OsVersion;
                if (!string.IsNullOrEmpty(version))
                {
                    version = version.Substring(0, 3);
                }
                this.ucVideo1.SetVersion(Convert.ToSingle(version));
            }
            catch
            {
            }
            changeSelection(sender, tpMedia);
            ucVideo1.ReLoad(false);
        }

        private void imageBtnContacts_Click(object sender, EventArgs e)
        {
            if (!IsLoadPage())
            {
                return;
            }
            // Auto contact sync may be running in bgwAuto. The user may cancel it, but the page
            // opens either way.
            if (bgwAuto.IsBusy && Setting.Settings.IsAutoSyncForContact)
            {
                if (DialogResult.Yes == MessageBox.Show("Syncing contact data now, do you want to cancel the operation? If \"Yes\", the syncing operation will be cancelled. If \"No\", please wait for the contact data to be synced.", "Warning", MessageBoxButtons.YesNo))
                {
                    bgwAuto.CancelAsync();
                }
            }
            try
            {
                string version = SingletonProvider<Common>.Instance.CurrentDevice.OsVersion;
                if (!string.IsNullOrEmpty(version))
                {
                    version = version.Substring(0, 3);
                }
                this.ucContact1.SetVersion(Convert.ToSingle(version));
            }
            catch
            {
            }
            changeSelection(sender, tpContact);
            ucContact1.ReLoad(false);
        }

        private void imageBtnMessage_Click(object sender, EventArgs e)
        {
            if (!IsLoadPage())
            {
                return;
            }
            changeSelection(sender, tpMessage);
            ucMessage1.ReLoad(false);
        }

        private void imageBtnCallHistory_Click(object sender, EventArgs e)
        {
            if (!IsLoadPage())
            {
                return;
            }
            changeSelection(sender, tpCallHistory);
            ucCallLog1.ReLoad(false);
        }

        private void imageBtnMuisic_Click(object sender, EventArgs e)
        {
            if (!IsLoadPage())
            {
                return;
            }
            // Offers to cancel an ongoing folder scan; the page opens whatever the answer.
            if (bgwScanMusic.IsBusy)
            {
                if (DialogResult.Yes ==MessageBox.Show(string.Format("Loading the music under {0} folder, do you want to cancel the operation? If \"Yes\", the loading music operation will be cancelled. If \"No\", it will keep loading the music data.", Setting.Settings.AutoScanMusicPath), "Warning", MessageBoxButtons.YesNo))
                {
                    bgwScanMusic.CancelAsync();
                }
            }
            changeSelection(sender, tpMusic);
            ucSong1.ReLoad(false);
        }

        private void imageBtnImage_Click(object sender, EventArgs e)
        {
            if (!IsLoadPage())
            {
                return;
            }
            changeSelection(sender, tpPhoto);
            ucPhoto1.ReLoad(false);
        }

        private void lbContactCount_Click(object sender, EventArgs e)
        {
            // Each count label passes the matching nav button as sender, so changeSelection
            // highlights that button as if it had been clicked.
            imageBtnContacts_Click(btnContacts, e);
        }

        private void lbSMSCount_Click(object sender, EventArgs e)
        {
            imageBtnMessage_Click(btnMessage, e);
        }

        private void lbAppCount_Click(object sender, EventArgs e)
        {
            imageBtnApp_Click(btnApp, e);
        }

        private void lbImageCount_Click(object sender, EventArgs e)
        {
            imageBtnImage_Click(btnImage, e);
        }

        private void lbMusicCount_Click(object sender, EventArgs e)
        {
            imageBtnMuisic_Click(btnMuisic, e);
        }

        private void lbVideoCount_Click(object sender, EventArgs e)
        {
            imageBtnMedia_Click(btnVideo, e);
        }
        private void imageBtnSearch_Click(object sender, EventArgs e)
        {
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke re-filters the page that is showing. Home, Files, Welcome and the
            // sync page have no branch, and typing there does nothing.
            TextBox tb = ((TextBox)sender);
            if (tcMain.SelectedTab == tpApp)
            {
                ucApp.filter(tb.Text);
            }
            else if (tcMain.SelectedTab == tpCallHistory)
            {
                ucCallLog1.filter(tb.Text);
            }
            else if (tcMain.SelectedTab == tpContact)
            {
                ucContact1.filter(tb.Text);
            }
            else if (tcMain.SelectedTab == tpMessage)
            {
                ucMessage1.filter(tb.Text);
            }
            else if (tcMain.SelectedTab == tpMusic)
            {
                ucSong1.filter(tb.Text);
            }
            else if (tcMain.SelectedTab == tpPhoto)
            {
                ucPhoto1.filter(tb.Text);
            }
            else if (tcMain.SelectedTab == tpMedia)
            {
                ucVideo1.filter(tb.Text);
            }
        }

        /// <summary>
        /// The menu text itself holds the state: "Hide" hides the form and flips to "Open",
        /// anything else shows it again.
        /// </summary>
        private void toolStripMenuItemOpenOrHidden_Click(object sender, EventArgs e)
        {
            if (this.tsmiOpenOrHidden.Text == "Hide")
            {
                this.Hide();
                tsmiOpenOrHidden.Text = "Open";
            }
            else
            {
                this.Visible = true;
                tsmiOpenOrHidden.Text = "Hide";
            }
        }

        private void imageBtnHelp_Click(object sender, EventArgs e)
        {
            // The help button opens the tray menu at the cursor instead of a help page.
            this.trayIconMenu.Show(Control.MousePosition.X, Control.MousePosition.Y);
        }

        private void toolStripMenuItemHelp_Click(object sender, EventArgs e)
        {
            ProcessStartInfo info = new ProcessStartInfo("explorer", "http://www.vendor.example");
            info.WindowStyle = ProcessWindowStyle.Maximized;
            System.Diagnostics.Process.Start(info);
        }

        private void toolStripMenuItemFeedback_Click(object sender, EventArgs e)
        {
            DeviceService.Feedback();
        }
        /// <summary>
        /// Called by the welcome page when it returns to the main view. isSame true means the
        /// chosen device is the one already loaded, so only the home page is refreshed. Otherwise
        /// LoadUCMain switches devices.
        /// </summary>
        private void ucWelcome1_ConnectReturnStart(bool isSame)
        {
            isConnectedPage = false;
            if (!isSame)
            {
                LoadUCMain();
                try
                {
                    // A run LoadUCMain has just started for the new device goes on; the worker
                    // starts here only when none is running.
                    if (!bgwAuto.IsBusy)
                    {
                        bgwAuto.RunWorkerAsync();
                    }
                }
                catch
                {
                }
            }
            else
            {
                // For the same device the home data is reloaded without touching the receive
                // socket or bgwAuto.
                ucMain.load();
                changeSelection(btnHome, tpHome);
            }
        }

        /// <summary>
        /// Gives a page control a fixed 980×530 size and centres it horizontally. The offset uses
        /// ucMain's width for every control: with tcMain at 971 wide it is (971 − 980) / 2 = −4,
        /// since integer division truncates toward zero.
        /// </summary>
        private void PaintUC(UserControl userControl)
        {
            userControl.Width = 980;
            userControl.Height = 530;
            userControl.Location = new Point((tcMain.Width - ucMain.Width) / 2, 0);
        }

        /// <summary>
        /// Ignored while the device dialog is pending or the loader runs. Outside the device page a
        /// new drive starts bgwArriveDevice, which only acts when no device is current. On the
        /// device page the list gets the device unless the welcome page is busy loading the current
        /// one.
        /// </summary>
        private void OnDriveArrived(object sender, DriveDetectorEventArgs e)
        {
            try
            {
                if (bgwLoadDevices.IsBusy || loadFrom != null)
                {
                    return;
                }
                if (!isConnectedPage)
                {
                    if (!bgwArriveDevice.IsBusy)
                    {
                        bgwArriveDevice.RunWorkerAsync();
                    }
                }
                else if (!ucWelcome1.isLoadCurrent())
                {
                    ucWelcome1.AddDevice();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ignored while devices are loading. Outside the device page, only a USB current device
        /// starts the removal check. On the device page with USB, the current device is dropped and
        /// the list is reloaded.
        /// </summary>
        private void OnDriveRemoved(object sender, DriveDetectorEventArgs e)
        {
            try
            {
                if (bgwLoadDevices.IsBusy || loadFrom != null)
                {
                    return;
                }

                if (!isConnectedPage)
                {
                    try
                    {
                        if (SingletonProvider<Common>.Instance.CurrentDevice != null &&
                            SingletonProvider<Common>.Instance.ConnType.Equals(Common.CONNTYPE_USB))
                        {
                            if (bgwRemoveDevice.IsBusy)
                            {
                                bgwRemoveDevice.CancelAsync();
                            }
                            bgwRemoveDevice.RunWorkerAsync();
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    if (!ucWelcome1.isLoadCurrent() && SingletonProvider<Common>.Instance.ConnType.Equals(Common.CONNTYPE_USB))
                    {
                        SingletonProvider<Common>.Instance.CurrentDevice = null;
                        ucWelcome1.LoadDevice(false, true);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Works out which device disappeared and reports what the UI should do: 1 shows a balloon
        /// with the serial, 2 opens the device page, 3 reloads the welcome list and 4 reconnects
        /// the receive socket. When the removed device was current, it first tries to keep it over
        /// its address, then looks for another cached device with the same name.
        /// </summary>
        private void bgwRemoveDevice_DoWork(object sender, DoWorkEventArgs e)
        {
            if (bgwRemoveDevice.CancellationPending)
            {
                return;
            }
            Dictionary<string, Device> map = DeviceUtil.GetAllDevices();
            string sn = "";
            // A null scan clears the whole cache and treats the current device as removed, so the
            // serial check below always matches.
            if (map == null)
            {
                SingletonProvider<Common>.Instance.Devices.Clear();
                sn = SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber;
                bgwRemoveDevice.ReportProgress(1, sn + " removed");
            }
            else
            {
                foreach (var item in SingletonProvider<Common>.Instance.Devices)
                {
                    if (bgwRemoveDevice.CancellationPending)
                    {
                        return;
                    }
                    // Only Type 0 entries are compared with the fresh scan, and only the first
                    // missing one is handled. The loop breaks right after Remove because changing
                    // a Dictionary ends its enumeration.
                    if (item.Value.Type == 0)
                    {
                        if (!map.ContainsKey(item.Key))
                        {
                            SingletonProvider<Common>.Instance.Devices.Remove(item.Key);
                            sn = item.Key;
                            bgwRemoveDevice.ReportProgress(1, sn + " removed");
                            break;
                        }
                    }
                }
            }
            try
            {
                if (bgwRemoveDevice.CancellationPending)
                {
                    return;
                }

                // Removal of a device other than the current one ends after the balloon; nothing
                // else changes.
                if (sn.Equals(SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber))
                {
                    isRemoving = true;
                    current = SingletonProvider<Common>.Instance.CurrentDevice;

                    // If the current device has an address shaped like an IP and its security code
                    // verifies, it is kept: the address becomes its serial, Type becomes 1, and
                    // progress 4 restarts the socket over that address.
                    if (!string.IsNullOrEmpty(current.Address) && isIP(current.Address))
                    {
                        if (WifiNetworkConn.VerifySecurityCode(current.Address))
                        {
                            current.SerialNumber = current.Address;
                            current.Type = 1;
                            SingletonProvider<Common>.Instance.CurrentDevice = current;
                            if (!bgwRemoveDevice.CancellationPending && SingletonProvider<Common>.Instance.CurrentDevice != null)
                            {
                                bgwRemoveDevice.ReportProgress(4);
                                isRemoving = false;
                                return;
                            }
                        }
                    }
                    // With no address fallback the device is dropped. While on the device page,
                    // progress 3 lets the list refresh; elsewhere a replacement is looked for.
                    SingletonProvider<Common>.Instance.CurrentDevice = null;

                    if (bgwRemoveDevice.CancellationPending)
                    {
                        return;
                    }
                    if (!isConnectedPage)
                    {
                        try
                        {
                            bool isExisted = false;

                            foreach (var item in SingletonProvider<Common>.Instance.Devices)
                            {
                                if (bgwRemoveDevice.CancellationPending)
                                {
                                    return;
                                }
                                // A cached device with the same DeviceName becomes current, for
                                // example the same phone still listed under another entry, and the
                                // socket is restarted for it.
                                if (item.Value.DeviceName != null && item.Value.DeviceName.Equals(current.DeviceName))
                                {
                                    if (bgwRemoveDevice.CancellationPending)
                                    {
                                        return;
                                    }
                                    isExisted = true;
                                    SingletonProvider<Common>.Instance.CurrentDevice = item.Value;
                                    bgwRemoveDevice.ReportProgress(4);
                                    break;
                                }
                            }
                            if (!isExisted || SingletonProvider<Common>.Instance.CurrentDevice == null)
                            {
                                // With no same-name entry, the address is tried once more. Without
                                // a usable address or verification, the user is sent to the device
                                // page (2).
                                if (string.IsNullOrEmpty(current.Address) || !isIP(current.Address))
                                {
                                    bgwRemoveDevice.ReportProgress(2);
                                }
                                else
                                {
                                    if (bgwRemoveDevice.CancellationPending)
                                    {
                                        return;
                                    }
                                    if (WifiNetworkConn.VerifySecurityCode(current.Address))
                                    {
                                        current.SerialNumber = current.Address;
                                        current.Type = 1;
                                        if (bgwRemoveDevice.CancellationPending)
                                        {
                                            return;
                                        }
                                        SingletonProvider<Common>.Instance.CurrentDevice = current;
                                        if (bgwRemoveDevice.CancellationPending)
                                        {
                                            return;
                                        }
                                        if (SingletonProvider<Common>.Instance.CurrentDevice == null)
                                        {
                                            bgwRemoveDevice.ReportProgress(2);
                                        }
                                        else
                                        {
                                            bgwRemoveDevice.ReportProgress(4);
                                        }
                                    }
                                    else
                                    {
                                        bgwRemoveDevice.ReportProgress(2);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        bgwRemoveDevice.ReportProgress(3);
                    }
                    // Reset here when the worker reaches the end, so IsLoadPage's redirect fires
                    // only while a removal is actually being handled.
                    isRemoving = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks only the shape: four dot-separated parts, or eight colon-separated parts for a
        /// fully written IPv6 address. Compressed IPv6 with "::" has fewer parts and returns false,
        /// and a null address throws.
        /// </summary>
        private bool isIP(string address)
        {
            int i = address.Split('.').Length;
            if (i == 4)
            {
                return true;
            }
            i = address.Split(':').Length;
            if (i == 8) 
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs on the UI thread and acts on the codes documented in bgwRemoveDevice_DoWork; 3
        /// repeats the device-page branch of OnDriveRemoved.
        /// </summary>
        private void bgwRemoveDevice_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (bgwRemoveDevice.CancellationPending)
            {
                return;
            }
            try
            {
                if (e.ProgressPercentage == 1)
                {
                    // The balloon's timeout argument is 10 milliseconds; the system's own minimum
                    // display time applies.
                    mainIcon.ShowBalloonTip(10, "Brinovan", e.UserState.ToString(), ToolTipIcon.Info);
                }
                else if (e.ProgressPercentage == 2)
                {
                    ucMain_OpenChangeDevicePage_Click();
                }
                else if (e.ProgressPercentage == 3)
                {
                    if (!ucWelcome1.isLoadCurrent() && SingletonProvider<Common>.Instance.ConnType.Equals(Common.CONNTYPE_USB))
                    {
                        SingletonProvider<Common>.Instance.CurrentDevice = null;
                        ucWelcome1.LoadDevice(false, true);
                    }
                }
                else if (e.ProgressPercentage == 4)
                {
                    ucMain_ChangeDeviceSmsSocket();
                }
            }
            catch { }
        }

        private void bgwRemoveDevice_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (bgwRemoveDevice.CancellationPending)
            {
                return;
            }
        }
        /// <summary>
        /// With no current device, it refreshes the device cache and makes its first entry current.
        /// Only DoWork is wired for this worker, so the UI picks the device up the next time a page
        /// calls IsLoadPage.
        /// </summary>
        private void bgwArriveDevice_DoWork(object sender, DoWorkEventArgs e)
        {
            if (SingletonProvider<Common>.Instance.CurrentDevice != null)
            {
                return;
            }
            try
            {
                SingletonProvider<Common>.Instance.Devices = DeviceUtil.GetAllDevices();
                foreach (var item in SingletonProvider<Common>.Instance.Devices)
                {
                    if (bgwArriveDevice.CancellationPending)
                    {
                        break;
                    }
                    SingletonProvider<Common>.Instance.CurrentDevice = item.Value;
                    break;
                }
            }
            catch { }
        }
        private void toolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            About about = new About();
            about.ShowDialog();
        }
        /// <summary>
        /// Restarts the receive loop for a newly chosen device. It stops the old loop and sync
        /// first, returns if there is no device or its serial is unchanged, breaks the old socket
        /// out of Receive, then starts bgwReceive again.
        /// </summary>
        private void ucMain_ChangeDeviceSmsSocket()
        {
            CancelBgwOfChangeCurrentDevice();
            if (SingletonProvider<Common>.Instance.CurrentDevice == null)
            {
                return;
            }
            if (deviceSerialNumber.Equals(SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber))
            {
                return;
            }
            try
            {
                int count = 0;
                // Shutting down the receive side makes a blocked Receive return or throw, so Conn
                // can see the cancel. Closing is the fallback, and the ten passes run back to back
                // without waiting.
                while (bgwReceive.IsBusy && count < 10 && sender != null)
                {
                    isNotChanged = false;
                    bgwReceive.CancelAsync();
                    try
                    {
                        sender.ReceiveTimeout = 1000;
                        sender.Shutdown(SocketShutdown.Receive);
                    }
                    catch
                    {
                        sender.Close();
                    }
                    count++;
                }
                // After ten passes with the worker still busy, the worker component is disposed;
                // IsBusy is checked again below.
                if (count == 10)
                {
                    bgwReceive.Dispose();
                }
            }
            catch (Exception ex)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "111081" + ex.Message);
            }

            // Waits up to five times 100 ms on the UI thread for the old run to end. isNotChanged
            // must be true again before the new run, or Conn's loop would exit at once.
            for (int i = 0; i < 5; i++)
            {
                if (!bgwReceive.IsBusy)
                {
                    isNotChanged = true;
                    bgwReceive.RunWorkerAsync();
                    break;
                }
                else
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Clears the chat-window list and then blocks in Init until the receive loop ends;
        /// bgwReceive_RunWorkerCompleted then decides whether to start again.
        /// </summary>
        private void bgwReceive_DoWork(object sender, DoWorkEventArgs e)
        {
            msgForms.Clear();
            Init();
        }

        private void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            isClosed = true;
        }

        //Connection, send and receive
        private void Init()
        {
            // Chooses the transport by connection type. USB sets up adb forwarding and connects to
            // loopback, Wi-Fi connects to the device address, and anything else passes that
            // address to Conn as a Bluetooth address.
            try
            {
                if (SingletonProvider<Common>.Instance.CurrentDevice == null)
                {
                    return;
                }
                // Recorded before connecting, so a later switch to the same device is recognised
                // even if the connection never comes up.
                deviceSerialNumber = SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber;
                if (SingletonProvider<Common>.Instance.ConnType == Common.CONNTYPE_USB)
                {
                    FileOPert.Append(Constant.LOG_FILE_NAME, "111084");
                    ProcessStartInfo info = new ProcessStartInfo("adb");
                    // Quotes are stripped because the serial is wrapped in quotes on the adb
                    // command line; a null serial becomes empty.
                    string serial = (deviceSerialNumber ?? "").Replace("\"", "");
                    info.Arguments = "-s \"" + serial + "\" forward tcp:" + pcPort + " tcp:" + devicePort;
                    info.CreateNoWindow = true;
                    info.RedirectStandardOutput = true;
                    info.RedirectStandardInput = true;
                    info.UseShellExecute = false;
                    Process process = Process.Start(info);
                    // Waits for adb to finish so the forward exists before Conn connects to
                    // pcPort.
                    process.WaitForExit();
                    process.Close();
                    Conn(new IPEndPoint(IPAddress.Parse("127.0.0.1"), pcPort), null);
                }
                else if (SingletonProvider<Common>.Instance.ConnType == Common.CONNTYPE_WIFI)
                {
                    FileOPert.Append(Constant.LOG_FILE_NAME, "111082");
                    Conn(new IPEndPoint
                        (IPAddress.Parse(SingletonProvider<Common>.Instance.CurrentDevice.Address), devicePort), null);
                }
                else
                {
                    FileOPert.Append(Constant.LOG_FILE_NAME, "111084");
                    Conn(null, SingletonProvider<Common>.Instance.CurrentDevice.Address);
                }
            }
            catch (Exception ex)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "111083" + ex.Message);
            }
        }

        /// <summary>
        /// Each pass closes any previous socket, connects a new one, reads one header packet and
        /// its body, and dispatches it. The next pass then reconnects, so there is one message per
        /// connection. The loop runs until isNotChanged is cleared or the worker is cancelled; a
        /// failed connect leaves sender null and the pass retries straight away.
        /// </summary>
        private void Conn(IPEndPoint remoteEP, string bluetoothAddress)
        {
            FileOPert.Append(Constant.LOG_FILE_NAME, "111086");
            try
            {
                while (isNotChanged && !bgwReceive.CancellationPending)
                {
                    try
                    {
                        if (sender != null)
                        {
                            sender.Close();
                        }
                        if (Common.CONNTYPE_BLUETOOTH == SingletonProvider<Common>.Instance.ConnType)
                        {
                            InTheHand.Net.Sockets.BluetoothClient client = new InTheHand.Net.Sockets.BluetoothClient();
                            // The address string is parsed as a 64-bit number, and the stored pin
                            // is set for that address before connecting to the SMS_UUID service.
                            InTheHand.Net.BluetoothAddress address = new InTheHand.Net.BluetoothAddress(Convert.ToInt64(bluetoothAddress));
                            client.SetPin(address, Setting.Settings.BluetoothPin);
                            client.Connect(new InTheHand.Net.BluetoothEndPoint(address, new Guid(SMS_UUID)));
                            sender = client.Client;
                        }
                        else
                        {
                            sender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                            sender.Connect(remoteEP);
                        }
                    }
                    catch
                    {
                        sender = null;
                    }


                    if (sender != null)
                    {
                        if (sender.Connected)
                        {

                            //heartbeat check: receive timeout is 30s
                            sender.ReceiveTimeout = 30000;
                            string content = "";
                            // The header must arrive in the first Receive: the prefix checks below
                            // look only at that one read of up to 8192 bytes.
                            byte[] bytes = new byte[8192];
                            int addressLength = 0, phoneNumberLength = 0, peopleNameLength = 0, dateLength = 0;

                            try
                            {
                                int bytesRec = sender.Receive(bytes);
                                if (bytesRec > 0)
                                {
                                    string info = Encoding.UTF8.GetString(bytes, 0, bytesRec);
                                    if (info.StartsWith(head))
                                    {
                                        // The ten characters after the prefix are four zero-padded
                                        // lengths: 2 digits for the address, 4 for the Body field,
                                        // 2 for the name and 2 for the date. "0500120708" gives 5,
                                        // 12, 7 and 8. Fewer than ten characters throws, and the
                                        // catch closes the socket.
                                        string temp = info.Substring(head.Length, 10);
                                        try
                                        {
                                            // A field that doesn't parse stays 0, so a malformed
                                            // length shortens that field to empty instead of
                                            // stopping the packet.
                                            addressLength = Convert.ToInt32(temp.Substring(0, 2));
                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            phoneNumberLength = Convert.ToInt32(temp.Substring(2, 4));
                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            peopleNameLength = Convert.ToInt32(temp.Substring(6, 2));
                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            dateLength = Convert.ToInt32(temp.Substring(8, 2));
                                        }
                                        catch
                                        {
                                        }
                                        // With both the address and Body lengths at 0 the packet
                                        // is skipped; the next pass reconnects.
                                        if (addressLength == 0 && phoneNumberLength == 0)
                                        {
                                            continue;
                                        }

                                        // The body length is the sum of the four lengths, so the
                                        // example gives 5 + 12 + 7 + 8 = 32. Reading goes on until
                                        // at least that many characters have arrived after the header
                                        // packet.
                                        long count = addressLength + phoneNumberLength + peopleNameLength + dateLength;
                                        int leng = 0;
                                        // A stateful decoder keeps a multi-byte UTF-8 character
                                        // that is split across two reads intact, and the count is
                                        // in characters, not bytes.
                                        Decoder decoder = Encoding.UTF8.GetDecoder();
                                        char[] chars = new char[Encoding.UTF8.GetMaxCharCount(bytes.Length)];

                                        while (count > 0 && leng < count)
                                        {
                                            bytesRec = sender.Receive(bytes);
                                            if (bytesRec <= 0)
                                            {
                                                throw new SocketException((int)SocketError.ConnectionReset);
                                            }
                                            content += new string(chars, 0, decoder.GetChars(bytes, 0, bytesRec, chars, 0));
                                            leng = content.Length;
                                        }

                                        if (!string.IsNullOrEmpty(content))
                                        {
                                            // Fields are sliced at running offsets. With 5, 12, 7
                                            // and 8 the address is 0–5, the second field 5–17, the
                                            // name 17–24 and the date 24–32. Fewer characters than
                                            // an offset needs throws, and the message is dropped.
                                            string address = content.Substring(0, addressLength);
                                            string phoneNumber = content.Substring(addressLength, phoneNumberLength);
                                            string peopleName = content.Substring(addressLength + phoneNumberLength, peopleNameLength);
                                            string date = content.Substring(addressLength + phoneNumberLength + peopleNameLength, dateLength);
                                            string person = "0";


                                            // Characters beyond the counted fields, minus the last
                                            // one, become the person id. With count 32 and 34
                                            // characters received, Substring(32, 1) is taken. With
                                            // only one extra character, person stays "0".
                                            if (leng > count + 1 && content.Length > count)
                                            {
                                                person = content.Substring(((int)(count)), content.Length - ((int)(count)) - 1);
                                            }

                                            //Display in UI
                                            //While receiving the message, add messageinfo to sms
                                            SMS sms = new SMS();
                                            // A person id that isn't numeric throws here, and the
                                            // message is dropped with the socket closed.
                                            sms.Person = Convert.ToInt32(person);
                                            sms.Date = date;
                                            sms.PersonName = peopleName;
                                            sms.Address = address;
                                            sms.Body = phoneNumber;
                                            // The SMS object goes to the UI thread, where
                                            // bgwReceive_ProgressChanged routes it to a window.
                                            bgwReceive.ReportProgress(1, sms);
                                        }
                                    }
                                    else if (info.StartsWith(shareSyncHostHead))
                                    {
                                        // The sync module check is repeated lazily. Without it,
                                        // the packet is read no further and the next pass
                                        // reconnects.
                                        if (!isSupportSync)
                                        {
                                            isSupportSync = UserActivation.DecodeModuleInfo(Setting.Settings.ActivatedModules, OUTLOOK_SYNC_MODULE_NAME);
                                        }

                                        if (isSupportSync)
                                        {
                                            try
                                            {
                                                // Three digits after the prefix give the body length
                                                // in bytes, not characters: "012" reads at least 12
                                                // more bytes. Leading ':' and newline characters are
                                                // trimmed, and "|" plus this machine's host name is
                                                // appended.
                                                int length = Convert.ToInt32(info.Substring(shareSyncHostHead.Length).Substring(0, 3));
                                                int leng = 0;
                                                while (length > 0 && leng < length)
                                                {
                                                    bytesRec = sender.Receive(bytes);
                                                    if (bytesRec <= 0)
                                                    {
                                                        throw new SocketException((int)SocketError.ConnectionReset);
                                                    }
                                                    leng += bytesRec;
                                                    content += Encoding.UTF8.GetString(bytes, 0, bytesRec);
                                                }
                                                string temp = content.Trim(new char[] { ':', '\n' }) + "|" + System.Net.Dns.GetHostName();
                                                bgwReceive.ReportProgress(50, temp);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                    else if (info.StartsWith(shareSyncStartSyncHead) && isSupportSync)
                                    {
                                        try
                                        {
                                            // Thirteen digits give five lengths of 3, 3, 3, 2 and
                                            // 2 characters: "0150400000812" gives 15 + 40 + 0 + 8
                                            // + 12 = 75 bytes to read. bgwSync_DoWork later splits
                                            // the body with the same digits.
                                            string temp = info.Substring(shareSyncStartSyncHead.Length).Substring(0, 13);
                                            int length = Convert.ToInt32(temp.Substring(0, 3)) + Convert.ToInt32(temp.Substring(3, 3))
                                                + Convert.ToInt32(temp.Substring(6, 3)) + Convert.ToInt32(temp.Substring(9, 2)) + Convert.ToInt32(temp.Substring(11, 2));
                                            int leng = 0;
                                            while (length > 0 && leng < length)
                                            {
                                                bytesRec = sender.Receive(bytes);
                                                if (bytesRec <= 0)
                                                {
                                                    throw new SocketException((int)SocketError.ConnectionReset);
                                                }
                                                leng += bytesRec;
                                                content += Encoding.UTF8.GetString(bytes, 0, bytesRec);
                                            }
                                            List<string> list = new List<string>();
                                            list.Add(temp);
                                            list.Add(content);
                                            // A two-item list, digits then body, is the format
                                            // bgwSync_DoWork handles in its two-item branch.
                                            bgwReceive.ReportProgress(45, list);
                                        }
                                        catch
                                        {
                                            // A failure in reading the start request is reported
                                            // to the device as −1 when the sender worker is idle.
                                            if (!bgwSendMsg.IsBusy)
                                            {
                                                bgwSendMsg.RunWorkerAsync("-1:A connection attempt failed, or established connection failed.");
                                            }
                                        }
                                    }
                                    else if (info.StartsWith(shareSyncCancelSyncHead))
                                    {
                                        // A cancel packet carries no body; the UI thread cancels
                                        // bgwSync.
                                        bgwReceive.ReportProgress(40);
                                    }
                                    else
                                    {
                                        // Unknown packets are ignored. The pause keeps the loop
                                        // from reconnecting in a tight cycle.
                                        Thread.Sleep(1000);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // A receive timeout, reset or parse error closes the socket; the
                                // loop's next pass connects again.
                                if (sender != null)
                                {
                                    sender.Close();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "111085" + ex.Message);
            }
            if (sender != null)
            {
                sender.Close();
            }
        }

        /// <summary>
        /// Runs on the UI thread. 50 sends host information, 45 starts a device-requested sync, 40
        /// cancels it, and any other value carries an SMS.
        /// </summary>
        private void bgwReceive_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            bool isExistForm = false;
            FileOPert.Append(Constant.LOG_FILE_NAME, "111088");
            if (bgwReceive.CancellationPending)
            {
                return;
            }
            try
            {
                if (e.ProgressPercentage == 50)
                {
                    FileOPert.Append(Constant.LOG_FILE_NAME, "111088a");
                    // Host information is sent only when no sync is running and a device is
                    // current.
                    if (!UCShareSync.isSync && SingletonProvider<Common>.Instance.CurrentDevice != null)
                    {
                        SyncService.SendHostInfo(e.UserState.ToString());
                    }
                }
                else if (e.ProgressPercentage == 45)
                {
                    // Only one device-requested sync runs at a time; a second request gets a
                    // message box and is dropped.
                    if (bgwSync.IsBusy)
                    {
                        MessageBox.Show("There is another sync in process, please try later");
                        return;
                    }
                    bgwSync.RunWorkerAsync(e.UserState);
                }
                else if (e.ProgressPercentage == 40)
                {
                    bgwSync.CancelAsync();
                }
                else
                {
                    SMS smsInfo = (SMS)e.UserState;
                    // A window matches when its contact list, with a comma added in front,
                    // contains the address as ",A," or as "[A]". For example "A,B," becomes
                    // ",A,B," and matches address B.
                    foreach (SMSChatForm chatForm in msgForms)
                    {
                        string contacts = chatForm.SMSContacts;
                        if (isExistForm)
                        {
                            break;
                        }
                        if (!string.IsNullOrEmpty(contacts))
                        {
                            contacts = "," + contacts;
                            if (contacts.Contains("," + smsInfo.Address + ",")
                                || contacts.Contains("[" + smsInfo.Address + "]"))
                            {
                                isExistForm = true;
                                List<SMS> smses = new List<SMS>();
                                smses.Add(smsInfo);
                                chatForm.AddMsg(smses);
                                break;
                            }
                        }
                    }
                    if (isExistForm)
                    {
                        FileOPert.Append(Constant.LOG_FILE_NAME, "111090");
                        return;
                    }
                    // Messages for no open chat go to one shared window, created on first use and
                    // reused until it closes.
                    if (isClosed)
                    {
                        FileOPert.Append(Constant.LOG_FILE_NAME, "111092");
                        form = new NewMessageForm();
                        form.OpenSendMessageWindow += new NewMessageForm.OpenSendMessage(form_OpenSendMessageWindow);
                        form.FormClosed += new FormClosedEventHandler(form_FormClosed);
                        form.AddSms(smsInfo);
                        form.Show();
                        this.isClosed = false;
                    }
                    else
                    {
                        FileOPert.Append(Constant.LOG_FILE_NAME, "111094");
                        form.AddSms(smsInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                FileOPert.Append(Constant.LOG_FILE_NAME, "111089" + ex.Message);
            }
        }

        /// <summary>
        /// When the loop ends while a device is still current, it tries to restart.
        /// ucMain_ChangeDeviceSmsSocket returns early for an unchanged serial, so the same device
        /// isn't reconnected from here.
        /// </summary>
        private void bgwReceive_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (SingletonProvider<Common>.Instance.CurrentDevice != null)
            {
                ucMain_ChangeDeviceSmsSocket();
            }
        }

        /// <summary>
        /// Opens at most one chat window per set of contacts: an existing matching window is left
        /// as it is.
        /// </summary>
        private void form_OpenSendMessageWindow(List<Contact> contacts)
        {
            if (!JudgeIsExistChatForm(contacts))
            {
                SMSChatForm form = new SMSChatForm(contacts,"");
                msgForms.Add(form);
                form.FormClosed += new FormClosedEventHandler(smsForm_FormClosed);
                form.Show();
            }
        }
        /// <summary>
        /// A null contact always opens a new window, because only a real contact can match an
        /// existing one.
        /// </summary>
        private void form_OpenSendMessageWindow(Contact contact, List<SMS> msgs, string body)
        {
            bool isExistForm = false;
            if (contact != null)
            {
                List<Contact> contacts = new List<Contact>();
                contacts.Add(contact);
                isExistForm = JudgeIsExistChatForm(contacts);
            }
            if (!isExistForm)
            {
                SMSChatForm form = new SMSChatForm(contact, msgs,body);
                msgForms.Add(form);
                form.FormClosed += new FormClosedEventHandler(smsForm_FormClosed);
                form.Show();
            }
        }
        /// <summary>
        /// A window matches when the first phone number of every contact that has numbers appears
        /// in its contact list as ",N," or "[N]". Contacts without numbers are skipped. An empty
        /// list matches the first window whose list isn't empty.
        /// </summary>
        private bool JudgeIsExistChatForm(List<Contact> contacts)
        {
            bool isExistForm = false;
            foreach (SMSChatForm form in msgForms)
            {
                string smsContacts = form.SMSContacts;
                if (!string.IsNullOrEmpty(smsContacts))
                {
                    smsContacts = "," + smsContacts;
                    int iter = 0;
                    for (iter = 0; iter < contacts.Count; iter++)
                    {
                        Contact contact = contacts[iter];
                        if (contact.PhoneNumber != null && contact.PhoneNumber.Count > 0)
                        {
                            if (!smsContacts.Contains("," + contact.PhoneNumber[0].Content + ",")
                                && !smsContacts.Contains("[" + contact.PhoneNumber[0].Content + "]"))
                            {
                                break;
                            }
                        }
                    }
                    // The inner loop runs to the end only if no contact failed to match.
                    if (iter == contacts.Count)
                    {
                        isExistForm = true;
                        break;
                    }
                }
            }
            return isExistForm;
        }
        private void smsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SMSChatForm form = (SMSChatForm)sender;
            this.msgForms.Remove(form);
        }

        #region ToolTip
        /// <summary>
        /// Tooltip text is set on every hover; SetToolTip replaces the earlier text for the same
        /// control.
        /// </summary>
        private void imageBtnHome_MouseHover(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.btnHome, "Home");
        }

        private void imageBtnApp_MouseHover(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.btnApp, "Applications");
        }

        private void imageBtnFile_MouseHover(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.btnFile, "Files");
        }

        private void imageBtnImage_MouseHover(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.btnImage, "Photos");
        }

        private void imageBtnVideo_MouseHover(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.btnVideo, "Videos");
        }

        private void imageBtnMuisic_MouseHover(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.btnMuisic, "Musics");
        }

        private void imageBtnContacts_MouseHover(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.btnContacts, "Contacts");
        }

        private void imageBtnMessage_MouseHover(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.btnMessage, "SMS");
        }

        private void imageBtnCallHistory_MouseHover(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.btnCallHistory, "Call Histories");
        }
        #endregion
        /// <summary>
        /// Rebuilds the devices menu from the cache, one item per serial. With no current device
        /// every item is checked, and otherwise the first item whose key equals the current serial
        /// is checked.
        /// </summary>
        private void setMenues()
        {
            tsmiDevices.DropDownItems.Clear();
            bool isSettled = false;
            int i = 0;
            foreach (var item in SingletonProvider<Common>.Instance.Devices)
            {
                ToolStripMenuItem tsi = new ToolStripMenuItem();
                tsi.Name = item.Key;
                tsi.Text = item.Key;
                tsi.Click += new EventHandler(tsi_Click);
                tsmiDevices.DropDownItems.Add(tsi);
                if (SingletonProvider<Common>.Instance.CurrentDevice == null)
                {
                    tsi.Checked = true;
                    isSettled = true;
                }
                else
                {
                    if (!isSettled && SingletonProvider<Common>.Instance.CurrentDevice != null
                    && item.Key == SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber)
                    {
                        tsi.Checked = true;
                        isSettled = true;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Makes the clicked device current through its cache key and stops the receive loop by
        /// clearing isNotChanged; the other items are unchecked.
        /// </summary>
        private void tsi_Click(object sender, EventArgs e)
        {
            isNotChanged = false;
            ToolStripMenuItem tsi = (ToolStripMenuItem)sender;
            SingletonProvider<Common>.Instance.CurrentDevice = SingletonProvider<Common>.Instance.Devices[tsi.Name];
            foreach (ToolStripMenuItem item in tsmiDevices.DropDownItems)
            {
                if (item.Name != tsi.Name)
                {
                    item.Checked = false;
                }
            }
            this.Refresh();
        }

        private void updateToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            PCUpdater.CheckAndUpdate();
        }

        private void tsmiApkInstaller_Click(object sender, EventArgs e)
        {
            // Only one installer run at a time; a click while it runs is ignored.
            if (bgwInstall.IsBusy)
            {
                return;
            }
            bgwInstall.RunWorkerAsync();
        }

        /// <summary>
        /// Starts the installer from the program's own folder and waits for it to exit on the
        /// worker thread, so the UI stays responsive.
        /// </summary>
        private void bgwInstall_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = Path.Combine(Application.StartupPath, "APKInstaller.exe");
                p.Start();
                p.WaitForExit();
                p.Close();
                p.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts device loading once; a call while it runs is ignored.
        /// </summary>
        private void LoadData()
        {
            if (bgwLoadDevices.IsBusy)
            {
                return;
            }
            bgwLoadDevices.RunWorkerAsync();
        }

        /// <summary>
        /// The first run creates the device dialog and sets a non-null Result so the completion
        /// shows it. If a dialog already exists, the adb service is stopped and the null Result
        /// makes completion do nothing.
        /// </summary>
        private void bgwGetDevices_DoWork(object sender, DoWorkEventArgs e)
        {
            if (loadFrom == null)
            {
                loadFrom = new LoadDeviceForm(true);
                e.Result = "start";
            }
            else
            {
                DeviceService.KillAdbService();
                e.Result = null;
            }
        }

        /// <summary>
        /// Shows the device dialog modally, then clears loadFrom, which lets drive events and the
        /// update prompt proceed. Confirming, or ending with a current device anyway, loads the
        /// home page; otherwise the device page opens with the dialog's Wi-Fi choice.
        /// </summary>
        private void bgwGetDevices_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result == null)
            {
                return;
            }
            bool ret = false;
            if (loadFrom.ShowDialog() == DialogResult.Cancel)
            {
                ret = false;
            }
            else
            {
                ret = true;
            }

            bool isDirectWifi = loadFrom.isDirectWifi;
            loadFrom = null;
            if (ret || SingletonProvider<Common>.Instance.CurrentDevice != null)
            {
                LoadUCMain();
            }
            else
            {
                if (!isConnectedPage)
                {
                    changeSelection(btnWelcome, tpWelcome);
                    ucWelcome1.LoadDevice(isDirectWifi,true);
                }
            }
        }
        /// <summary>
        /// Refreshes and selects Home. Only when the current device's serial differs from the one
        /// the receive loop serves does it restart the socket and the automatic tasks.
        /// </summary>
        private void LoadUCMain()
        {
            ucMain.load();
            changeSelection(btnHome, tpHome);
            try
            {
                if (SingletonProvider<Common>.Instance.CurrentDevice == null)
                {
                    return;
                }
                if (deviceSerialNumber.Equals(SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber))
                {
                    return;
                }

                ucMain_ChangeDeviceSmsSocket();

                // bgwAuto is restarted so backup and sync run for the new device.
                if (bgwAuto.IsBusy)
                {
                    bgwAuto.CancelAsync();
                }
                bgwAuto.RunWorkerAsync();
            }
            catch
            {
            }
        }
        private void tsmiExportLog_Click(object sender, EventArgs e)
        {
            // With no log file nothing happens; otherwise the log is copied to the chosen path,
            // overwriting any file there.
            string logFile = Constant.LOG_FILE_NAME;
            try
            {
                if (File.Exists(logFile))
                {
                    //设置文件类型 
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Filter = "Log file (*.log)|*.log";

                    //保存文件
                    DialogResult r = sfd.ShowDialog();
                    if (r == DialogResult.OK)
                    {
                        File.Copy(logFile, sfd.FileName, true);
                    }
                }
            }
            catch
            {
            }
        }

        private void tsmiPreference_Click(object sender, EventArgs e)
        {
            PreferenceForm dialog = new PreferenceForm();
            dialog.ShowDialog();
        }

        /// <summary>
        /// Runs the automatic tasks that settings enable, in order: SMS backup, contact sync, then
        /// device sync. stage tells bgwAuto_ProgressChanged how to treat reports: 1 during backup,
        /// 2 during device sync.
        /// </summary>
        private void bgwAuto_DoWork(object sender, DoWorkEventArgs e)
        {
            stage = 0;
            if (Setting.Settings.IsAutoBackupSMS)
            {
                if (!this.bgwAuto.CancellationPending)
                {
                    try
                    {
                        //sync sms
                        stage = 1;

                        // The backup goes to <BackupPath>\<serial>\<timestamp>, is zipped beside
                        // it as <timestamp>_<dev>.zip, and the folder is deleted only if zipping
                        // succeeded. Over Wi-Fi, dev is the device name with spaces turned into
                        // underscores, so "My Phone" gives "My_Phone".
                        DateTime now = DateTime.Now;
                        string date = now.ToString("yyyyMMddHHmmss");
                        string dev = SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber;
                        if (SingletonProvider<Common>.Instance.ConnType.Equals(Common.CONNTYPE_WIFI))
                        {
                            dev = SingletonProvider<Common>.Instance.CurrentDevice.DeviceName;
                            if (dev != null)
                            {
                                dev = dev.Replace(' ', '_');
                            }
                        }

                        string path = Setting.Settings.BackupPath + "\\" + SingletonProvider<Common>.Instance.CurrentDevice.SerialNumber + "\\" + date;
                        SMSService.Backup(path, this.bgwAuto);
                        if (ZipUtil.Zip(path, path + "_" + dev + ".zip", ""))
                        {
                            Directory.Delete(path, true);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            if (Setting.Settings.IsAutoSyncForContact)
            {
                try
                {
                    // Contact sync gets a new service for the device id on each run and isn't
                    // checked for cancellation before it starts.
                    syncService = new ContactSyncService(SingletonProvider<Common>.Instance.CurrentDevice.DeviceId, true);
                    syncService.DoSync(bgwAuto);
                    syncService.CloseOutlookItem();
                }
                catch
                {
                }
            }
            if (Setting.Settings.IsAutoSyncForOutlook)
            {
                if (!bgwAuto.CancellationPending)
                {
                    try
                    {
                        stage = 2;
                        if (!isSupportSync)
                        {
                            isSupportSync = UserActivation.DecodeModuleInfo(Setting.Settings.ActivatedModules, OUTLOOK_SYNC_MODULE_NAME);
                        }
                        // Device sync is skipped while another sync runs, when the add-in is
                        // missing, or without the module.
                        if (!UCShareSync.isSync && SyncService.IsExistedAddin() && isSupportSync)
                        {
                            string deviceId = SingletonProvider<Common>.Instance.CurrentDevice.DeviceId;

                            string tip = "Syncing is in process...";
                            bgwSync.ReportProgress(0, tip);

                            string pcIpStr = "";
                            FileOPert.Append(Constant.LOG_FILE_NAME, "\npc Sync");
                            FileOPert.Append(Constant.LOG_FILE_NAME, "required check");
                            // requiredCheckForSync fills pcIpStr, token and tip. A failed check
                            // reports tip and ends the run with no Result, so completion sends
                            // nothing.
                            if (!SyncService.requiredCheckForSync(
                                    ref pcIpStr, out token, out tip))
                            {
                                bgwAuto.ReportProgress(0, tip);
                                FileOPert.Append(Constant.LOG_FILE_NAME, "required check failed");
                                return;
                            }

                            int count = 5;
                            int cnt = 0;
                            // A null token means the device didn't answer, with a different hint
                            // when Type is 1. An empty token means a sync is already running.
                            if (token == null)
                            {
                                tip = "Please make sure Brinovan Service is running properly on the Android device.";
                                if (SingletonProvider<Common>.Instance.CurrentDevice.Type == 1)
                                {
                                    tip = "Connection Failed. Please make sure the Android phone is not in sleep mode.";
                                }
                                bgwAuto.ReportProgress(0, tip);
                                return;
                            }
                            else if ("".Equals(token))
                            {
                                bgwAuto.ReportProgress(0, "There is another sync in process, please try later");
                                return;
                            }
                            // "Error" gets up to five fresh token requests 200 ms apart; a token
                            // still empty or "Error" ends the run.
                            if (token.Equals("Error"))
                            {
                                cnt = 0;
                                token = null;
                                while (string.IsNullOrEmpty(token) && cnt < count)
                                {
                                    token = SyncService.StartSyncToDevice(null, Dns.GetHostName());
                                    Thread.Sleep(200);
                                    cnt++;
                                }

                                if (string.IsNullOrEmpty(token) || token.Equals("Error"))
                                {
                                    bgwSync.ReportProgress(0, "Please install mOffice on Android phone first");
                                    return;
                                }
                            }
                            // Marked as syncing before StartSync. bgwAuto_RunWorkerCompleted
                            // clears the flag when it reports the result.
                            UCShareSync.isSync = true;
                            bool retDone = false;
                            try
                            {
                                sendFailIters = 0;
                                retDone = SyncService.StartSync(bgwAuto, token, null,
                                    deviceId, pcIpStr, "", out tip);
                            }
                            catch (Exception exp)
                            {
                                retDone = false;
                                FileOPert.Append(Constant.LOG_FILE_NAME, "Sync exception:" + exp.Message);
                            }
                            // Only this path sets Result; completion uses it to tell the device
                            // whether the sync worked.
                            e.Result = retDone;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }


        private void bgwAuto_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // During device sync each report with text is sent to the device as "percent:text"
            // when a token exists and the sender worker is idle; reports that arrive while it is
            // busy are dropped.
            if (stage == 2)
            {
                try
                {
                    string info;
                    if (e.UserState == null)
                    {
                        info = e.ProgressPercentage.ToString() + "%";
                    }
                    else
                    {
                        int count = e.ProgressPercentage;
                        string msg = e.UserState.ToString();
                        if (!string.IsNullOrEmpty(token) && !bgwSendMsg.IsBusy)
                        {
                            bgwSendMsg.RunWorkerAsync(count + ":" + msg);
                        }
                    }
                }
                catch
                {
                }
            }
            else if (stage == 1)
            {
                if (e.UserState != null)
                {
                    string info = e.UserState.ToString();
                }
            }
        }

        /// <summary>
        /// Result is set only by the device sync stage. Status "100:ok" or "-1:Fail to Sync." is
        /// sent up to three times until one send succeeds, then the token and sync flag are
        /// cleared. Reading Result after the worker threw raises an exception, which the outer
        /// catch absorbs.
        /// </summary>
        private void bgwAuto_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            stage = 0;
            try
            {
                if (e.Result != null)
                {
                    if (token != null)
                    {
                        try
                        {
                            bool ret = (bool)e.Result;
                            string syncInfo;
                            if (!ret)
                            {
                                syncInfo = "-1:Fail to Sync.";
                            }
                            else
                            {
                                syncInfo = "100:ok";
                            }
                            for (int sendCount = 0; sendCount < 3; sendCount++)
                            {
                                bool flag = SyncService.SendSyncStatus(token, syncInfo);
                                if (flag)
                                {
                                    sendCount = 3;
                                    break;
                                }
                            }
                        }
                        catch
                        {
                        }
                        token = null;
                        UCShareSync.isSync = false;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds new audio files from the configured folder to the music library. Only the folder's
        /// own files are read, not subfolders. System files, unlisted extensions and paths already
        /// in the library are skipped. Result is true whenever the folder had files and the scan
        /// wasn't cancelled.
        /// </summary>
        private void bgwScanMusic_DoWork(object sender, DoWorkEventArgs e)
        {
            if (Setting.Settings.IsAutoScanMusic)
            {
                if (!bgwScanMusic.CancellationPending)
                {
                    try
                    {
                        string path = Setting.Settings.AutoScanMusicPath;
                        DirectoryInfo dir = new DirectoryInfo(path);
                        if (!dir.Exists)
                        {
                            return;
                        }
                        FileInfo[] files = dir.GetFiles();
                        if (files != null && files.Length > 0 && !this.bgwScanMusic.CancellationPending)
                        {
                            List<BaseMedia> AudioInfos = new List<BaseMedia>();
                            List<AudioPlaylistMembers> AudioPlaylistMembers = new List<AudioPlaylistMembers>();
                            int baseMediaId = 0, audioPlaylistId = 0;
                            // Loads the library and the last used ids; new entries continue from
                            // baseMediaId.
                            ReadXml.ReadXmlFromMusicFile(ref AudioInfos, ref AudioPlaylistMembers, ref baseMediaId, ref audioPlaylistId);

                            //Read Music metadata
                            List<BaseMedia> newBaseMedias = new List<BaseMedia>();
                            for (int i = 0; i < files.Length && !bgwScanMusic.CancellationPending; i++)
                            {
                                FileInfo info = files[i];
                                if ((info.Attributes & FileAttributes.System) == FileAttributes.System)
                                {
                                    continue;
                                }
                                if (info.Extension.Equals(".mp3", StringComparison.InvariantCultureIgnoreCase)
                                    || info.Extension.Equals(".3gp", StringComparison.InvariantCultureIgnoreCase)
                                    || info.Extension.Equals(".wav", StringComparison.InvariantCultureIgnoreCase)
                                    || info.Extension.Equals(".wma", StringComparison.InvariantCultureIgnoreCase)
                                    || info.Extension.Equals(".ogg", StringComparison.InvariantCultureIgnoreCase)
                                    || info.Extension.Equals(".mid", StringComparison.InvariantCultureIgnoreCase)
                                    || info.Extension.Equals(".mp4", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    bool isExisted = false;
                                    bgwScanMusic.ReportProgress(1, info.Name);
                                    foreach (var item in AudioInfos)
                                    {
                                        if (this.bgwScanMusic.CancellationPending)
                                        {
                                            return;
                                        }
                                        if (item.Path.Equals(info.FullName))
                                        {
                                            isExisted = true;
                                            break;
                                        }
                                    }
                                    if (!isExisted)
                                    {
                                        // Ids are handed out in order: with 40 as the last stored
                                        // id, two new files get 41 and 42, and 42 is passed on as
                                        // the new last id.
                                        BaseMedia temp = MusicMetaData.GetMusicMetaData(info, ++baseMediaId);
                                        newBaseMedias.Add(temp);
                                    }
                                }
                            }
                            // A cancelled scan writes nothing, so the library file never holds a
                            // half-finished batch.
                            if (this.bgwScanMusic.CancellationPending)
                            {
                                return;
                            }
                            WriteXml.AppendBaseMusicMediaToXml(newBaseMedias, baseMediaId);
                            e.Result = true;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void bgwScanMusic_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                string info = e.UserState.ToString();
            }
        }

        /// <summary>
        /// Asks to open the music page after a completed, uncancelled scan, and only while a device
        /// is current, since the page needs one.
        /// </summary>
        private void bgwScanMusic_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                if (SingletonProvider<Common>.Instance.CurrentDevice != null)
                {
                    if (!bgwScanMusic.CancellationPending)
                    {
                        if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show("Importing music to \"Library\" is finished, do you want to open \"Music\" page?", "Notification", MessageBoxButtons.YesNo))
                        {
                            this.imageBtnMuisic_Click(this.btnMuisic, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// isConnectedPage marks the device page as showing. Drive events then update the list
        /// there instead of starting device workers.
        /// </summary>
        private void ucMain_OpenChangeDevicePage_Click()
        {
            isConnectedPage = true;
            changeSelection(btnWelcome, tpWelcome);
            ucWelcome1.LoadDevice(false, true);
        }

        /// <summary>
        /// Goes Home only when a device is current; otherwise nothing changes.
        /// </summary>
        private void btnMain_Click(object sender, EventArgs e)
        {
            if (!(SingletonProvider<Common>.Instance.CurrentDevice == null))
            {
                changeSelection(btnHome, tpHome);
            }
        }

        private void ucWelcome1_To_Main_Click()
        {
            isConnectedPage = false;
            btnMain_Click(this.btnHome, null);
        }

        /// <summary>
        /// Checks for an update and, if one exists, waits in 100 ms steps until the device dialog
        /// is gone, so the prompt never competes with it.
        /// </summary>
        private void bgwVersion_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                bool ret = false;
                PCUpdater.VerifyVersion(ref ret);
                if (ret)
                {
                    while (loadFrom != null)
                    {
                        Thread.Sleep(100);
                    }
                }
                e.Result = ret;
            }
            catch
            {
            }
        }
        /// <summary>
        /// On yes, if Updater.exe exists, it is started from the executable's folder with this
        /// process's id as its only argument, and the application exits.
        /// </summary>
        private void bgwVersion_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                try
                {
                    bool ret = bool.Parse(e.Result.ToString());
                    if (ret && loadFrom == null)
                    {
                        if (MessageBox.Show("There is a new update available, would you like to update to the latest version now?",
                            "Brinovan update", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            if (File.Exists("Updater.exe"))
                            {
                                string baseDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                                ProcessStartInfo info = new ProcessStartInfo(Path.Combine(baseDirectory, "Updater.exe"));
                                info.Arguments = Process.GetCurrentProcess().Id.ToString();
                                Process.Start(info);
                                Application.Exit();
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs a sync the device requested. A two-item list is the header digits and body from
        /// Conn's start packet. A three-item list has a longer header with an extra field and a
        /// fallback address as its third item. Each branch slices the body, checks requirements,
        /// runs StartSync and sends a final "100:" or "−1:" status.
        /// </summary>
        private void bgwSync_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument == null)
            {
                return;
            }
            List<string> info = (List<string>)e.Argument;
            if (info == null)
            {
                return;
            }
            ip = "";
            if (info.Count == 2)
            {
                string args = info[0];
                string data = info[1];

                // The digits give the lengths of host address, contact, photo, PC address and
                // token. "0150400000812" slices the body into 0–15, 15–55, nothing for the photo,
                // 55–63 and 63–75.
                int hostAddressLen = Convert.ToInt32(args.Substring(0, 3));
                int contactLen = Convert.ToInt32(args.Substring(3, 3));
                int photoLen = Convert.ToInt32(args.Substring(6, 3));
                int pcIpStrLen = Convert.ToInt32(args.Substring(9, 2));
                int deviceIdLen = Convert.ToInt32(args.Substring(11, 2));
                string hostAddress = data.Substring(0, hostAddressLen);
                string contact = data.Substring(hostAddressLen, contactLen);
                string photo = "";
                if (photoLen > 0)
                {
                    photo = data.Substring(hostAddressLen + contactLen, photoLen);
                }
                string pcIpStr = data.Substring(hostAddressLen + contactLen + photoLen, pcIpStrLen);
                token = data.Substring(hostAddressLen + contactLen + photoLen + pcIpStrLen, deviceIdLen);
                if (!string.IsNullOrEmpty(token))
                {
                    string tip = "";
                    if (!bgwSync.CancellationPending)
                    {
                        UCShareSync.isSync = true;
                        FileOPert.Append(Constant.LOG_FILE_NAME, "\ndevice sync");
                        FileOPert.Append(Constant.LOG_FILE_NAME, "required check");
                        // requiredCheckForSync replaces the token taken from the request with its
                        // own; later statuses use that value.
                        if (!SyncService.requiredCheckForSync(
                                ref pcIpStr, out token, out tip))
                        {
                            UCShareSync.isSync = false;
                            FileOPert.Append(Constant.LOG_FILE_NAME, "required check failed");
                            SyncService.SendSyncStatus(token, "-1:" + tip);
                            return;
                        }

                        if (bgwSync.CancellationPending)
                        {
                            UCShareSync.isSync = false;
                            return;
                        }

                        int mailCnt = SyncService.OutlookAppCount();
                        FileOPert.Append(Constant.LOG_FILE_NAME, "outlook running count:" + mailCnt);
                        int val = SyncService.LoadAddinBehavior();
                        // && binds tighter than ||. With no instance running, the mail client is
                        // restarted. With one instance and LoadAddinBehavior 1, or with two or
                        // more instances, the device is asked to have the user restart it. Only
                        // one instance with any other behavior value goes straight on.
                        if (mailCnt > 0 && val == 1 || mailCnt != 1)
                        {
                            if (mailCnt == 0)
                            {
                                SyncService.CloseAndRestartOutlook();
                            }
                            else
                            {
                                SyncService.SendSyncStatus(token, "-1:Please save your work first, then restart Outlook.");
                                UCShareSync.isSync = false;
                                return;
                            }
                        }
                        sendFailIters = 0;
                        bool flag = SyncService.StartSync(bgwSync, token, hostAddress,
                                contact, pcIpStr, photo, out tip);
                        int isOK = flag ? 100 : -1;
                        SyncService.SendSyncStatus(token, isOK + ":" + tip);
                    }
                    else
                    {
                        if (!bgwSync.CancellationPending)
                        {
                            SyncService.SendSyncStatus(token, "-1:The feature is only available in Brinovan premium. Please update to Brinovan premium version or activate Brinovan desktop manager first.");
                        }
                    }
                }
                // The sync flag is cleared at the end whatever happened, unless a return above
                // already cleared it.
                UCShareSync.isSync = false;
            }
            else if (info.Count == 3)
            {
                string args = info[0];
                string data = info[1];

                int hostAddressLen = Convert.ToInt32(args.Substring(0, 3));
                int contactLen = Convert.ToInt32(args.Substring(3, 3));
                int photoLen = Convert.ToInt32(args.Substring(6, 3));
                int pcIpStrLen = Convert.ToInt32(args.Substring(9, 2));
                // This layout has a three-digit extra length before the two-digit token length, so
                // the header is sixteen digits.
                int csLen = Convert.ToInt32(args.Substring(11, 3));
                int deviceIdLen = Convert.ToInt32(args.Substring(14, 2));
                string hostAddress = data.Substring(0, hostAddressLen);
                string contact = data.Substring(hostAddressLen, contactLen);
                string photo = "";
                if (photoLen > 0)
                {
                    photo = data.Substring(hostAddressLen + contactLen, photoLen);
                }

                string pcIpStr = data.Substring(hostAddressLen + contactLen + photoLen, pcIpStrLen);
                ip = "";
                try
                {
                    if (csLen > 0)
                    {
                        ip = data.Substring(hostAddressLen + contactLen + photoLen + pcIpStrLen, csLen);
                    }
                }
                catch
                {
                }
                // An empty or unreadable extra field falls back to the list's third item, so
                // status can still be sent to an address.
                if (string.IsNullOrEmpty(ip))
                {
                    ip = info[2].ToString();
                }
                try
                {
                    token = data.Substring(hostAddressLen + contactLen + photoLen + pcIpStrLen + csLen, deviceIdLen);
                    if (!string.IsNullOrEmpty(token))
                    {
                        string tip = "";
                        if (!bgwSync.CancellationPending)
                        {
                            UCShareSync.isSync = true;
                            FileOPert.Append(Constant.LOG_FILE_NAME, "required check");
                            if (!SyncService.requiredCheckForSync(
                                    ref pcIpStr, out token, out tip))
                            {
                                UCShareSync.isSync = false;
                                FileOPert.Append(Constant.LOG_FILE_NAME, "required check failed");
                                SyncService.SendSyncStatus(token, "-1:The feature is only available in Brinovan premium. Please update to Brinovan premium version or activate Brinovan desktop manager first.");
                                return;
                            }

                            if (bgwSync.CancellationPending)
                            {
                                UCShareSync.isSync = false;
                                return;
                            }
                            sendFailIters = 0;
                            bool flag = SyncService.StartSync(bgwSync, token, hostAddress, ip, contact,
                                pcIpStr, photo, out tip);

                            int isOK = flag ? 100 : -1;
                            // This branch sends final status to the address as well as the token.
                            SyncService.SendSyncStatus(ip,token, isOK + ":" + tip);
                        }
                        else
                        {
                            if (!bgwSync.CancellationPending)
                            {
                                SyncService.SendSyncStatus(token, "-1:The feature is only available in Brinovan premium. Please update to Brinovan premium version or activate Brinovan desktop manager first.");
                            }
                        }
                    }
                    UCShareSync.isSync = false;
                }
                catch
                {
                    UCShareSync.isSync = false;
                    // A failed slice or a throw in this branch reports −1 to the address with
                    // whatever token was read.
                    SyncService.SendSyncStatus(ip, token, "-1:Fail to Sync.");
                }
            }
        }

        /// <summary>
        /// Forwards StartSync progress below 100 to the device as "code:text" while a session token
        /// exists. A report that arrives while the sender is busy or after cancellation is dropped.
        /// </summary>
        private void bgwSync_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                int count = e.ProgressPercentage;
                if (count < 100)
                {
                    //0 Syncing is in process..., 1&10 Syncing succeed, !=10 Fail to read the data., 2&3 Fail to Sync., 4&5&6 please install or update the mOffice,7Error occurred, 8Run out time
                    //7 is for reading, writing data
                    if (!string.IsNullOrEmpty(token))
                    {
                        string tip = e.UserState.ToString();
                        try
                        {
                            if (!bgwSendMsg.IsBusy && !bgwSync.CancellationPending)
                            {
                                bgwSendMsg.RunWorkerAsync(count + ":" + tip);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends one status string to the device, by address when ip is set, and reports 1 for a
        /// failed send and 0 for a sent one.
        /// </summary>
        private void bgwSendMsg_DoWork(object sender, DoWorkEventArgs e)
        {
            try 
            {
                string msg = e.Argument.ToString();
                bool ret = false;
                if (string.IsNullOrEmpty(ip))
                {
                    ret = SyncService.SendSyncStatus(token, msg);
                }
                else
                {
                    ret = SyncService.SendSyncStatus(ip, token, msg);
                }
                if (!ret)
                {
                    bgwSendMsg.ReportProgress(1);
                }
                else
                {
                    bgwSendMsg.ReportProgress(0);
                }
            } catch{}
        }
        /// <summary>
        /// Counts failed sends in a row, and any success resets the count. After fail, fail, fail
        /// the count is 3 and the sync goes on; the fourth failure makes it 4 and cancels bgwSync.
        /// Every failure is logged.
        /// </summary>
        private void bgwSendMsg_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage == 1)
                {
                    sendFailIters++;
                    if (sendFailIters > 3)
                    {
                        bgwSync.CancelAsync();
                    }
                    FileOPert.Append(Constant.LOG_FILE_NAME, "sync Cancel: send message failed");
                }
                else {
                    sendFailIters = 0;
                }
            } catch{ }
        }

        private DriveDetector driveDetector;
        /// <summary>
        /// True while the device page is showing; drive events, removal handling and the device
        /// dialog's completion check it.
        /// </summary>
        private bool isConnectedPage;
        /// <summary>
        /// Set while a removal of the current device is being handled, so IsLoadPage can redirect
        /// to the device page.
        /// </summary>
        private bool isRemoving;
        /// <summary>
        /// Cached result of the sync module check. Several paths redo the check while it is false,
        /// so a later activation is picked up.
        /// </summary>
        private bool isSupportSync;

        /// <summary>
        /// Written by bgwAuto_DoWork and reset on completion; bgwAuto_ProgressChanged reads it from
        /// the UI thread.
        /// </summary>
        private int stage = 0;

        /// <summary>
        /// Reset before each StartSync and on each successful send.
        /// </summary>
        private int sendFailIters = 0;
    }
}
