/*
 * Sets up the main lighting control. The constructor reads four things from a local SDK web
 * service into the shared MainData: the loader map, one profile per loader key, the settings map
 * and the current command state. It then records in MainData.WindowState whether that load worked.
 * InitializeComponent builds the whole control tree in code and wires its handlers. Initial reads
 * what the constructor loaded, so it must run after it: it fills the mode button strip, applies
 * the stored SDK switch, opens a requested tab and adds a hidden device-select overlay. The
 * remaining handlers keep the select-all boxes, device buttons and style zone in step, post
 * brightness back to the service, and drive a background check that shows or hides a switch panel
 * and writes matching registry values.
 */
namespace UC_Mystic_Light {
    using Microsoft.Win32;
    using MLModule;
    using NORMEDEX;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Management;
    using System.Security.Principal;
    using System.Threading;
    using System.Web;
    using System.Web.Script.Serialization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    
    public partial class MainWindow : UserControl {

        /// <summary>
        /// Allocated in Initial with StackButtonArraySize slots; slots can stay null, so every loop
        /// over it checks for null before use.
        /// </summary>
        public UserControl_SyncBTN[] StackButtonArray;
        /// <summary>
        /// Length of StackButtonArray and the size Initial pads the two name lists to; IconCount is
        /// clamped to it.
        /// </summary>
        public int StackButtonArraySize = 20;  
        public List<string> StackButtonNameArray = new List<string>();
        public List<string> StringStyleArray = new List<string>();
        /// <summary>
        /// Count of filled mode buttons; Initial adds one per mode it registers, giving 2 there.
        /// </summary>
        public int IconCount;
        /// <summary>
        /// Starts at -1 before any part is chosen; CheckBox_SelectAll_Checked saves it into the
        /// current stack button so the Unchecked handler can restore it.
        /// </summary>
        private int CurrentPartIndex = -1;	
        private int CurrentPartStartIndex = -1;
        private int CurrentStyleIndex = -1;
        private int CurrentSpeed = 1; 
        private int CurrentBright = 4; 
        private int CurrentMultiColorsIndex;
        /// <summary>
        /// Index (0 to 3) of the part that was checked when the second select-all box was checked,
        /// so the Unchecked handler can click that part again.
        /// </summary>
        private int CurrentB926PartIndex;
        public List<PartItem> tempList = new List<PartItem>();
        public UserControl_DeviceBTN[] DeviceButtonArray;
        public int DeviceButtonArraySize = 10;

        public UserControl_StyleBTN[] StyleButtonArray;
        public int StyleButtonArraySize = 7;
        public List<string> listAllSyncStyles = new List<string>();
        public List<UserControl_ProfileItem> listProfiles = new List<UserControl_ProfileItem>();
        public List<CheckBox> listSpeedLevel = new List<CheckBox>();
        public List<CheckBox> listBrightLevel = new List<CheckBox>();
        public List<Path> listMultiColors = new List<Path>();
        public List<Label> listMultiColorLabels = new List<Label>();
        
        /// <summary>
        /// With CurrentAllSyncR at 255 and G and B at their default 0, the starting all-sync colour
        /// is (255, 0, 0).
        /// </summary>
        private int CurrentAllSyncStyleIndex = 1;
        private byte CurrentAllSyncR = 255;
       
        private byte CurrentAllSyncG;
       
        private byte CurrentAllSyncB;
        public byte[][] Array_MultiColorValue;
        public byte[][] Array_B926MultiColorValue;
        private int AllDelayTime = 1050;
        private string CurrentPartTag = "";
        public string List_SwitchIndex = "";
        public int iCurrentAmbiMode = 0;
        private bool bInited;
        private bool bSelectParty;
        private bool bRainbowSelect;
        private bool bDirectionSelect;
        private int MainStyle;
        private bool IsPartEvent = true;
        private string tempCurrentProfileName = "";
        private bool IsStyleEvent = true;
        public UserControl_DeviceSelectAll CheckBox_SelectAll;
        public UserControl_DeviceSelectAll CheckBox_B926_SelectAll;
        private bool IsSyncGm50 = true;
        /// <summary>
        /// On a 64-bit OS the Wow6432Node segment is inserted right after SOFTWARE, which points
        /// the key at the 32-bit registry view; otherwise the path has no such segment.
        /// </summary>
        private string MultiDeviceKey = string.Format("SOFTWARE{0}\\PELRAVEL\\LED_Sync", Environment.Is64BitOperatingSystem ?
            @"\Wow6432Node" : "");
        public Canvas Canvas_OLED_Panel;
        public Canvas Canvas_DeviceSelect_Panel;
        public UC_Panel_AmbiDeviceSelect AmbiDeviceSelect;
        private byte[][] Array_ColorBlock;
        private List<int> list_NoAnimation = new List<int>();
        private List<int> list_Off = new List<int>();
        private List<int> list_Rainbow = new List<int>();
        private List<int> list_Breathing = new List<int>();
        private List<int> list_Flashing = new List<int>();
        private List<int> list_Marquee = new List<int>();
        private List<int> list_ColorShift = new List<int>();
        private List<int> list_Lapped = new List<int>();
        private List<int> list_Sequence = new List<int>();
        private List<int> list_Music = new List<int>();
        private List<List<int>> list_All = new List<List<int>>();
        private ThreadStart ThreadStart_TimerRazerCheck;
        private Thread Thread_TimerRazerCheck;
        private ThreadStart ThreadStart_TimerRazerSwitchCheck;
        private Thread Thread_TimerRazerSwitchCheck;
        /// <summary>
        /// Static, so one event is shared by every instance; the enable-switch handlers create it
        /// unsignalled and later Set it to release one waiting thread.
        /// </summary>
        private static AutoResetEvent AutoResetSwitch;
        private bool bSpeedChecked;
        private bool bBrightChecked;
        private bool bSpeedUnChecked;
        private bool bBrightUnChecked;
        private ThreadStart ThreadStart_TimerSync;
        private Thread Thread_TimerSync;
        private ThreadStart ThreadStart_TimerSyncNoAnimation;
        private Thread Thread_TimerSyncNoAnimation;
        private ThreadStart ThreadStart_TimerSyncOff;
        private Thread Thread_TimerSyncOff;
        private ThreadStart ThreadStart_TimerSyncRainbow;
        private Thread Thread_TimerSyncRainbow;
        private ThreadStart ThreadStart_TimerSyncBreathing;
        private Thread Thread_TimerSyncBreathing;
        private ThreadStart ThreadStart_TimerSyncFlashing;
        private Thread Thread_TimerSyncFlashing;
        private byte NoAnimation_R;
        private byte NoAnimation_G;
        private byte NoAnimation_B;
        private byte Breathing_R;
        private byte Breathing_G;
        private byte Breathing_B;
        private byte Flashing_R;
        private byte Flashing_G;
        private byte Flashing_B;
        private byte Marquee_R;
        private byte Marquee_G;
        private byte Marquee_B;
        private ThreadStart ThreadStart_TimerSyncMarquee;
        private Thread Thread_TimerSyncMarquee;
        private ThreadStart ThreadStart_TimerSyncColorShift;
        private Thread Thread_TimerSyncColorShift;
        private ThreadStart ThreadStart_TimerSyncLapped;
        private Thread Thread_TimerSyncLapped;
        private ThreadStart ThreadStart_TimerSyncSequence;
        private Thread Thread_TimerSyncSequence;
        private ThreadStart ThreadStart_TimerSyncMusic;
        private Thread Thread_TimerSyncMusic;
        private byte Music_R;
        private byte Music_G;
        private byte Music_B;
        private bool IsStackBtn;
        private UC_TabPages.UC_Panel_GameMode Panel_GameMode;
        private UC_TabPages.UC_Panel_GameModeSync Panel_GameModeSync;
        private UC_TabPages.UC_Panel_AmbiMode Panel_AmbiMode;
        public UC_TabPages.UC_Panel_AmbiConnect Panel_AmbiConnect;
        private bool IsBtnChangeCombo;
        private int TotalDevicePages;
        private int CurrentDevicePage;
        public bool IsTextChangeEvent;
        private int TotalStylePages;
        private int CurrentStylePage;
        private bool bSuspend;

        /// <summary>
        /// These controls exist as soon as the object is constructed; InitializeComponent only
        /// arranges them and hooks their events, which is why it can run first thing in the
        /// constructor.
        /// </summary>
        internal Canvas CanvasMain = new Canvas();
        internal Image ImgIcon = new Image();
        internal UC_ColorPalette3 ColorPalette = new UC_ColorPalette3();
        internal UC_7ColorPalette ColorPalette2 = new UC_7ColorPalette();
        internal Label lblSpeed = new Label();
        internal CheckBox SpeedLevel0 = new CheckBox();
        internal CheckBox SpeedLevel1 = new CheckBox();
        internal CheckBox SpeedLevel2 = new CheckBox();
        internal CheckBox SpeedLevel3 = new CheckBox();
        internal CheckBox SpeedLevel4 = new CheckBox();
        internal Label lblBright = new Label();
        internal CheckBox BrightLevel0 = new CheckBox();
        internal CheckBox BrightLevel1 = new CheckBox();
        internal CheckBox BrightLevel2 = new CheckBox();
        internal CheckBox BrightLevel3 = new CheckBox();
        internal CheckBox BrightLevel4 = new CheckBox();
        internal Canvas canCycleNumber = new Canvas();
        internal Label lblCycle = new Label();
        internal TextBox tbxCycleNumber = new TextBox();
        internal Canvas canDire = new Canvas();
        internal Label lblDirection = new Label();
        internal RadioButton rdbLeft = new RadioButton();
        internal RadioButton rdbRight = new RadioButton();
        internal Canvas canProfileZone = new Canvas();
        internal Button Button_ProfileInfo = new Button();
        internal StackPanel ProfileColorZone = new StackPanel();
        internal Canvas canAmbiModeSwitchZone = new Canvas();
        internal CheckBox CheckBox_AmbiModeSwitch = new CheckBox();
        internal CheckBox CheckBox_SoundModeSwitch = new CheckBox();
        internal Canvas canBrightness = new Canvas();
        internal Button Button_BrightnessInfo = new Button();
        internal Image ImgBrightLow = new Image();
        internal Slider Slider_Brightness = new Slider();
        internal Image ImgBrightHigh = new Image();
        internal Label ShowDeviceName = new Label();
        internal Canvas Canvas_TabPanel = new Canvas();
        internal Canvas canGameEvents = new Canvas();
        internal StackPanel StyleZone = new StackPanel();
        internal Button Button_StyleBack = new Button();
        internal Button Button_StyleNext = new Button();
        internal ComboBox ComboBox_StylePages = new ComboBox();
        internal Image ImgLine = new Image();
        internal CheckBox AllSync = new CheckBox();
        internal StackPanel SYNCZone = new StackPanel();
        internal Button Button_SyncLeft = new Button();
        internal Button Button_SyncRight = new Button();
        internal Canvas Canvas_DevicePanel = new Canvas();
        internal Canvas Canvas_SyncPanel = new Canvas();
        internal Canvas Canvas_ProfilePanel = new Canvas();
        internal Button Button_New = new Button();
        internal ScrollViewer ScrollViewer_Profile_Parent = new ScrollViewer();
        internal StackPanel StackPanel_Profile_Child = new StackPanel();
        internal CheckBox CheckBox_Flip = new CheckBox();
        internal CheckBox Party = new CheckBox();
        internal Button Button_OLED = new Button();
        internal Button Button_VGA_OLED = new Button();
        internal Button Button_VGA_Persistence = new Button();
        internal StackPanel DeviceZone = new StackPanel();
        internal StackPanel DeviceZone1 = new StackPanel();
        internal StackPanel DeviceZone2 = new StackPanel();
        internal Button Button_DeviceBack = new Button();
        internal Button Button_DeviceNext = new Button();
        internal ComboBox ComboBox_DevicePages = new ComboBox();
        internal Canvas canMultiColors = new Canvas();
        internal Path MultiColor0 = new Path();
        internal Path MultiColor1 = new Path();
        internal Path MultiColor2 = new Path();
        internal Path MultiColor3 = new Path();
        internal Path MultiColor4 = new Path();
        internal Path MultiColor5 = new Path();
        internal Path MultiColor6 = new Path();
        internal Path MultiColor7 = new Path();
        internal Path MultiColor8 = new Path();
        internal Path MultiColor9 = new Path();
        internal Path MultiColor10 = new Path();
        internal Path MultiColor11 = new Path();
        internal Label lblC0 = new Label();
        internal Label lblC1 = new Label();
        internal Label lblC2 = new Label();
        internal Label lblC3 = new Label();
        internal Label lblC4 = new Label();
        internal Label lblC5 = new Label();
        internal Label lblC6 = new Label();
        internal Label lblC7 = new Label();
        internal Label lblC8 = new Label();
        internal Label lblC9 = new Label();
        internal Label lblC10 = new Label();
        internal Label lblC11 = new Label();
        internal Canvas canB926MultiColors = new Canvas();
        internal Button Button_Apply = new Button();
        internal Rectangle Rect_OLED = new Rectangle();
        internal Rectangle SwitchMask1 = new Rectangle();
        internal Rectangle SwitchMask2 = new Rectangle();
        internal Canvas RazerSwitch = new Canvas();
        internal CheckBox CheckBox_EnableSwitch = new CheckBox();

        /// <summary>
        /// InitializeComponent runs first so the check boxes and slider set below already exist and
        /// have their handlers attached. Setting IsChecked to true therefore raises the Checked
        /// handlers. Setting it to false on a box that starts unchecked changes nothing and raises
        /// no event.
        /// </summary>
        public MainWindow() {
            this.InitializeComponent();
            // Publishes this instance through the static MainData so other code can reach the
            // window.
            MainData.main_window = this;
            string Result = "";
            string Json = ""; 
            
            Result = WebClient.WebRequestGet("http://localhost:1462/sdk/loader", 200); 

            try
            {
                // An empty reply leaves MainData.loader as it was, and the check after the try
                // block then decides whether startup failed.
                if (Result != "")
                {
                    MainData.loader = JavaScriptDeserialize<Dictionary<string, string>>(Result);  
                }                
                // A new list on each construction; profiles are appended in loader order, so entry
                // i matches loader.ElementAt(i).
                MainData.lightobjEx_list = new List<LightObjEx>();
                
                for (int i = 0; i < MainData.loader.Count; i++)
                {
                    // Each loader key becomes part of the request path for that loader's profile.
                    Json = WebClient.WebRequestGet("http://localhost:1462/sdk/" + MainData.loader.ElementAt(i).Key + "/profile", 200);
                    MainData.lightobjEx_list.Add(JavaScriptDeserialize<LightObjEx>(Json));
                }
                
                // The settings map stored here is read by Initial through its "isenablesdk" entry.
                Result = WebClient.WebRequestGet("http://localhost:1462/sdk/setting", 200);
                if (Result != "")
                {
                    MainData.all_switch = JavaScriptDeserialize<Dictionary<string, string>>(Result); 
                }
                
                string Command = WebClient.WebRequestGet("http://localhost:1462/sdk/command", 200);
                if (Command != "")
                {
                    CommandSDK command = JavaScriptDeserialize<CommandSDK>(Command);
                    // A value of 0 clears the box. Any other value checks it.
                    if (command.imode_select == 0){
                        this.CheckBox_AmbiModeSwitch.IsChecked = false;
                    }
                    else
                    {
                        this.CheckBox_AmbiModeSwitch.IsChecked = true;
                    }
                    if (command.imode_music == 0)
                    {
                        this.CheckBox_SoundModeSwitch.IsChecked = false;
                    }
                    else
                    {
                        this.CheckBox_SoundModeSwitch.IsChecked = true;
                    }
                    // Only PreviewMouseUp is hooked on the slider, so setting the value here posts
                    // nothing back to the service.
                    this.Slider_Brightness.Value = Convert.ToDouble(command.ibrightness);
                }               
            }
            catch
            {
            }

            // Any exception in the block above is swallowed, so this check is the single place
            // where a failed load is detected. The loader must be present and non-empty and at
            // least one profile must have been read. Otherwise the user sees a message and
            // WindowState is 0; on success it is 1.
            if (MainData.loader == null || MainData.loader.Count == 0 || MainData.lightobjEx_list.Count == 0)
            {
                MessageBox.Show("Initial data failed!");
                MainData.WindowState = 0;
                return;
            }
            MainData.WindowState = 1;                    
            return;
        }

        /// <summary>
        /// Builds the visual tree in code. Nested canvases get their children, the slider range is
        /// set to 0 to 100, and the 12 colour paths and 12 labels go into canMultiColors. The
        /// switch panel and first mask start hidden. The two page combo boxes get names because one
        /// shared handler switches on Name. Everything is then added to CanvasMain in a fixed
        /// order, where later children draw over earlier ones at equal z-index, and event handlers
        /// are attached last. The five speed boxes share one pair of handlers, the five brightness
        /// boxes another, and all 12 colour paths share one click handler.
        /// </summary>
        private void InitializeComponent()
        {
            canCycleNumber.Children.Add(lblCycle);
            canCycleNumber.Children.Add(tbxCycleNumber);

            canDire.Children.Add(lblDirection);
            canDire.Children.Add(rdbLeft);
            canDire.Children.Add(rdbRight);

            canProfileZone.Children.Add(Button_ProfileInfo);
            canProfileZone.Children.Add(ProfileColorZone);

            canAmbiModeSwitchZone.Children.Add(CheckBox_AmbiModeSwitch);
            canAmbiModeSwitchZone.Children.Add(CheckBox_SoundModeSwitch);

            canBrightness.Children.Add(Button_BrightnessInfo);
            canBrightness.Children.Add(ImgBrightLow);
            Slider_Brightness.Maximum = 100;
            canBrightness.Children.Add(Slider_Brightness);
            canBrightness.Children.Add(ImgBrightHigh);

            ScrollViewer_Profile_Parent.Content = StackPanel_Profile_Child;
            Canvas_ProfilePanel.Children.Add(Button_New);
            Canvas_ProfilePanel.Children.Add(ScrollViewer_Profile_Parent);

            foreach (Path multiColor in new Path[] { MultiColor0, MultiColor1, MultiColor2, MultiColor3, MultiColor4, MultiColor5,
                MultiColor6, MultiColor7, MultiColor8, MultiColor9, MultiColor10, MultiColor11 })
            {
                canMultiColors.Children.Add(multiColor);
            }
            foreach (Label colorLabel in new Label[] { lblC0, lblC1, lblC2, lblC3, lblC4, lblC5,
                lblC6, lblC7, lblC8, lblC9, lblC10, lblC11 })
            {
                canMultiColors.Children.Add(colorLabel);
            }

            RazerSwitch.Children.Add(CheckBox_EnableSwitch);
            RazerSwitch.Visibility = Visibility.Hidden;
            SwitchMask1.Visibility = Visibility.Hidden;

            ComboBox_StylePages.Name = "ComboBox_StylePages";
            ComboBox_DevicePages.Name = "ComboBox_DevicePages";

            UIElement[] mainChildren = new UIElement[] {
                ImgIcon, ColorPalette, ColorPalette2,
                lblSpeed, SpeedLevel0, SpeedLevel1, SpeedLevel2, SpeedLevel3, SpeedLevel4,
                lblBright, BrightLevel0, BrightLevel1, BrightLevel2, BrightLevel3, BrightLevel4,
                canCycleNumber, canDire, canProfileZone, canAmbiModeSwitchZone, canBrightness,
                ShowDeviceName, Canvas_TabPanel, canGameEvents,
                StyleZone, Button_StyleBack, Button_StyleNext, ComboBox_StylePages,
                ImgLine, AllSync, SYNCZone, Button_SyncLeft, Button_SyncRight,
                Canvas_DevicePanel, Canvas_SyncPanel, Canvas_ProfilePanel,
                CheckBox_Flip, Party, Button_OLED, Button_VGA_OLED, Button_VGA_Persistence,
                DeviceZone, DeviceZone1, DeviceZone2, Button_DeviceBack, Button_DeviceNext, ComboBox_DevicePages,
                canMultiColors, canB926MultiColors, Button_Apply,
                Rect_OLED, SwitchMask1, SwitchMask2, RazerSwitch
            };
            foreach (UIElement child in mainChildren)
            {
                CanvasMain.Children.Add(child);
            }
            this.Content = CanvasMain;

            this.Loaded += UserControl_Loaded_1;
            this.Unloaded += UserControl_Unloaded_1;
            Slider_Brightness.PreviewMouseUp += Slider_Brightness_PreviewMouseUp;
            ComboBox_StylePages.SelectionChanged += ComboBox_SelectionChanged;
            ComboBox_DevicePages.SelectionChanged += ComboBox_SelectionChanged;
            AllSync.Unchecked += AllSync_Unchecked;
            CheckBox_EnableSwitch.Checked += CheckBox_EnableSwitch_Checked;
            CheckBox_EnableSwitch.Unchecked += CheckBox_EnableSwitch_Unchecked;
            foreach (CheckBox speedLevel in new CheckBox[] { SpeedLevel0, SpeedLevel1, SpeedLevel2, SpeedLevel3, SpeedLevel4 })
            {
                speedLevel.Checked += SpeedLevel_Checked;
                speedLevel.Unchecked += SpeedLevel_Unchecked;
            }
            foreach (CheckBox brightLevel in new CheckBox[] { BrightLevel0, BrightLevel1, BrightLevel2, BrightLevel3, BrightLevel4 })
            {
                brightLevel.Checked += BrightLevel_Checked;
                brightLevel.Unchecked += BrightLevel_Unchecked;
            }
            tbxCycleNumber.PreviewKeyDown += tbxCycleNumber_PreviewKeyDown;
            tbxCycleNumber.TextChanged += tbxCycleNumber_TextChanged;
            tbxCycleNumber.PreviewLostKeyboardFocus += tbxCycleNumber_PreviewLostKeyboardFocus;
            CheckBox_AmbiModeSwitch.Checked += CheckBox_AmbiModeSwitch_Checked;
            CheckBox_AmbiModeSwitch.Unchecked += CheckBox_AmbiModeSwitch_Unchecked;
            CheckBox_SoundModeSwitch.Checked += CheckBox_SoundModeSwitch_Checked;
            CheckBox_SoundModeSwitch.Unchecked += CheckBox_SoundModeSwitch_Unchecked;
            Button_StyleBack.Click += Button_StyleBack_Click;
            Button_StyleNext.Click += Button_StyleNext_Click;
            AllSync.Checked += AllSync_Checked;
            Button_SyncLeft.Click += Button_SyncLeft_Click;
            Button_SyncRight.Click += Button_SyncRight_Click;
            Button_New.Click += Button_New_Click;
            CheckBox_Flip.Checked += CheckBox_Flip_Checked;
            CheckBox_Flip.Unchecked += CheckBox_Flip_Unchecked;
            Party.Checked += Party_Checked;
            Party.Unchecked += Party_Unchecked;
            Button_OLED.Click += Button_OLED_Click;
            Button_VGA_OLED.Click += Button_VGA_OLED_Click;
            Button_VGA_Persistence.Click += Button_VGA_Persistence_Click;
            Button_DeviceBack.Click += Button_DeviceBack_Click;
            Button_DeviceNext.Click += Button_DeviceNext_Click;
            foreach (Path multiColor in new Path[] { MultiColor0, MultiColor1, MultiColor2, MultiColor3, MultiColor4, MultiColor5,
                MultiColor6, MultiColor7, MultiColor8, MultiColor9, MultiColor10, MultiColor11 })
            {
                multiColor.MouseLeftButtonUp += MultiColors_MouseLeftButtonUp;
            }
            Button_Apply.Click += Button_Apply_Click;
        }

		/// <summary>
		/// Fills the mode strip, applies stored settings and adds the overlay. It reads
		/// MainData.all_switch and MainData.loader, so it depends on the constructor's requests
		/// having filled them.
		/// </summary>
		public void Initial()
        {
            StackButtonArray = new UserControl_SyncBTN[StackButtonArraySize];

            StackButtonNameArray.Add("GameMode|0|1");
            StringStyleArray.Add("Style_Button_GameMode");
            IconCount += 1;
            StackButtonNameArray.Add("AmbiMode|1|1");
            StringStyleArray.Add("Style_Button_AmbiMode");
            IconCount += 1;
            // Pads both name lists with empty strings up to the array length; with the two entries
            // above and a length of 20, 18 blanks are added.
            for (int i = StackButtonNameArray.Count; i < StackButtonArray.Length; i++)
            {
                StackButtonNameArray.Add("");
                StringStyleArray.Add("");                
            }
            if (this.IconCount > StackButtonArray.Length)
            {
                this.IconCount = StackButtonArray.Length;
            }          
            InitialFunctionStackBtnArray(this.IconCount - 1);
            ChangeZone(this.IconCount, StackButtonArray);
            // Each icon takes 185 units, one extra slot is counted and 35 is trimmed; with 2 icons
            // the width is 3 * 185 - 35 = 520.
            this.SYNCZone.Width = (double)(((this.IconCount + 1) * 185) - 35);
            // Scroll arrows appear only when more than 7 icons are present.
            this.Button_SyncLeft.Visibility = this.IconCount > 7 ? Visibility.Visible : Visibility.Hidden;
            this.Button_SyncRight.Visibility = this.IconCount > 7 ? Visibility.Visible : Visibility.Hidden;

            if (StackButtonArray[0] != null)
            {
                SetModePage(StackButtonArray[0].stack_button);
            }


            // Compared after ToUpper, so "true", "True" and "TRUE" all check the box. The handlers
            // are attached only afterwards, so this initial value raises none of them.
            StackButtonArray[0].SyncCheck.IsChecked = MainData.all_switch["isenablesdk"].ToUpper() == "TRUE";
            StackButtonArray[0].SyncCheck.Unchecked += AllSwitchSyncCheck_Unchecked;
            StackButtonArray[0].SyncCheck.Checked += AllSwitchSyncCheck_Checked;

            // Looks for loader entries whose value equals the requested page and opens the tab
            // named by each matching key, in loader order.
            if (MainData.ShowPage != "")
            {
                for (int i = 0; i < MainData.loader.Count; i++)
                {
                    if (MainData.loader.ElementAt(i).Value == MainData.ShowPage)
                    {
                        SetTabPage(MainData.loader.ElementAt(i).Key);
                    }
                }
            }

            // Full-area overlay with 127 alpha black, so it dims what is under it at about half
            // strength. It is added after all other children so it draws on top, and it starts
            // hidden.
            Canvas_DeviceSelect_Panel = new Canvas();
            Canvas.SetLeft(Canvas_DeviceSelect_Panel, 0);
            Canvas.SetTop(Canvas_DeviceSelect_Panel, 0);
            Canvas_DeviceSelect_Panel.Width = 2562;
            Canvas_DeviceSelect_Panel.Height = 1288;
            Canvas_DeviceSelect_Panel.Background = new SolidColorBrush(Color.FromArgb(127, 0, 0, 0));
            Canvas_DeviceSelect_Panel.Visibility = Visibility.Hidden;
            CanvasMain.Children.Add(Canvas_DeviceSelect_Panel);

            AmbiDeviceSelect = new UC_Panel_AmbiDeviceSelect();
            // The device-select panel sits at a fixed offset inside the overlay and is shown or
            // hidden with it.
            Canvas.SetLeft(AmbiDeviceSelect, 834);
            Canvas.SetTop(AmbiDeviceSelect, 420);
            Canvas_DeviceSelect_Panel.Children.Add(AmbiDeviceSelect);
            // From here on ComboBox_SelectionChanged acts on page changes; before this they are
            // ignored.
            this.bInited = true;
		}

        /// <summary>
        /// Builds a new serializer for each call. Malformed JSON makes Deserialize throw, which in
        /// the constructor ends in its empty catch.
        /// </summary>
        public T JavaScriptDeserialize<T>(string jsonString)
        {
            JavaScriptSerializer _Serializer = new JavaScriptSerializer();
            return _Serializer.Deserialize<T>(jsonString);
        }

        public string JavaScriptSerialize<T>(T t)
        {
            JavaScriptSerializer _Serializer = new JavaScriptSerializer();
            return _Serializer.Serialize(t);
        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_Unloaded_1(object sender, RoutedEventArgs e)
        {

        }
                
        /// <summary>
        /// Posts the slider value as a one-field JSON command when the left button is released.
        /// Convert.ToInt32 rounds halves to even, so 42.5 is sent as 42 and 43.5 as 44; the range
        /// is 0 to 100 as set in InitializeComponent.
        /// </summary>
        private void Slider_Brightness_PreviewMouseUp(object sender, MouseButtonEventArgs e){
            if (e.LeftButton == MouseButtonState.Released) {
                WebClient.WebRequestPost("http://localhost:1462/sdk/command", "{\"ibrightness\":" + Convert.ToInt32(Slider_Brightness.Value).ToString() + "}");
            }           
        }               

        /// <summary>
        /// Releases the connect panel only if it was created; without it there is nothing to
        /// release.
        /// </summary>
        public void Button_Close_Click() {
            if (Panel_AmbiConnect != null)
            {
                Panel_AmbiConnect.Release();
            }
        }

        /// <summary>
        /// A SelectedIndex of -1 (no selection) is ignored. Both page combo boxes share this
        /// handler and are told apart by the Name set in InitializeComponent. Changes arrive here
        /// while IsBtnChangeCombo is set or before Initial has finished; they are dropped and the
        /// page does not change.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {           
            ComboBox comboBox = sender as ComboBox;
            if (comboBox.SelectedIndex > -1) {
                switch (comboBox.Name)
                {
                    case "ComboBox_StylePages":
                        if (this.IsBtnChangeCombo || !this.bInited)
                        {
                            break;
                        }
                        CurrentStylePage = comboBox.SelectedIndex;
                        ChangeStyleZone();
                        return;
                    case "ComboBox_DevicePages":
                        if (this.IsBtnChangeCombo || !this.bInited)
                        {
                            break;
                        }
                        CurrentDevicePage = comboBox.SelectedIndex;
                        ChangeDeviceZone();
                        return;
                }   
            }           
        }

        /// <summary>
        /// Disables the box and shows the mask, then writes ON to both LED registry values. The
        /// first call creates the unsignalled event and starts the worker thread.
        /// ThreadStart_TimerRazerSwitchCheck is not cleared anywhere, so every later toggle only
        /// signals the event.
        /// </summary>
        private void CheckBox_EnableSwitch_Checked(object sender, RoutedEventArgs e) {
            CheckBox_EnableSwitch.IsEnabled = false;
            SwitchMask1.Visibility = Visibility.Visible;
            MainData.SetRegKey("LED", "RazerGameSense", "ON", RegistryValueKind.String);
            MainData.SetRegKey("LED", "RazerSwitch", "ON", RegistryValueKind.String);

            if (ThreadStart_TimerRazerSwitchCheck == null)//检查线程是否已经运行 
            {
                //线程阻塞，直到信号量通知继续执行 
                AutoResetSwitch = new AutoResetEvent(false);
                if (Thread_TimerRazerSwitchCheck!=null)
                {
                    Thread_TimerRazerSwitchCheck.Abort(); 
                } 
                ThreadStart_TimerRazerSwitchCheck = new ThreadStart(IlluminationMonitor_RazerSwitchCheck);
                Thread_TimerRazerSwitchCheck = new Thread(ThreadStart_TimerRazerSwitchCheck);
                Thread_TimerRazerSwitchCheck.Start(); 
            }
            else
            {
                AutoResetSwitch.Set();//设置为通知各个线程可以继续执行
            }        
        }

        /// <summary>
        /// Mirrors the Checked handler but writes OFF to both registry values and leaves the mask
        /// as it is.
        /// </summary>
        private void CheckBox_EnableSwitch_Unchecked(object sender, RoutedEventArgs e) {
            CheckBox_EnableSwitch.IsEnabled = false;
            MainData.SetRegKey("LED", "RazerGameSense", "OFF", RegistryValueKind.String);
            MainData.SetRegKey("LED", "RazerSwitch", "OFF", RegistryValueKind.String);

            if (ThreadStart_TimerRazerSwitchCheck == null)//检查线程是否已经运行 
            {
                //线程阻塞，直到信号量通知继续执行 
                AutoResetSwitch = new AutoResetEvent(false);
                if (Thread_TimerRazerSwitchCheck != null)
                {
                    Thread_TimerRazerSwitchCheck.Abort();
                }
                ThreadStart_TimerRazerSwitchCheck = new ThreadStart(IlluminationMonitor_RazerSwitchCheck);
                Thread_TimerRazerSwitchCheck = new Thread(ThreadStart_TimerRazerSwitchCheck);
                Thread_TimerRazerSwitchCheck.Start();
            }
            else
            {
                AutoResetSwitch.Set();//设置为通知各个线程可以继续执行
            }
        }

        /// <summary>
        /// Never returns, so it must run on its own thread. Every 3000 ms it queues a check on the
        /// UI dispatcher with BeginInvoke, which does not wait, so the loop keeps its pace even
        /// when the UI is busy. The switch panel is shown only when MainData.bRazerDevice is set
        /// and at least one process with the given name is running. Otherwise the panel and mask
        /// are hidden and both registry values are set to OFF. Any exception in a check is
        /// swallowed so the loop continues.
        /// </summary>
        public void IlluminationMonitor_RazerCheck(){            
            while (true) {
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        MainData.CheckRazerByWMI();
                        Process[] myproc = Process.GetProcessesByName("Razer Synapse 3");
                        if (MainData.bRazerDevice && myproc.Length > 0) {
                            RazerSwitch.Visibility = Visibility.Visible;
                        }
                        else{
                            RazerSwitch.Visibility = Visibility.Hidden;
                            SwitchMask1.Visibility = Visibility.Hidden;
                            MainData.SetRegKey("LED", "RazerGameSense", "OFF", RegistryValueKind.String);
                            MainData.SetRegKey("LED", "RazerSwitch", "OFF", RegistryValueKind.String);
                        }
                    }
                    catch {
                    }
                }));
                Thread.Sleep(3000);
            }
        }

        public void IlluminationMonitor_RazerSwitchCheck()
        {
        }

        /// <summary>
        /// Skipped while IsStackBtn is set. Otherwise it finds the first stack button whose tag
        /// matches CurrentPartTag, restores the part index saved when select-all was checked, and
        /// rebuilds the style zone and animation for it. Then it unchecks every device button and
        /// clicks the one for the restored part so it becomes selected again. The device zones,
        /// paging controls and panel are re-enabled in every case.
        /// </summary>
        private void CheckBox_SelectAll_Unchecked(object sender, RoutedEventArgs e) {
            if (!this.IsStackBtn){
                //Let Stack setting same as Device Setting
                for (int i = 0; i < StackButtonArray.Length; i++)
                {
                    if (StackButtonArray[i] != null && StackButtonArray[i].stack_button.Tag.ToString() == this.CurrentPartTag)
                    {
                        StackButtonArray[i].bSelectAll = false;
                        CurrentPartIndex = StackButtonArray[i].iKeepPartIndex;
                        SetStyleZone(CurrentPartIndex);
                        SetAnimationOn();
                        break;
                    }
                }

                //Let Device List Button Be Uncheck
                for (int b = 0; b < DeviceButtonArray.Length; b++) {                    
                    if (DeviceButtonArray[b] != null) {
                        DeviceButtonArray[b].PartName.IsChecked = false;
                        DeviceButtonArray[b].SetState(false);
                        if (DeviceButtonArray[b].iListIndex == CurrentPartIndex) {
                            DeviceButtonArray[b].UserControl_MouseLeftButtonUp_1(null, null); 
                        }
                    }
                }
            }

            this.DeviceZone1.IsEnabled = true;
            this.DeviceZone2.IsEnabled = true;
            this.Button_DeviceBack.IsEnabled = true;
            this.Button_DeviceNext.IsEnabled = true;
            this.ComboBox_DevicePages.IsEnabled = true;
            Canvas_DevicePanel.IsEnabled = true;
        }

        /// <summary>
        /// Skipped while IsStackBtn is set. Otherwise it saves CurrentPartIndex into the matching
        /// stack button before switching the style zone to the first entry of tempList, which must
        /// not be empty at this point. Every device button is then unchecked and greyed to (90, 90,
        /// 90). Device zones, paging and the panel are disabled in every case, so only one choice
        /// for all parts remains.
        /// </summary>
        private void CheckBox_SelectAll_Checked(object sender, RoutedEventArgs e) {
            if (!this.IsStackBtn)
            {
                //Let Stack Button Be Current
                for (int i = 0; i < StackButtonArray.Length; i++)
                {
                    if (StackButtonArray[i] != null && StackButtonArray[i].stack_button.Tag.ToString() == this.CurrentPartTag)
                    {
                        StackButtonArray[i].bSelectAll = true;
                        StackButtonArray[i].iKeepPartIndex = CurrentPartIndex;
                        SetStyleZone(tempList[0].Index);
                        SetAnimation();
                        break;
                    }
                }           
                
                //Let Device List Button Be Uncheck
                for (int i = 0; i < DeviceButtonArray.Length; i++){
                    if (DeviceButtonArray[i] != null){
                        DeviceButtonArray[i].PartName.IsChecked = false;
                        DeviceButtonArray[i].SetState(false);
                        DeviceButtonArray[i].lblName.Foreground = new SolidColorBrush(Color.FromRgb(90, 90, 90));
                    }
                }
                ClearAllRect();
            }
            
            this.DeviceZone1.IsEnabled = false;
            this.DeviceZone2.IsEnabled = false;
            this.Button_DeviceBack.IsEnabled = false;
            this.Button_DeviceNext.IsEnabled = false;
            this.ComboBox_DevicePages.IsEnabled = false;
            Canvas_DevicePanel.IsEnabled = false;
        }

        /// <summary>
        /// Works on the first four children of canB926MultiColors, which must be
        /// UserControl_DeviceBTN instances. It re-enables and unchecks all four and clicks the one
        /// remembered in CurrentB926PartIndex to select it again.
        /// </summary>
        private void CheckBox_B926_SelectAll_Unchecked(object sender, RoutedEventArgs e) {
            SetAnimation();
            for (int i = 0; i < 4; i++)
            {                
                (canB926MultiColors.Children[i] as UserControl_DeviceBTN).PartName.IsChecked = false;
                (canB926MultiColors.Children[i] as UserControl_DeviceBTN).bSelectAll = false;
                (canB926MultiColors.Children[i] as UserControl_DeviceBTN).SetState(false);
                (canB926MultiColors.Children[i] as UserControl_DeviceBTN).IsEnabled = true;
                if (i == this.CurrentB926PartIndex){
                    (canB926MultiColors.Children[i] as UserControl_DeviceBTN).UserControl_MouseLeftButtonUp_1(null, null);
                }
            }
            Canvas_DevicePanel.IsEnabled = true; 
        }

        private void CheckBox_B926_SelectAll_Checked(object sender, RoutedEventArgs e) {
            SetAnimation();
            for (int i = 0; i < 4; i++)
            {
                // Read before the box is cleared on the next line; if several are checked the loop
                // keeps going, so the highest index wins.
                if ((canB926MultiColors.Children[i] as UserControl_DeviceBTN).PartName.IsChecked == true)
                {
                    CurrentB926PartIndex = i;
                }
                (canB926MultiColors.Children[i] as UserControl_DeviceBTN).PartName.IsChecked = false;
                (canB926MultiColors.Children[i] as UserControl_DeviceBTN).bSelectAll = true;
                (canB926MultiColors.Children[i] as UserControl_DeviceBTN).SetState(false);
                (canB926MultiColors.Children[i] as UserControl_DeviceBTN).IsEnabled = false;
                (canB926MultiColors.Children[i] as UserControl_DeviceBTN).lblName.Foreground = new SolidColorBrush(Color.FromRgb(90, 90, 90));
            }
            ClearAllRect();
            Canvas_DevicePanel.IsEnabled = false;
        }

        /// <summary>
        /// While IsStackBtn is false the box is put straight back to checked, which raises
        /// AllSync_Checked again. It can stay cleared only while IsStackBtn is true.
        /// </summary>
        private void AllSync_Unchecked(object sender, RoutedEventArgs e) {
            if (!this.IsStackBtn){
                this.AllSync.IsChecked = true;
            }
        }
                                  
    }
}
